using UnityEngine;
using DS_ServerClient;

// A companion slot of the party popup: the chosen mercenary or friend, an empty slot, or a slot the stage does not allow.
public class UISelectedPartyIcon : MonoBehaviour
{
	public UITexture m_icon;
	public GameObject m_lock;

	public void SetIcon(Mercenary_Data mercenary)
	{
		SetTexture(ResourceMgr.Instance.LoadData(mercenary.ICON, ResourceType.MONSTER_ICON) as Texture);
	}

	public void SetIcon(FriendData friend)
	{
		string path = UserData.TextureIndexToPath(friend.CharId, DSUtil.ItemID2Class(friend.PrimaryItemId));
		SetTexture(ResourceMgr.Instance.LoadData(path, ResourceType.MONSTER_ICON) as Texture);
	}

	public void SetBlank()
	{
		SetTexture(null);
	}

	public void SetEnable(bool enable)
	{
		m_lock.SetActive(!enable);
	}

	void SetTexture(Texture texture)
	{
		m_icon.mainTexture = texture;
		m_icon.gameObject.SetActive(texture != null);
	}
}
