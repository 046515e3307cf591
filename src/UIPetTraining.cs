/*
 * Runs the pet skill training screen. The player picks one target pet, then up to three feed pets
 * of the same table id, sees the total cost, confirms, and sends a training request to the server.
 * The selection lives in the static targetPet and in sourcePets. The inventory panel filters its
 * entries through InventoryFilterFunc and routes clicks back here, and every change ends in
 * UpdateUI. On a successful answer the target is rebuilt from server data, the result page is
 * filled, a movie page is pushed, and m_dirty makes the next OnEnable start with a fresh
 * selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIPetTraining : MonoBehaviour
{
	public UIIconSlot targetSlot;
	public List<UIIconSlot> sourceSlots = new List<UIIconSlot>();
	public UIButton buttonStart;
	public UILabel cost;

	public static PetData targetPet;
	private List<PetData> sourcePets = new List<PetData>();

	private int totalCost;

	/// <summary>
	/// When true, the next OnEnable clears the selection; it is set after a successful training.
	/// </summary>
	public static bool m_dirty = true;
	/// <summary>
	/// Lets other code preselect a target. The next dirty OnEnable uses it as the target and then
	/// resets it to null.
	/// </summary>
	public static PetData m_reservedpet = null;

	void Awake() {
		UIPetSortWindow.Create(transform, 85, -46);

	}
	
	void OnEnable()
	{
		ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);

		if (m_dirty)
		{
			if (null != m_reservedpet) {
				targetPet = m_reservedpet;
				m_reservedpet = null;
			} else {
				targetPet = null;
			}
			sourcePets.Clear();
			m_dirty = false;
		}
		
		// Without player data the inventory panel is not set up and nothing is drawn.
		if (PlayerData.Instance == null || PlayerData.Instance.PetInventory == null)
		{
			return;
		}
		
		UIPetInventoryPanel.Instance.Init(gameObject, InventoryFilterFunc);
		UpdateUI();
	}
	
	private void UpdateUI()
	{
		if (!gameObject.activeInHierarchy || PlayerData.Instance == null || PlayerData.Instance.PetInventory == null)
		{
			return;
		}
		
		targetSlot.SetPetData(targetPet);
		
		int index = 0;
		foreach (UIIconSlot slot in sourceSlots)
		{
			// Slots beyond the number of chosen feed pets get null and so show empty.
			PetData petData = (index < sourcePets.Count) ? sourcePets[index] : null;
			slot.SetPetData(petData);
			
			++index;
		}
		
		if (targetPet != null && sourcePets.Count > 0)
			buttonStart.isEnabled = true;
		else
			buttonStart.isEnabled = false;
		
		totalCost = 0;
		// The cost is the sum of the training cost table's SKILL column for each feed pet's grade.
		// For example, two feeds whose grades cost 100 and 300 give 400.
		foreach (PetData petdata in sourcePets)
		{
			totalCost += (int)DSTableDB.Pet_Training_Cost.rowsByGRADE[(int)petdata.m_grade].SKILL;
		}

		UILabelFormat.Format(cost, totalCost);
		
		UIPetInventoryPanel.Instance.UpdateUI();
	}
	
	/// <summary>
	/// Returns whether a pet may appear in the inventory. Pets already chosen never appear. With no
	/// target, a pet qualifies only if its table SKILL_BASE is not "FALSE" and its AllSkillTierUp
	/// is false. With a target, a pet must be unlocked, not in any deck and of the same table id.
	/// </summary>
	private bool InventoryFilterFunc(PetData petdata)
	{
		if (targetPet == petdata)
			return false;
		
		foreach (PetData pet in sourcePets)
		{
			if (petdata == pet)
				return false;
		}
		
		if (targetPet == null)
		{
			if (DSTableDB.Pet.rowsByNAME[petdata.Name].SKILL_BASE == "FALSE")
			{
				return false;
			}

			if (petdata.AllSkillTierUp)
				return false;
		}
		else
		{
			// For example, a target with 1 tier-up and 2 feeds already chosen gives 3, so no
			// further pets are offered.
			if (targetPet.SkillTierUpCount + sourcePets.Count >= 3)
				return false;

			if (PlayerData.Instance.CheckLock(petdata))
				return false;

			if (PlayerData.Instance.CheckPetInDeck(petdata))
				return false;

			if (petdata.m_tableid != targetPet.m_tableid)
				return false;
		}
		
		return true;
	}
	
	private void OnInventorySlotClicked(GameObject source)
	{
		PetData petdata = source.GetComponentInChildren<UIIconSlot>().GetPetData();
		if (petdata == targetPet)
			return;
		
		foreach (PetData slotPetdata in sourcePets)
		{
			if (petdata == slotPetdata)
				return;
		}
		
		if (petdata != null)
		{
			// Allows clicks while fewer than 6 feeds are chosen, but OnPetChoose only adds a feed
			// while there are fewer than 3, so 3 is the effective limit.
			if (targetPet == null || sourcePets.Count < 6)
			{
				// Either chooses the pet at once or opens the info page in choose mode, passing
				// this object. m_feed tells the info page whether the pet would become a feed.
				if (GALRALIX.UI.IsSkipInfo)
				{
					OnPetChoose(petdata);
				}
				else
				{
					UIPetInfomation.m_feed = (targetPet != null);
					UIPetInfomation.Init(UIPetInfomation.Mode.CHOOSE, petdata, null, gameObject);
					GALRALIX.UI.PushPage("Pet_Info");
				}
			}
		}
	}
	
	private void OnTargetSlotClicked(GameObject source)
	{
		// Clicking a filled target slot clears the target and all feeds together.
		PetData petdata = source.GetComponentInChildren<UIIconSlot>().GetPetData();
		if (petdata != null)
		{
			targetPet = null;
			sourcePets.Clear();
			UpdateUI();
		}
	}
	
	private void OnSourceSlotClicked(GameObject source)
	{
		PetData petdata = source.GetComponentInChildren<UIIconSlot>().GetPetData();
		if (petdata != null)
		{
			OnPetUnChoose(petdata);
		}
	}
	
	private void OnPetChoose(PetData pet)
	{
		// The first choice becomes the target and resets the panel's scroll position. Later
		// choices become feeds, up to 3.
		if (targetPet == null)
		{
			UIPetInventoryPanel.resetPos = true;
			targetPet = pet;
		}
		else
		{
			if (sourcePets.Count < 3)
				sourcePets.Add(pet);
		}
		
		UpdateUI();
	}
	
	private void OnPetUnChoose(PetData pet)
	{
		// Removing the target also drops every feed, because feeds are filtered against it.
		if (targetPet == pet)
		{
			UIPetInventoryPanel.resetPos = true;
			targetPet = null;
			sourcePets.Clear();
		}
		else if (sourcePets.Contains(pet))
			sourcePets.Remove(pet);

		UpdateUI();
	}
	
	private void OnStartButtonClicked(GameObject source)
	{
		// The cost check is skipped while the pet skill-up tutorial is running.
		if (DungeonManager.Instance.m_tutorialid != (int)TutorialType.PET_SKILL_UP && PlayerData.Instance.Rubit < totalCost)
		{
			string msg = DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_RUBIT);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
			return;
		}

		StartCoroutine(ConfirmTraining());
	}
	
	private IEnumerator ConfirmTraining()
	{
		bool confirm = false;
		string msg = DSUtil.OutputString("STR_UI_COMMON_WINDOWTRAININGCONFIRM_CONTENT", StringTableType.UI);
		// Waits for the OK/Cancel dialog; its callback stores the player's answer in confirm.
		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, 299, delegate(bool x) { confirm = x; }));
	
		if (!confirm)
			yield break;
		
		StartCoroutine(StartTraining());
	}
	
	private IEnumerator StartTraining()
	{
		PetTrainingReqPacket req = new PetTrainingReqPacket();

		// Unique ids are sent as int.
		req.BasePetUID = (int)targetPet.UniqueId;
		req.FeedPetUIDList = new List<int>();
		req.FeedPetUIDList.Clear();

		foreach (PetData petdata in sourcePets)
		{
			req.FeedPetUIDList.Add((int)petdata.UniqueId);
		}
		req.TutorialId = DungeonManager.Instance.m_tutorialid;
		
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, delegate(JObject AnswerString)
		{ 
				TrainingPetAnsHandler(AnswerString);
		}));
		
		// The tutorial id is cleared once the request finishes, whatever the answer was.
		DungeonManager.Instance.m_tutorialid = 0;
	}

	public void TrainingPetAnsHandler(JObject p_Packet)
	{
		PetTrainingAnsPacket ans = p_Packet.ToObject<PetTrainingAnsPacket>();

		// Feed pets listed by the server are removed locally before the error code is checked, so
		// this also happens on failure.
		if (ans.FeedPetUIDList != null)
		{
			foreach (int petUID in ans.FeedPetUIDList)
			{
				PlayerData.Instance.RemovePet(petUID);
			}
		}
		
		if (ans.ErrorCode == ContentsErrorCode.SUCCESS)
		{
			UIItemRefineEffect.InitPet(targetPet, sourcePets, targetPet);

			// Keeps a copy of the pre-training state, then rebuilds targetPet from the answer, so
			// the result page can compare before and after.
			PetData prevPet = targetPet.Clone();
			PetData.CreatePet(ref targetPet, ans.PetInfo);

			UIPetTrainingResult.Instance.Init(prevPet, targetPet, 0);

			// Clears the selection and marks the screen dirty so the next visit starts empty.
			targetPet = null; sourcePets.Clear();
			PlayerData.Instance.SaveDataToFile();
			m_dirty = true;

			GALRALIX.UI.PushPage("PetTraining_Movie0");
		}
		else
		{
			DSUtil.ShowShareErrorMessage(ans.ErrorCode);
		}
	}
	
	void OnSortChanged(PetSortType sorttype)
	{
		UpdateUI();
	}
}
