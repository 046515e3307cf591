/*
 * A popup for an invasion stage. Starting first stops with a stamina dialog when bStartableFromAp
 * is set, and then requires both inventory expansion checks to pass. A coroutine then asks for
 * confirmation about a missing main weapon, any empty pet slot, and, for the ROG class, the lack
 * of an equipped ROG pet with WINDFURY. Cancelling any of these aborts. Depending on the stage's
 * party requirement, it then starts the dungeon or opens the party popup, and marks the dungeon
 * type as Invade; closing resets it to Normal.
 */
using System.Collections;
using System.Collections.Generic;
using GALRALIX;
using DS_ServerClient;
using UnityEngine;

public class UIInvadePopup : MonoBehaviour
{
	public UILabel m_name;
	public UILabel m_description;
	public UITexture m_monstericon;
	public UISlider m_progress;
	public UITexture m_banner;
	public UILabel m_ap;
	public UILabel m_remaintime;
	public UILabel m_point;
	public UILabel m_rate;
	public GameObject m_partybutton;
	public GameObject m_startbutton;

	bool bStartableFromAp;
	Stage_Data m_stagedata;

	private void OnCloseInvadePopup()
	{
		DungeonManager.Instance.m_dungeontype = DungeonType.Normal;
		gameObject.SetActive(false);
	}

	private void OnInvadeStart()
	{
		if( bStartableFromAp )
		{
			UI.ShowDialog(UIDialog.Type.OK_CANCEL, DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_STAMINA), true, OnStaminaNotEnoughResult);
			// 스테미너 부족이면 벌써 리턴해야 한다
			return ;
		}
		if( !PlayerData.Instance.ItemInventoryExpansionCommon() )
		{
			return ;
		}
		if(!PlayerData.Instance.PetInventoryExpansionCommon())
		{
			return;
		}
		StartCoroutine( OnStartTermsConfirms() );
	}

	void OnStaminaNotEnoughResult(bool bResult)
	{
		if( bResult )
		{
		}
	}

	IEnumerator OnStartTermsConfirms()
	{
		bool result = false;
		string msg = null;

		//메인무기 체크
		if(PlayerData.Instance.EquipItem[(int)ItemEquipType.PRIMARY] == null)
		{
			msg = DSUtil.OutputString("STR_CAUTION_NOT_SETTING_MAIN_WEAPON", StringTableType.UI);
			// Each caution is an OK/CANCEL dialog whose callback sets result. A false result ends
			// the coroutine before anything starts.
			yield return StartCoroutine(UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, (bool x) => {result = x;} ));
			if(result == false) yield break;
		}

		//펫슬롯 전체 체크
		bool bNotEquipSetSlot = false;
		// Any null slot from SLOT_MAIN up to, but not including, SLOT_MAX triggers the single
		// empty-slot warning.
		for(int i=(int)PetSlotType.SLOT_MAIN;i<(int)PetSlotType.SLOT_MAX;i++)
		{
			if(PlayerData.Instance.EquipPet[i] == null)
			{
				bNotEquipSetSlot = true;
				break;
			}
		}
		if(bNotEquipSetSlot)
		{
			msg = DSUtil.OutputString("STR_CAUTION_NOT_SETTING_EMPTY_PET_SLOT", StringTableType.UI);
			yield return StartCoroutine(UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, (bool x) => {result = x;} ));
			if(result == false) yield break;
		}

		bool brogpet = false;
		if(PlayerData.Instance.m_class == PetClass.ROG)
		{
			brogpet = true;
			foreach(PetData pet in PlayerData.Instance.EquipPet)
			{
				if(pet == null) continue;
				// Null slots are skipped, and one equipped ROG pet with WINDFURY is enough to
				// suppress the warning.
				if(pet.m_class == PetClass.ROG && pet.m_skilllist[(int)PetSkill.WINDFURY] != null)
				{
					brogpet = false;
					break;
				}
			}
			if(brogpet)
			{
				msg = DSUtil.OutputString("STR_CAUTION_NOT_SETTING_ROG_PET_SLOT", StringTableType.UI);
				yield return StartCoroutine(UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, (bool x) => {result = x;} ));
				if(result == false) yield break;
			}
		}

		// Stages whose REQUIRE_PC is below CHECK_SINGLE start at once. Others refresh the
		// world-map lists and go through the party popup.
		if((int)m_stagedata.REQUIRE_PC < (int)PartyCheckType.CHECK_SINGLE)
		{
			PlayerData.Instance.PlayVoice(VoiceType.EnterStage);
			DungeonManager.Instance.StartDungeon(m_stagedata);
		}
		else
		{
			UIDungeonGate.m_update = WorldmapUpdate.Update;
			UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
			UIRaidSpotList.m_update = WorldmapUpdate.Update;
			UIDungeonGate.Instance.OpenPartyPopup(m_stagedata);
		}
		// The dungeon type, party list and stage index are set only after StartDungeon or the
		// popup call returns.
		DungeonManager.Instance.m_dungeontype = DungeonType.Invade;
		DungeonManager.Instance.m_partylist.Clear();
		DungeonManager.Instance.m_stageindex = 0;
	}
}
