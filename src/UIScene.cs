using UnityEngine;

// A scene of the legacy UIManager: which shared parts it shows, the bottom button it selects and its fade time.
public class UIScene : MonoBehaviour
{
	public bool enableDefaultBG;
	public bool enableTopPlayerInfo;
	public bool enableBotButtons;
	public string selectBotButton = string.Empty;
	public float transitionDuration;
}
