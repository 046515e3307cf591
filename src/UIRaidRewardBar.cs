/*
 * Fills one row of the raid reward list from a server reward record. A localized reason label is
 * chosen from the award kind. The reward is then shown as either an item or a pet, each with a
 * description text and an icon. For items, the text depends on category: currency-like categories
 * show the amount, and other items show their name wrapped in a grade color. Icons are
 * instantiated from prefabs under m_iconroot.
 */
using UnityEngine;

public class UIRaidRewardBar : MonoBehaviour {

	public UILabel m_reason;
	public UILabel m_description;
	public GameObject m_iconroot;

	public void SetData(DS_ServerClient.RaidRewardInfoData rewarddata)
	{
		// 분류
		switch (rewarddata.AwardKind)
		{
			case DS_ServerClient.RaidResultAward.FIND :
				m_reason.text = DSUtil.OutputString("STR_UI_RAIDREWARD_FIND", StringTableType.UI);
				break;
			case DS_ServerClient.RaidResultAward.LASTHIT :
				m_reason.text = DSUtil.OutputString("STR_UI_RAIDREWARD_LASTHIT", StringTableType.UI);
				break;
			case DS_ServerClient.RaidResultAward.JOIN :
				m_reason.text = DSUtil.OutputString("STR_UI_RAIDREWARD_JOIN", StringTableType.UI);
				break;
			
			case DS_ServerClient.RaidResultAward.MVP :
				m_reason.text = DSUtil.OutputString("STR_UI_RAIDREWARD_MVP", StringTableType.UI);
				break;
		}

		// Drop types other than ITEM and PET set neither the description nor an icon.
		if (rewarddata.ItemType == DS_ServerClient.DropItemType.ITEM)
		{
			ItemData itemdata = ItemData.CreateItem((int)rewarddata.ItemTableId, 0, 1, 0, rewarddata.ItemAmount);
			switch(itemdata.ItemCategory)
			{
				case DS_ServerClient.ItemCategory.RUBIT:
					// The n0 format groups thousands and drops decimals, so 1234567 shows as
					// "1,234,567" (with culture-dependent separators), followed by the rubit name.
					m_description.text = string.Format("{0:n0} {1}", rewarddata.ItemAmount, DSStr.Get( DSStrID.STR_RUBIT ));
					break;

				case DS_ServerClient.ItemCategory.A_POINT:
					m_description.text = string.Format("{0}", rewarddata.ItemAmount);
					break;

				case DS_ServerClient.ItemCategory.R_POINT:
					m_description.text = string.Format("{0} {1}", rewarddata.ItemAmount, itemdata.StringName);
					break;

				case DS_ServerClient.ItemCategory.MAGICSTONE:
					m_description.text = string.Format("{0}", rewarddata.ItemAmount);
					break;

				default:
					string color =  DSUtil.GetItemGradeColor(itemdata.ItemGrade);
					// The grade color prefix and the closing "[-]" form an NGUI color tag pair, so
					// only the name is tinted.
					m_description.text = color + itemdata.StringName+ "[-]";
					break;
			}
			AddItemIcon(itemdata);
		}
		
		else if (rewarddata.ItemType == DS_ServerClient.DropItemType.PET)
		{
			PetData petdata = PetData.Create((int)rewarddata.ItemTableId, 1);
			AddPetIcon(petdata);
			m_description.text = petdata.StringName;
		}
	}
	
	private void AddItemIcon(ItemData itemdata)
	{
		// Each call adds a new icon rather than replacing one, so earlier children of m_iconroot
		// remain.
		GameObject icon = Resources.Load("UI/Prefab/ItemIcon") as GameObject;
		GameObject icon_obj = GameObject.Instantiate(icon) as GameObject;
		// Assigning the parent keeps the world transform, so the local values are reset afterwards
		// to centre the icon on the root at unit scale.
		icon_obj.transform.parent = m_iconroot.transform;
		icon_obj.transform.localPosition = Vector3.zero;
		icon_obj.transform.localRotation = Quaternion.identity;
		icon_obj.transform.localScale = Vector3.one;
		icon_obj.GetComponent<UIItemIcon>().SetItemData(itemdata, true);
	}

	private void AddPetIcon(PetData petdata)
	{
		GameObject icon = Resources.Load("UI/Prefab/PetIcon") as GameObject;
		GameObject icon_obj = GameObject.Instantiate(icon) as GameObject;
		icon_obj.transform.parent = m_iconroot.transform;
		icon_obj.transform.localPosition = new Vector3(0,0,0);
		icon_obj.transform.localRotation = Quaternion.identity;
		icon_obj.transform.localScale = Vector3.one;
		icon_obj.GetComponent<UIPetIcon>().SetPetData(petdata);
	}


}
