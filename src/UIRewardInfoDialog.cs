using UnityEngine;
using DS_ServerClient;

// Dialog showing one reward (an item or a pet) with its description; m_openinginfo holds off further clicks while it opens.
public class UIRewardInfoDialog : MonoBehaviour
{
	public static bool m_openinginfo = false;

	public UIItemBar m_itembar;
	public UIPetBar m_petbar;
	public UILabel m_desc;

	public void ShowDialog(DropItemExDesc data)
	{
		gameObject.SetActive(true);

		bool pet = (data.Type == DropItemType.PET);
		m_itembar.gameObject.SetActive(!pet);
		m_petbar.gameObject.SetActive(pet);
		if (pet)
		{
			m_petbar.SetPetData(PetData.Create(data.Id));
		}
		else
		{
			m_itembar.SetItemData(ItemData.CreateItem(data.Id, 0, 1, 0, data.Amount), true);
		}
		m_desc.text = data.Desc;
	}

	void OnOK()
	{
		m_openinginfo = false;
		gameObject.SetActive(false);
	}
}
