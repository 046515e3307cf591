/*
 * Edits the five pet parties in a working copy, m_temppetlist, of PlayerData's 30-entry m_petlist.
 * Party g, slot s sits at index g*6+s, slot 0 is the leader and a uid of 0 means empty.
 * SetCurrentDeck must be called first to seed the copy. Click handlers change the copy or the
 * chosen party m_temppetgroup, and UpdateUI then redraws the slots, leader skill and pet-set
 * state, enabling Decide only when IsChanged. DecideCoroutine sends every changed party to the
 * server and then commits the copy or adopts the server's lists. The statics are public, so other
 * pages can read and change them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIPetEquip : MonoBehaviour
{
	public UIButton m_decidebutton;
	/// <summary>
	/// There is one button per party; UpdateUI disables the button of the party currently chosen.
	/// </summary>
	public UIButton[] m_partybuttons = new UIButton[5];
	public List<UIPetEquipSlot> m_slots = new List<UIPetEquipSlot>();
	public UIPetSkillBar m_leaderSkillBar;
	public GameObject m_emptyskillbar;
	public List<GameObject> m_unequip = new List<GameObject>();
	public List<GameObject> m_petsetglow = new List<GameObject>();

	public GameObject m_petsetenabled;
	public UIButton m_selectpetset;
	public GameObject m_petsetinfo;
	public UILabel m_petsetname;
	public GameObject m_petsetleaderskillroot;
	public GameObject m_petsetdfskillroot;
	public UILabel m_petsetleaderskilldesc;
	public UILabel m_petsetdfskilldesc;
	public GameObject m_petseteffectlabel;
	public UILabel m_petseteffectdesc;

	public static int m_temppetgroup = 0;
	public static int m_selectedslot = 0;
	/// <summary>
	/// Thirty entries, five parties of six uids each.
	/// </summary>
	public static int[] m_temppetlist = new int[30];
	public const int kMaxPetCount = 6;
	private Pet_Set_Data m_petsetdata;

	public static void SetCurrentDeck()
	{
		// Copies every value, so edits to the working list do not touch PlayerData until a decide
		// succeeds.
		for (int i = 0; i < 30; ++i)
		{
			m_temppetlist[i] = PlayerData.Instance.m_petlist[i];
		}
	}

	void Awake()
	{
		foreach (UIPetEquipSlot slot in m_slots)
		{
			slot.GetIconSlot().GetPetIcon().SetEmptyText("STR_UI_PET_EMPTYSLOT");
		}
	}

	void OnEnable()
	{
		m_petsetdata = null;
		m_selectpetset.isEnabled = true;
		// A pet set is searched again by UpdateUI, so the stored set and glows are cleared first.
		foreach (GameObject glow in m_petsetglow)
			glow.SetActive(false);
		UpdateUI();
	}

	/// <summary>
	/// Reports a change if the chosen party differs or any of the 30 uids differs from the player's
	/// saved data.
	/// </summary>
	private bool IsChanged()
	{
		if (m_temppetgroup != PlayerData.Instance.m_petgroup)
			return true;
		for (int i = 0; i < 30; ++i)
		{
			if (PlayerData.Instance.m_petlist[i] != m_temppetlist[i])
				return true;
		}
		return false;
	}

	private void UpdateUI()
	{
		for (int i = 0; i < 5; ++i)
		{
			m_partybuttons[i].isEnabled = (m_temppetgroup != i);
		}

		for (int i = 0; i < 6; ++i)
		{
			// All six slots are passed as open here.
			m_slots[i].SetPetSlot(i, 6);
			m_slots[i].SetPetData(PlayerData.Instance.GetPetData(m_temppetlist[m_temppetgroup * 6 + i]));
		}

		UpdatePetSetEnabled();
		UpdatePetSetGlow();

		// Order matters. UpdatePetSetEnabled, called above, may call ReplaceSkill on the leader it
		// fetched; the bar here reads slot 7 of the leader fetched again, and RestorePetSetSkill
		// is then called on that leader in both branches.
		PetData leader = PlayerData.Instance.GetPetData(m_temppetlist[m_temppetgroup * 6]);

		if (leader != null && leader.CheckSkillExist(7))
		{
			m_emptyskillbar.SetActive(false);
			m_leaderSkillBar.gameObject.SetActive(true);
			m_leaderSkillBar.SetPetSkillData(leader, 7);
			leader.RestorePetSetSkill();
		}
		else
		{
			m_emptyskillbar.SetActive(true);
			m_leaderSkillBar.gameObject.SetActive(false);
			if (leader != null)
				leader.RestorePetSetSkill();
		}

		m_decidebutton.isEnabled = IsChanged();

		PlayerInfo.dirty = true;
	}

	private void OnClickParty(GameObject source)
	{
		// If no button matches the source, the index stays 0 and party 0 is chosen.
		int index = 0;
		for (int i = 0; i < 5; ++i)
		{
			if (source == m_partybuttons[i].gameObject)
			{
				index = i;
				break;
			}
		}

		m_temppetgroup = index;

		PlayerInfo.dirty = true;
		UpdateUI();
	}

	private void OnEquipedSlotClicked(GameObject source)
	{
		for (int i = 0; i < 6; ++i)
		{
			if (source == m_slots[i].gameObject)
			{
				m_selectedslot = i;
				break;
			}
		}
		if (m_slots[m_selectedslot].GetIconSlot().GetDisable())
			return;

		// Opens the selection page in single-equip mode with an empty selection; m_selectedslot
		// tells which slot is being filled.
		UIPetSelect.m_mode = PetSelectMode.EQUIP;
		UIPetSelect.m_dirty = true;
		UIPetSelect.m_selectedpetlist.Clear();
		GALRALIX.UI.PushPage("Pet_Select");
	}

	void OnEquipedSlotLongTouch(GameObject source)
	{
		for (int i = 0; i < 6; ++i)
		{
			if (source == m_slots[i].gameObject)
			{
				m_selectedslot = i;
				break;
			}
		}

		if (m_slots[m_selectedslot].GetIconSlot().GetDisable())
			return;

		// A long touch on an empty slot does nothing; otherwise the pet's details open in FRIEND
		// mode.
		if (m_slots[m_selectedslot].GetPetData() == null)
			return;

		UIPetInfomation.Init(UIPetInfomation.Mode.FRIEND, m_slots[m_selectedslot].GetPetData(), null, gameObject);
		GALRALIX.UI.PushPage("Pet_Info");
	}

	void OnClickMultiSelect()
	{
		UIPetSelect.m_mode = PetSelectMode.MULTIEQUIP;
		UIPetSelect.m_dirty = true;
		UIPetSelect.m_selectedpetlist.Clear();
		// The multi-select page starts with the six pets of the current party already selected.
		for (int i = 0; i < 6; ++i)
			UIPetSelect.m_selectedpetlist.Add(PlayerData.Instance.GetPetData(m_temppetlist[m_temppetgroup * 6 + i]));
		GALRALIX.UI.PushPage("Pet_Select");
	}

	private void OnUnequipSlotClicked(GameObject source)
	{
		for (int i = 0; i < 6; ++i)
		{
			if (source == m_unequip[i].gameObject)
			{
				m_selectedslot = i;
				break;
			}
		}

		// Writing 0 empties the slot; if it is slot 0, OnDecide refuses to send until a leader is
		// set.
		m_temppetlist[m_temppetgroup * 6 + m_selectedslot] = 0;
		PlayerInfo.dirty = true;
		UpdateUI();
	}

	private void OnDecide()
	{
		// A party without a leader cannot be saved.
		if (m_temppetlist[m_temppetgroup * 6] == 0)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_LEADER_PET_IS_EMPTY", StringTableType.UI), true, null);
			return;
		}

		string value = DSUtil.OutputString("STR_CAUTION_PARTY_CHANGE_CONFIRM", StringTableType.UI);
		GALRALIX.UI.ShowDialog(UIDialog.Type.OK_CANCEL, value, true, 299, DecideOK);
	}

	private void DecideOK(bool dialogValue)
	{
		if (dialogValue)
		{
			// Decide is disabled while the request is in flight so it cannot be sent twice.
			m_decidebutton.isEnabled = false;
			StartCoroutine(DecideCoroutine());
		}
	}

	private IEnumerator DecideCoroutine()
	{
		// 요청 패킷 보내기
		EquipPetReqPacket packet = new EquipPetReqPacket();
		packet.PetEquipList = new List<PetEquipRequestData>();
		// A party is sent whole, with all six uids, as soon as any one of its slots differs, and
		// break stops a second entry for the same party. For example, a change only at party 2,
		// slot 4 sends one entry with PetGroupId 2 and the uids at indices 12 to 17. The chosen
		// party is always sent.
		for (int group = 0; group < 5; ++group)
		{
			for (int i = 0; i < 6; ++i)
			{
				if (PlayerData.Instance.m_petlist[group * 6 + i] != m_temppetlist[group * 6 + i])
				{
					PetEquipRequestData data = new PetEquipRequestData();
					data.PetGroupId = (byte)group;
					data.PetUidList = new List<int>();
					for (int j = 0; j < 6; ++j)
					{
						data.PetUidList.Add(m_temppetlist[group * 6 + j]);
					}
					packet.PetEquipList.Add(data);
					break;
				}
			}
		}
		packet.UsingPetGroupId = (byte)m_temppetgroup;
		Newtonsoft.Json.Linq.JObject jobj = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(packet, delegate(Newtonsoft.Json.Linq.JObject x) { jobj = x; }));

		// No answer means nothing was applied, so Decide is re-enabled only if unsaved changes
		// still exist.
		if (jobj == null)
		{
			m_decidebutton.isEnabled = IsChanged();
			yield break;
		}
		EquipPetAnsPacket anspacket = jobj.ToObject<EquipPetAnsPacket>();

		if (anspacket.ErrorCode == ContentsErrorCode.SUCCESS)
		{
			// On success the working copy becomes the player's data, the chosen deck is selected
			// and saved, and the page closes.
			for (int i = 0; i < 30; ++i)
			{
				PlayerData.Instance.m_petlist[i] = m_temppetlist[i];
			}
			PlayerData.Instance.SelectPetDeck(m_temppetgroup);
			PlayerData.Instance.SaveDataToFile(false);
			GALRALIX.UI.PopPage();
		}
		else
		{
			DSUtil.ShowShareErrorMessage(anspacket.ErrorCode);
			// On error the server's 30 uids and chosen party replace the player's data, which is
			// saved, and UpdateUI redraws against that state.
			for (int i = 0; i < 30; ++i)
			{
				PlayerData.Instance.m_petlist[i] = anspacket.PetEquipList[i];
			}
			m_temppetgroup = anspacket.UsingPetGroupId;
			PlayerData.Instance.SelectPetDeck(m_temppetgroup);
			PlayerData.Instance.SaveDataToFile(false);
			UpdateUI();
		}
	}

	private void OnReturn()
	{
		// Unsaved changes need confirmation before leaving; accepting discards them.
		if (IsChanged())
		{
			string msg = DSUtil.OutputString("STR_CAUTION_PARTY_NO_CHANGED", StringTableType.UI);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK_CANCEL, msg, true, ReturnOK);
		}
		else
		{
			GALRALIX.UI.PopPage();
		}
	}

	private void ReturnOK(bool dialogValue)
	{
		if (dialogValue)
		{
			GALRALIX.UI.PopPage();
		}
	}

	private void OnSelectPetSet()
	{
		// The button stays disabled until the next OnEnable re-enables it.
		m_selectpetset.isEnabled = false;
		GALRALIX.UI.PushPage("Pet_Set");
	}

	/// <summary>
	/// Returns the first of the set's six entries whose group matches the pet's SET_GROUP and whose
	/// required grade is at most the pet's grade; returns -1 when no set is active, the pet is
	/// null, or nothing matches.
	/// </summary>
	private int CheckPetInPetSet(PetData petdata)
	{
		if (m_petsetdata == null)
			return -1;

		if (petdata == null)
			return -1;

		for (int i = 0; i < 6; ++i)
		{
			if (m_petsetdata.PET_GROUP[i] == petdata.m_tabledata.SET_GROUP && (int)m_petsetdata.PET_GRADE[i] <= (int)petdata.m_grade)
				return i;
		}
		return -1;
	}

	private void UpdatePetSetGlow()
	{
		if (m_petsetdata == null)
		{
			foreach (GameObject glow in m_petsetglow)
				glow.SetActive(false);
			return;
		}

		HashSet<int> petset = new HashSet<int>();

		// Each set entry can make only one slot glow. Two pets matching the same entry light only
		// the earlier slot, since CheckPetInPetSet always returns the first matching entry.
		for (int i = 0; i < 6; ++i)
		{
			PetData petdata = PlayerData.Instance.GetPetData(m_temppetlist[m_temppetgroup * 6 + i]);
			int setindex = CheckPetInPetSet(petdata);
			if (setindex > -1 && !petset.Contains(setindex))
			{
				petset.Add(setindex);
				m_petsetglow[i].SetActive(true);
			}
			else
			{
				m_petsetglow[i].SetActive(false);
			}
		}
	}

	private void UpdatePetSetEnabled()
	{
		m_petsetdata = null;
		// A set applies when its entry 0 matches the leader's group and grade and
		// Unit.CheckCurrentGroup accepts the five followers. The first such set in dictionary
		// order is used.
		PetData leader = PlayerData.Instance.GetPetData(m_temppetlist[m_temppetgroup * 6]);
		PetData[] followers = new PetData[5];
		for (int i = 0; i < 5; ++i)
		{
			followers[i] = PlayerData.Instance.GetPetData(m_temppetlist[m_temppetgroup * 6 + i + 1]);
		}

		if (leader != null)
		{
			foreach (KeyValuePair<int, Pet_Set_Data> petSet in DSTableDB.Pet_Set.rowsByID)
			{
				if (petSet.Value.PET_GROUP[0] == leader.m_tabledata.SET_GROUP && (int)leader.m_grade >= (int)petSet.Value.PET_GRADE[0]
				    && Unit.CheckCurrentGroup(petSet.Value, followers))
				{

					m_petsetdata = petSet.Value;

					m_petsetenabled.SetActive(m_petsetdata != null);
					// A LEADER set replaces the leader's slot 7 skill and a CLASS1 set replaces
					// slot 3; the green-tagged name and description go to the matching label.
					if (m_petsetdata.REPLACE_SKILL_SLOT == "LEADER")
					{
						leader.ReplaceSkill(7, m_petsetdata.REPLACE_SKILL_GROUP);
						string name = DSUtil.OutputString(leader.m_skilllist[7].m_skilldata.STRING_NAME, StringTableType.SKILL);
						string desc = UtilPet.GetSkillDescString(leader, 7, leader.m_skilllist[7].m_skilldata.STRING_DESC2, null, false);

						m_petsetleaderskilldesc.text = string.Format("[00ff00]{0}\n{1}", name, desc);
					}
					else if (m_petsetdata.REPLACE_SKILL_SLOT == "CLASS1")
					{
						leader.ReplaceSkill(3, m_petsetdata.REPLACE_SKILL_GROUP);
						string name = DSUtil.OutputString(leader.m_skilllist[3].m_skilldata.STRING_NAME, StringTableType.SKILL);
						string desc = UtilPet.GetSkillDescString(leader, 3, leader.m_skilllist[3].m_skilldata.STRING_DESC2, null, false);

						m_petsetdfskilldesc.text = string.Format("[00ff00]{0}\n{1}", name, desc);
					}

					// Returning here keeps the set panel visible; only the no-match path below
					// hides it.
					return;
				}
			}
		}

		m_petsetenabled.SetActive(false);
	}

	private void OnClickShowPetSetInfo()
	{
		m_petsetinfo.SetActive(true);
		// Reads m_petsetdata without a null check, so it relies on a set having been found.
		m_petsetname.text = DSUtil.OutputString(m_petsetdata.STRING, StringTableType.NORMAL);
		m_petsetleaderskillroot.SetActive(m_petsetdata.REPLACE_SKILL_SLOT == "LEADER");
		m_petsetdfskillroot.SetActive(m_petsetdata.REPLACE_SKILL_SLOT == "CLASS1");
		Pet_Skill_Group_Data group;
		DSTableDB.Pet_Skill_Group.rowsByNAME.TryGetValue(m_petsetdata.REPLACE_SKILL_GROUP, out group);
		// If the replacement skill group is missing from the table, both skill sections are
		// hidden.
		if (group == null)
		{
			m_petsetleaderskillroot.SetActive(false);
			m_petsetdfskillroot.SetActive(false);
		}
		// A STRING_DESC of "0" hides the effect section.
		if (m_petsetdata.STRING_DESC == "0")
		{
			m_petseteffectlabel.SetActive(false);
		}
		else
		{
			m_petseteffectlabel.SetActive(true);
			m_petseteffectdesc.text = UIPetSetBar.GetPetSetEffectDesc(m_petsetdata);
		}
	}

	private void OnClickClosePetSetInfo()
	{
		m_petsetinfo.SetActive(false);
	}
}
