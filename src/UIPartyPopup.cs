/*
 * Builds the party setup popup for one stage and starts that stage. It fills a scroll grid with
 * the stage's mercenaries, up to five randomly picked friends and strangers fetched from the
 * server. The player can pick companions by hand or let OnAuto fill the open slots, and the slot
 * icons and stamina cost are kept current. OnStart copies the party into DungeonManager and enters
 * a normal stage or a raid. SetStage must run before the popup is enabled. The static lists and
 * timers are shared by every instance, so cached friends and strangers outlive the popup.
 */
using UnityEngine;
using System;
using DS_ServerClient;
using DS_ServerClient.SCPacket;
using DS_ServerClient.CSPacket;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class UIPartyPopup : MonoBehaviour
{
	public UILabel				m_stageName;
	public UIScrollView			m_draggablePanel;
	public UIGrid				m_list;
	/// <summary>
	/// m_friendList holds every bar added to the grid, mercenary bars included. m_selectedParty
	/// holds the chosen non-mercenary bars in pick order, and each one's index maps to an icon slot
	/// after the mercenaries.
	/// </summary>
	List<UIPartyFriendBar>		m_friendList = new List<UIPartyFriendBar>();
	List<UIPartyFriendBar>		m_selectedParty = new List<UIPartyFriendBar>();
	public UILabel				m_partyPoint;

	public UIButton				m_startButton;
	public UIButton				m_autoButton;
	Stage_Data					m_stageData = null;
	PetClass					m_stageclass = PetClass.NONE;

	/// <summary>
	/// Static caches: m_friends keeps at most five picked friends, and m_strangers holds the
	/// server's list. Both are reused until m_nextupdate passes. m_update decides whether OnEnable
	/// rebuilds the grid, and m_starting blocks a second start while one is running.
	/// </summary>
	public static List<FriendData> m_friends = new List<FriendData>();
	public static List<FriendData> m_strangers = new List<FriendData>();
	public static DateTime m_nextupdate = DateTime.MinValue;
	public static bool m_update = true;
	public static bool m_starting = false;

	List<Mercenary_Data> m_mercenaryList = new List<Mercenary_Data>();
	GameObject m_friendBar;

	/// <summary>
	/// Set by UpdatePartyPoint: true when current stamina is at least the stage's stamina cost.
	/// </summary>
	bool m_bStartableFromPp = false;

	public UISelectedPartyIcon[] m_icon = new UISelectedPartyIcon[4];

	public GameObject m_leaderSkillCompare;
	public UIPetSkillBar[] m_leaderSkillBar;
    public GameObject[] m_emptyskillbar;
	public UILabel m_leaderskillfriendname;

	/// <summary>
	/// Must be called before the popup is enabled. Otherwise OnEnable returns early with both
	/// buttons disabled.
	/// </summary>
	public void SetStage(Stage_Data aStageData)
	{
		m_stageData = aStageData;
		m_stageclass = DSUtil.Str2Class(m_stageData.RECOMMEND_CLASS);
	}

	void OnEnable ()
	{
		m_starting = false;
		m_startButton.isEnabled = false;
		m_autoButton.isEnabled = false;

		if(m_stageData == null) return;

		// m_update is false only after OnDisable saw the Friend_Info page. Returning from that
		// page then keeps the existing bars, selection and mercenaries.
		if (m_update)
		{
			m_friendList.Clear();
			DSUtil.ClearChildrenImmediate(m_list.gameObject);

			// The grid fills asynchronously, so the icons and stamina below are drawn before any
			// bar exists.
			StartCoroutine(UpdateFriendListCoroutine());

			string pctext = string.Empty;
			// The party tag is shown only for stages that need more than two participants.
			if(m_stageData.REQUIRE_PC > 2)
			{
				pctext = "[" + DSUtil.OutputString("STR_SCRIPT_FRIEND_COMMON_PARTY", StringTableType.UI) + "] ";
			}
			m_stageName.text = string.Format("[00ffff]{0}{1}", pctext, DSUtil.OutputString(m_stageData.STRING_NAME, StringTableType.NORMAL));

			m_selectedParty.Clear();

			m_mercenaryList.Clear();
			foreach(string mercenaryname in m_stageData.MERCENARY)
			{
				// Entries equal to "0" are skipped, and names with no table row are dropped
				// without notice.
				if("0" == mercenaryname) continue;

				List<Mercenary_Data> ret = DSTableDB.Mercenary.SelectByNAME(mercenaryname);
				if(ret.Count > 0)
				{
					m_mercenaryList.Add(ret[0]);
				}
			}
			UIDungeonGate.m_update = WorldmapUpdate.NoUpdate;
			UIDungeonGateEvent.m_update = WorldmapUpdate.NoUpdate;
			UIRaidSpotList.m_update = WorldmapUpdate.NoUpdate;
		}

		// Auto is enabled only while slots remain after the mercenaries. For example, with
		// REQUIRE_PC 4, two mercenaries give 4 > 3, so it is enabled, and three mercenaries give 4
		// > 4, so it is not.
		m_autoButton.isEnabled = m_stageData.REQUIRE_PC > m_mercenaryList.Count + 1;
		UpdateUI();
		// Reset so the next opening rebuilds the grid unless OnDisable clears the flag again.
		m_update = true;

		UISystemPage.Instance.BotButtons.SetActive(false);

		m_leaderSkillCompare.SetActive(false);
    }

	void Update ()
	{
		// Start needs at least one companion, but mercenaries alone are enough.
		if(m_mercenaryList.Count + m_selectedParty.Count > 0)
			m_startButton.isEnabled = true;
		else
			m_startButton.isEnabled = false;
	}

	void OnDisable ()
	{
		if("Friend_Info" == DSSceneManager.Instance.GetCurrentPage())
		{
			m_update = false;
		}
	}

	/// <summary>
	/// Returns right after Remove, because carrying on the foreach over a modified list would throw
	/// InvalidOperationException.
	/// </summary>
	void DeleteStranger(long userid)
	{
		foreach(FriendData data in m_strangers)
		{
			if(data.UserId == userid)
			{
				m_strangers.Remove(data);
				return;
			}
		}
	}

	public void OnStart()
	{
		// Every early exit in OnStartCoroutine clears this flag. The raid path leaves it set once
		// the enter request has been sent.
		if(m_starting) return;
		m_starting = true;

		StartCoroutine(OnStartCoroutine());
	}

	IEnumerator OnStartCoroutine()
	{
		// Without enough stamina, the stamina recovery flow starts instead of the stage.
		if( !m_bStartableFromPp)
		{
			StartCoroutine(PlayerData.RecoveryStamina());
			m_starting = false;
			yield break;
		}

		// 아이템 인벤토리 확장 잼잼
		if(!PlayerData.Instance.ItemInventoryExpansionCommon())
		{
			m_starting = false;
			yield break;
		}

		if(!PlayerData.Instance.PetInventoryExpansionCommon())
		{
			m_starting = false;
			yield break;
		}

		// The party list is rebuilt with mercenaries first, by table ID, then the selected
		// members, by user ID, in the same order as the icon slots.
		DungeonManager.Instance.m_partylist.Clear();
		foreach(Mercenary_Data info in m_mercenaryList)
		{
			DS_ServerClient.PartyMemberData memberdata = new PartyMemberData();
			memberdata.Type = PartyMemberType.MERCENARY;
			memberdata.Id = (int)info.ID;
			DungeonManager.Instance.m_partylist.Add(memberdata);
		}

		DungeonManager.Instance.m_strangerlist.Clear();
		if(m_mercenaryList.Count + m_selectedParty.Count == 0)
		{
			m_starting = false;
			yield break;
		}
		foreach (UIPartyFriendBar member in m_selectedParty)
		{
			DS_ServerClient.PartyMemberData memberdata = new PartyMemberData();
			memberdata.Type = member.m_memberType;
			memberdata.Id = member.m_info.UserId;
			// A chosen stranger is removed from the cache so it isn't offered again, and its data
			// is handed to DungeonManager.
			if(member.m_memberType == PartyMemberType.STRANGER)
			{
				DeleteStranger(member.m_info.UserId);
				DungeonManager.Instance.m_strangerlist.Add(member.m_info);
			}
			DungeonManager.Instance.m_partylist.Add(memberdata);
		}
		// Clearing m_friends makes the next popup pick a fresh random set of friends, and
		// SaveFriendData stores the caches.
		m_friends.Clear();
		PlayerData.Instance.SaveFriendData();
		PlayerData.Instance.PlayVoice(VoiceType.EnterStage);

		// A raid first asks the server whether entry is allowed. A null answer or an error code
		// aborts the start. If entry is allowed, the enter request is sent without waiting for a
		// reply.
		if(DungeonManager.Instance.IsRaidBoss)
		{
			CheckRaidEnterableReqPacket verifyreq = new CheckRaidEnterableReqPacket();
			verifyreq.RaidId = (int)DungeonManager.m_raidinfo.m_id;
			verifyreq.VerifyData = PlayerData.Instance.GetVerifyData();
			JObject verifyansobj = null;
			yield return StartCoroutine(GALRALIX.Server.SendAndWait(verifyreq, x => { verifyansobj = x; }));
			if(verifyansobj == null)
			{
				m_starting = false;
				yield break;
			}

			CheckRaidEnterableAnsPacket verifyansPacket = verifyansobj.ToObject<CheckRaidEnterableAnsPacket>();
			if (verifyansPacket.ErrorCode != ContentsErrorCode.SUCCESS) 
			{
				GALRALIX.UI.ShowErrorDialog(verifyansPacket.ErrorCode);
				m_starting = false;
				yield break;
			}

			GALRALIX.UI.ShowConnecting(true);
			RaidBossEnterReqPacket reqPacket = new RaidBossEnterReqPacket();
			reqPacket.RaidBossUId = DungeonManager.m_raidinfo.m_curbossdata.UniqueString;
			if(DungeonManager.Instance.m_partylist.Count > 0)
				reqPacket.PartyMemberList = DungeonManager.Instance.m_partylist;
			else
				reqPacket.PartyMemberList = null;
			GALRALIX.Server.Send(reqPacket);
			DungeonManager.Instance.m_stagetabledata = m_stageData;
		}
		else
		{
			DungeonManager.Instance.StartDungeon(m_stageData);
			UIDungeonReward.m_showtitle = true;
		}
	}

	/// <summary>
	/// Drops mercenary bars and bars already chosen, sorts the rest with CompareFriend and returns
	/// the best one, or null when none is left.
	/// </summary>
	UIPartyFriendBar GetNextAutoFriend()
	{
		List<UIPartyFriendBar> validlist = new List<UIPartyFriendBar>();
		foreach(UIPartyFriendBar friend in m_friendList)
		{
			if(friend.m_memberType == PartyMemberType.MERCENARY) continue;
			if(m_selectedParty.IndexOf(friend) > -1) continue;
			validlist.Add(friend);
		}

		validlist.Sort(CompareFriend);

		if(validlist.Count > 0)
		{
			return validlist[0];
		}
		else
		{
			return null;
		}
	}

	public int CheckRecommendedClass(PetClass friendclass)
	{
		// Zero means the friend's class matches the stage's. A positive difference is lowered by
		// 3. With stage ordinal 2, friend 2 gives 0, friend 3 gives -1 and friend 1 gives 1 - 3 =
		// -2, so the higher result is ranked first.
		int ret = (int)m_stageclass - (int)friendclass;
		if(ret > 0) ret -= 3;
		return ret;
	}

	/// <summary>
	/// Sort order: a better class match first, then a lower PowerRank, then a higher Level. Equal
	/// keys return 0.
	/// </summary>
	int CompareFriend(UIPartyFriendBar x, UIPartyFriendBar y)
	{
		PetClass xClass = DSUtil.ItemID2Class(x.m_info.PrimaryItemId);
		PetClass yClass = DSUtil.ItemID2Class(y.m_info.PrimaryItemId);
		if(CheckRecommendedClass(xClass) > CheckRecommendedClass(yClass)) return -1;
		if(CheckRecommendedClass(xClass) < CheckRecommendedClass(yClass)) return 1;
		if(x.m_info.PowerRank < y.m_info.PowerRank) return -1;
		if(x.m_info.PowerRank > y.m_info.PowerRank) return 1;
		if(x.m_info.Level > y.m_info.Level) return -1;
		if(x.m_info.Level < y.m_info.Level) return 1;
		
		return 0;
	}

	public void OnAuto()
	{
		// The cap is REQUIRE_PC - 1 because the player takes one of the required places.
		if(m_mercenaryList.Count + m_selectedParty.Count >= m_stageData.REQUIRE_PC - 1) return;
		
		SoundMgr.Instance.PlaySound("Sound/UIEffect/SE02_Ok");

		bool selected = false;
		// Adds the best remaining candidate until the slots are full or GetNextAutoFriend returns
		// null.
		while(m_mercenaryList.Count + m_selectedParty.Count < m_stageData.REQUIRE_PC - 1)
		{
			UIPartyFriendBar nextfriend = GetNextAutoFriend();
			if(null != nextfriend)
			{
				if(m_mercenaryList.Count + m_selectedParty.Count < m_stageData.REQUIRE_PC - 1)
				{
					m_selectedParty.Add (nextfriend);
					nextfriend.OnStatusChanged(true);
					selected = true;
				}
			}
			else break;
		}

		if(selected)
		{
			// If scroll is needed
			float height = 575.0f + 20.0f;
			// A scroll is needed only when the rows, at 175 each, are taller than the 595-unit
			// view.
			float rowheight = 175.0f;
			float listheight = m_list.transform.childCount * rowheight;
			if(listheight > height)
			{
				// Focus the highest level one
				UIPartyFriendBar highest = null;
				foreach(UIPartyFriendBar friend in m_selectedParty)
				{
					if(highest == null || friend.m_info.Level > highest.m_info.Level)
					{
						highest = friend;
					}
				}

				if(highest != null)
				{
					float childpos = -highest.transform.localPosition.y;
					// Centers the highest-level pick. With six rows the list is 1050 tall, so a
					// bar at y -700 gives (700 - 297.5) / (1050 - 595) ≈ 0.885, which is clamped
					// to the range 0 to 1.
					float newdrag = (childpos - height/2) / (listheight - height);
					newdrag = Mathf.Clamp(newdrag, 0f, 1f);
					m_draggablePanel.SetDragAmount(0, newdrag, false);
				}
			}
		}

		UpdateUI();
	}

	void UpdateFriends()
	{
		// Once the cache has expired, the whole friend set is picked again. Otherwise the earlier
		// picks stay and are only topped up.
		if (m_nextupdate <= DateTime.Now)
		{
			m_friends.Clear();
		}

		List<FriendData> validlist = new List<FriendData>();
		foreach(FriendData user in FriendManager.Instance.FriendList)
		{
			FriendData cur = user;
			if(!m_friends.Exists (x => x.UserId == cur.UserId))
			{
				validlist.Add(user);
			}
		}

		// Picks at random without repeats until there are five friends or no candidates left.
		while (m_friends.Count < 5 && validlist.Count > 0)
		{
			int ran = UnityEngine.Random.Range(0, validlist.Count);
			FriendData info = validlist[ran];
			m_friends.Add(info);
			validlist.RemoveAt(ran);
		}
	}

	IEnumerator UpdateStrangerList()
	{
		List<FriendData> todelete = new List<FriendData>();
		// Strangers who have since become friends are collected first and removed afterwards,
		// because removing inside the foreach would throw.
		foreach(FriendData cur in m_strangers)
		{
			if(FriendManager.Instance.GetFriendData(cur.UserId) != null)
			{
				todelete.Add(cur);
			}
		}
		foreach(FriendData cur in todelete)
		{
			m_strangers.Remove(cur);
		}

		UpdateFriends();

		// With ten or more cached users and the cache still fresh, the server request is skipped.
		if(m_friends.Count + m_strangers.Count >= 10 && m_nextupdate > DateTime.Now)
		{
			PlayerData.Instance.SaveFriendData();
			yield break;					
		}
		// 저장 안된상태면 서버에서 받을때 까지 기다림.

		JObject ansobj = null;
		StrangerPartyMemberReqPacket reqPacket = new StrangerPartyMemberReqPacket();
		yield return StartCoroutine(GALRALIX.Server.SendAndWait(reqPacket, x => { ansobj = x; }));
		// When no answer arrives, the old stranger list is kept.
		if(ansobj == null)
		{
			PlayerData.Instance.SaveFriendData();
			yield break;					
		}
		
		StrangerPartyMemberAnsPacket ansPacket = ansobj.ToObject<StrangerPartyMemberAnsPacket>();
		
		// The server list replaces the cache outright. Its times are converted to client time, and
		// the cache is valid for 600 seconds.
		m_strangers = ansPacket.MemberList;
		if(m_strangers == null) m_strangers = new List<FriendData>();
		foreach (var info in m_strangers)
		{
			info.LoginTime = DungeonManager.AdjustToClientTime(info.LoginTime);
			info.EndCoolTime = DungeonManager.AdjustToClientTime(info.EndCoolTime);
		}		

		m_nextupdate = DateTime.Now.AddSeconds(600);

		PlayerData.Instance.SaveFriendData();
		
	}
	
	IEnumerator UpdateFriendListCoroutine()
	{
		// The friend list is refreshed first so UpdateStrangerList can drop strangers who are now
		// friends.
		yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine(false));

		yield return StartCoroutine(UpdateStrangerList());

		foreach(Mercenary_Data entry in m_mercenaryList)
		{
			AddFriend(entry, PartyMemberType.MERCENARY);
		}

		foreach (FriendData data in m_strangers)
		{
			// Any friend who is also in the stranger list is taken out of m_friends, so that user
			// appears only once, as a stranger.
			List<FriendData> ret = m_friends.FindAll(x => x.UserId == data.UserId);
			foreach(var entry in ret)
			{
				m_friends.Remove(entry);
			}
		}

		foreach(FriendData entry in m_friends)
		{
			AddFriend(entry, PartyMemberType.PARTYMEMBER);
		}

		// Strangers fill up to ten rows counting friends: five friends allow five strangers, and
		// no friends allow ten.
		int cnt = m_friends.Count;
		foreach (FriendData data in m_strangers)
		{
			AddFriend(data, PartyMemberType.STRANGER);
			cnt++;

			if(cnt >= 10) break;
		}

		m_list.Reposition();
		m_draggablePanel.ResetPosition();
	}

	/// <summary>
	/// The bar prefab is loaded once and cached in m_friendBar, which both overloads share.
	/// </summary>
	void AddFriend(FriendData info, PartyMemberType membertype)
	{
		if(null == m_friendBar)
		{
			m_friendBar = Resources.Load("Dungeon/PartyFriendBar") as GameObject;
		}
		GameObject obj = (GameObject)Instantiate(m_friendBar);
		obj.GetComponent<UIPartyFriendBar>().SetUser(this, info, membertype);
		obj.transform.parent = m_list.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		m_friendList.Add(obj.GetComponent<UIPartyFriendBar>());
	}

	void AddFriend(Mercenary_Data info, PartyMemberType membertype)
	{
		if(null == m_friendBar)
		{
			m_friendBar = Resources.Load("Dungeon/PartyFriendBar") as GameObject;
		}
		GameObject obj = (GameObject)Instantiate(m_friendBar);
		obj.GetComponent<UIPartyFriendBar>().SetUser(this, info, membertype);
		obj.transform.parent = m_list.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		m_friendList.Add(obj.GetComponent<UIPartyFriendBar>());
	}

	void UpdateUI()
	{
		UpdatePartyIcon();
		UpdatePartyPoint();
	}

	/// <summary>
	/// The cost turns red when stamina is short. Stamina equal to the cost counts as enough.
	/// </summary>
	public void UpdatePartyPoint()
	{
		int spotStaminaCost = 0;

		if( m_stageData == null) return;

		spotStaminaCost = (int)m_stageData.STAMINA_COST;

		m_partyPoint.text = string.Format(DSUtil.OutputString("STR_UI_PARTYSETUP_STAMINA", StringTableType.UI), 
				                                ((int)PlayerData.Instance.m_Stamina) < spotStaminaCost ? "[ff0000]" : "[00ff00]", spotStaminaCost);

		if( spotStaminaCost > (int)PlayerData.Instance.m_Stamina)
		{
			m_bStartableFromPp = false;
		}
		else
		{
			m_bStartableFromPp = true;
		}

	}

	/// <summary>
	/// Slots fill with mercenaries, then picks, then blanks up to REQUIRE_PC - 1, and later slots
	/// are disabled. With REQUIRE_PC 3, one mercenary and one pick, slot 0 shows the mercenary,
	/// slot 1 the pick, and slots 2 and 3 are disabled.
	/// </summary>
	void UpdatePartyIcon()
	{
		for (int i = 0 ; i < 4; ++i)
		{
			m_icon[i].gameObject.SetActive(true);
			if(i < m_stageData.REQUIRE_PC-1)
			{
				m_icon[i].SetEnable(true);
				if(i < m_mercenaryList.Count)
				{
					m_icon[i].SetIcon(m_mercenaryList[i]);
				}
				else if(i < m_mercenaryList.Count + m_selectedParty.Count)
					m_icon[i].SetIcon(m_selectedParty[i-m_mercenaryList.Count].m_info);
				else
					m_icon[i].SetBlank();
			}
			else
			{
				m_icon[i].SetBlank();
				m_icon[i].SetEnable(false);
			}
		}
		DungeonManager.Instance.SetPartyIcon(m_mercenaryList, m_selectedParty);
	}

	public void OnSelectFriend(UIPartyFriendBar friendbar)
	{
		// Mercenary bars are fixed party members and cannot be toggled.
		if(friendbar.m_memberType == PartyMemberType.MERCENARY) return;

		int index = m_selectedParty.IndexOf(friendbar);
		if(index == -1)
		{
			if (m_mercenaryList.Count + m_selectedParty.Count < m_stageData.REQUIRE_PC-1) 
			{
				m_selectedParty.Add(friendbar);
				SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12_SelectItem");
				friendbar.OnStatusChanged(true);
			}
		}
		else
		{
			DeleteParty(index);
		}
		UpdateUI();
	}

	/// <summary>
	/// An index out of range, such as the negative one from clicking a mercenary slot, changes
	/// nothing, but the UI is still refreshed.
	/// </summary>
	void DeleteParty(int index)
	{
		if(index >= 0 && index < m_selectedParty.Count)
		{
			m_selectedParty[index].OnStatusChanged(false);
			m_selectedParty.RemoveAt(index);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/SE12-2_DeselectItem");
		}
		UpdateUI();
	}

	void OnClick0()
	{
		// Slot index minus the mercenary count gives the pick index. With two mercenaries, slot 3
		// maps to pick 1 and slot 0 to -2, which is ignored.
		DeleteParty(0 - m_mercenaryList.Count);
	}
	void OnClick1()
	{
		DeleteParty(1 - m_mercenaryList.Count);
	}
	void OnClick2()
	{
		DeleteParty(2 - m_mercenaryList.Count);
	}
	void OnClick3()
	{
		DeleteParty(3 - m_mercenaryList.Count);
	}

	void OnHelp()
	{
	}

	public void OpenLeaderSkillPopup(string friendname, PetData friendpet)
	{
		if(friendpet == null) return;

		// Compares skill index 7 of the first deck pet with the friend pet's. For the player's
		// pet, UpdatePetSet runs before the bar is drawn and RestorePetSetSkill runs after it.
		PetData mypet = PlayerData.Instance.GetPetDeck(0);
		if(mypet == null || mypet.m_skilllist[7] == null)
		{
			m_emptyskillbar[0].SetActive(true);
			m_leaderSkillBar[0].gameObject.SetActive(false);
		}
		else
		{
			PlayerData.Instance.UpdatePetSet();

			m_emptyskillbar[0].SetActive(false);
			m_leaderSkillBar[0].gameObject.SetActive(true);
			m_leaderSkillBar[0].SetPetSkillData(mypet, 7);

			mypet.RestorePetSetSkill();
		}

		if(friendpet.m_skilllist[7] == null)
		{
			m_emptyskillbar[1].SetActive(true);
			m_leaderSkillBar[1].gameObject.SetActive(false);
		}
		else
		{
			m_emptyskillbar[1].SetActive(false);
			m_leaderSkillBar[1].gameObject.SetActive(true);
			m_leaderSkillBar[1].SetPetSkillData(friendpet, 7);
		}
		
		m_leaderskillfriendname.text = string.Format(DSUtil.OutputString("STR_UI_DUNGEON_FRIEND_LIST_FRIEND_LEADER_SKILL", StringTableType.UI), friendname);

		m_leaderSkillCompare.SetActive(true);
	}

	void CloseLeaderSkillPopup()
	{
		m_leaderSkillCompare.SetActive(false);
	}

	void ConfirmLeaderSkillPopup()
	{
		m_leaderSkillCompare.SetActive(false);
	}

	/// <summary>
	/// Keeps the stamina label and the start check current when stamina changes.
	/// </summary>
	void OnStaminaUpdated()
	{
		UpdatePartyPoint();
	}
}
