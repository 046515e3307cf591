/*
 * Runs when the pet menu page is shown and routes its buttons to other pet pages. On enable it
 * checks tutorials when none is running, shows the new badge if any pet is new, sends a power-up
 * request, marks the page ready, and runs a pet data check at most once per five minutes. Most
 * buttons set static flags on the target page before pushing it. Inventory expansion asks for a
 * second confirmation before calling the player data.
 */
using UnityEngine;
using System.Collections;	
using System;

public class UIPetMenu : MonoBehaviour {

	public GameObject newIcon;

	/// <summary>
	/// Starts at the minimum value, so the first enable always runs the check.
	/// </summary>
	private System.DateTime m_nextverifytime = DateTime.MinValue;

	void OnEnable(){
		if(UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop)){
			PlayerData.Instance.CheckAllTutorial();
		}

		newIcon.SetActive(false);

		if(PlayerData.Instance){
			foreach (var pet in PlayerData.Instance.PetInventory) {
				if(pet.IsNew){
					newIcon.SetActive(true);
					break;
				}
			}
		}

		DungeonManager.Instance.SendPetPowerUpReq();
		GetComponent<UIPage>().isReady = true;

		if(DateTime.Now > m_nextverifytime){
			PlayerData.Instance.CheckVerifyData(DS_ServerClient.VerifyDataErrorType.PET);
			m_nextverifytime = DateTime.Now.AddMinutes(5);
		}
	}

	void OnPetCompose() {
		UIPetCompose.needreset = true;
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("PetCompose");
	}

	void OnPetTraining() {
		UIPetInventoryPanel.resetPos = true;
		UIPetTraining.m_dirty = true;
		GALRALIX.UI.PushPage("PetTraining");
	}

	void OnPetBuildUp() {
		UIPetBuildUp.needreset = true;
		UIPetInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("PetBuildUp");
	}

	void OnClickWaitingRoom() {
		// Opens the select page in SELL mode with an empty selection.
		UIPetSelect.m_mode = PetSelectMode.SELL;
		UIPetSelect.m_dirty = true;
		UIPetSelect.m_selectedpetlist.Clear();
		GALRALIX.UI.PushPage("Pet_Select");
	}

	//펫인벤토리 확장
	void OnPetInvenExpansion(bool bResult)
	{
		if (bResult)
		{
			StartCoroutine(PetInvenExpansionConfirmDialogCall());
		}
	}

	IEnumerator PetInvenExpansionConfirmDialogCall()
	{
		yield return new WaitForSeconds(0.05f);

		string msg = DSUtil.OutputString("STR_CAUTION_INVENTORY_EXPANSION_FINAL_CONFIRM", StringTableType.UI);
		GALRALIX.UI.ShowDialog(UIDialog.Type.NO_YES, msg, true, OnPetInvenExpansionConfirmResult);
	}

	void OnPetInvenExpansionConfirmResult(bool bResult)
	{
		if (bResult)
		{
			PlayerData.Instance.PetInventoryExpansionProcess();
		}
	}

	void OnPetEquip() {
		UIPetEquip.m_temppetgroup = PlayerData.Instance.m_petgroup;
		UIPetEquip.SetCurrentDeck();

		GALRALIX.UI.PushPage("Pet_Equip");
	}

	void OnClickBunhae()
	{
		GALRALIX.UI.PushPage("Pet_Bunhae");
	}
}
