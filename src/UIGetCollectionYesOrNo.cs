/*
 * Shows a confirm or cancel popup that previews a collection reward, as either an item bar or a
 * pet bar, and records which button closed it. SetCollectionInfo opens the popup and fills one
 * bar. Each click handler hides the popup, runs the COLLECT_GET_REWARD tutorial check and sets the
 * flag that callers read through IsClicked_Ok.
 */
using UnityEngine;
using DS_ServerClient;

public class UIGetCollectionYesOrNo : MonoBehaviour 
{
	public UIItemBar		uiItemBar;
	public UIPetBar			uiPetBar;

	private bool			enterOk;

	void OnEnable()
	{
		// Runs each time SetCollectionInfo activates the popup, so an Ok from an earlier popup is
		// never read as confirmation of this one.
		enterOk = false;
		uiItemBar.rubitOnBuyRoot.SetActive(false);
		uiItemBar.rubitOnSaleRoot.SetActive(false);
		uiPetBar.rubitRoot.SetActive(false);
	}

	public bool IsClicked_Ok
	{
		set
		{
			enterOk = value;
		}
		get
		{
			return enterOk;
		}
	}

	public void SetCollectionInfo(CollectionInfoEX p_CollectionInfo)
	{
		gameObject.SetActive(true);

		if (p_CollectionInfo.Type == DropItemType.ITEM) {
			uiItemBar.gameObject.SetActive(true);
			uiPetBar.gameObject.SetActive(false);

			// The preview item is built from the table name alone, with a fixed amount and level
			// of 1.
			ItemData item = ItemData.CreateItem(p_CollectionInfo.DropItemName, 0, 1, 0, 1);

			uiItemBar.SetItemDataEx(item, true);
		}
		else if(p_CollectionInfo.Type == DropItemType.PET) {
			uiItemBar.gameObject.SetActive(false);
			uiPetBar.gameObject.SetActive(true);

			PetInfo	t_petInfo = new PetInfo();
			t_petInfo.Lv = 1;
			t_petInfo.Grade = (byte)DSTableDB.Pet.rowsByNAME[p_CollectionInfo.DropItemName].GRADE;
			PetData data = new PetData();
			PetData.CreatePet(ref data, p_CollectionInfo.DropItemName, t_petInfo);

			uiPetBar.SetPetDataEx(data);
			uiPetBar.m_nameroot.SetActive (true);
		}
	}

	void OnClicked_Ok()
	{
		gameObject.SetActive(false);

		PlayerData.Instance.CheckTutorial(TutorialType.COLLECT_GET_REWARD);

		enterOk = true;
	}

	void OnClicked_Cancel()
	{
		gameObject.SetActive(false);

		PlayerData.Instance.CheckTutorial(TutorialType.COLLECT_GET_REWARD);

		enterOk = false;
	}
}
