using UnityEngine;

// One day cell of the login bonus calendar: that day's reward icon and amount.
public class UIRewardIcon : MonoBehaviour
{
	public UITexture m_icon;
	public UILabel m_amount;

	public void SetData(Login_Bonus_Data data, int day)
	{
		string icon = data.REWARD_ICON_[day];
		Texture texture = null;
		if (icon != "0")
		{
			texture = ResourceMgr.Instance.LoadData(icon, ResourceType.REWARD) as Texture;
			if (texture == null)
				texture = ResourceMgr.Instance.LoadData(icon, ResourceType.ITEM_ICON) as Texture;
			if (texture == null)
				texture = ResourceMgr.Instance.LoadData(icon, ResourceType.MONSTER_ICON) as Texture;
		}
		m_icon.mainTexture = texture;
		m_amount.text = data.LOGIN_REWARD_VALUE_[day].ToString();
	}
}
