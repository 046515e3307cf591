// Collection page popup showing the reward of the clicked collection; it shows it as the reward dialog does.
public class UIShowCollection : UIGetCollectionYesOrNo
{
}
