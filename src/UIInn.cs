/*
 * Controls the town page. On enable it resets the raid and world-map refresh flags, starts the
 * mail, shop, PvP and save requests, plays town music, advances pending tutorials and refreshes
 * the gacha and collection badges. It then marks the page ready even if one of these steps throws.
 * Each frame, Update polls shared state: once the raid server connects it fetches the event list a
 * single time, and it applies raid counts posted through the static field. It also checks the
 * login bonus once per enable and handles the back button. Button clicks are routed by object name
 * to the mail, collection, dungeon gate or gacha flows.
 */
using System.Collections;
using System.Collections.Generic;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using UnityEngine;

public class UIInn : MonoBehaviour
{
	public GameObject newMail;
	public GameObject m_collectoinNew;
	public GameObject m_gachacountroot;
	public UILabel m_gachacount;
	public GameObject m_raidbutton;
	public GameObject m_raidcountroot;
	public UILabel m_raidcount;

	private int m_curraidcount = 0;
	/// <summary>
	/// Static, so other code can post a raid count. Update applies any positive value and then
	/// resets it to 0.
	/// </summary>
	public static int m_raidcountupdate = 0;
	/// <summary>
	/// Cleared on every enable, so the event list is requested again once the raid server is
	/// connected.
	/// </summary>
	private bool m_eventupdated = false;
	/// <summary>
	/// Set on enable and cleared after the first login-date check, so that check runs once per
	/// visit to the page.
	/// </summary>
	private bool bLoginDateCheckOnce;

	private void OnEnable()
	{
		DungeonManager.Instance.CheckDate();
		try
		{
			m_raidbutton.SetActive(false);
			UpdateRaidCount(0);
			m_raidcountupdate = 0;
			m_curraidcount = 0;
			UIDungeonGate.m_update = WorldmapUpdate.Update;
			UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
			UIRaidSpotList.m_update = WorldmapUpdate.Update;
			if(!PlayerData.Instance.IsOpenedSpot(1))
			{
				PlayerData.Instance.SetSpotClearCount(1, 0);
			}

			bLoginDateCheckOnce = true;

			DungeonManager.Instance.m_dungeonfailed = false;
			MailManager.Instance.UpdateMailList();
			DungeonManager.Instance.SendPetPowerUpReq();
			if(ItemShopManager.Instance) ItemShopManager.Instance.UpdateData();
			PlayerData.Instance.RequestPvpSummaryInfo();
			PlayerData.Instance.SaveDataToFile();
			SoundMgr.Instance.PlayBGM("BGM_Town_01");
			UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitInn);
			if(!PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE))
			{
				PlayerData.Instance.TutorialComplete(TutorialType.PROLOGUE);
				PlayerData.Instance.ResetAll();
			}
			if(UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
			{
				if(PlayerData.Instance.TutorialSequence(TutorialType.PET_SET) && !UISystemPage.Instance.m_tutorial.PrologueCompleted)
				{
					UISystemPage.Instance.m_tutorial.RunScript(TutorialType.PET_SET);
				}
				else
				{
					PlayerData.Instance.CheckAllTutorial();
				}
			}

			UICollection.UpdateFilter();
			m_collectoinNew.SetActive(UICollection.IsNew);
			ServerMgr_Chat.Instance.CallBackFunc_Disconnect();

			var openedgamble = DungeonManager.Instance.GetAdvGachaData();
			if( openedgamble != null )
			{
				// The badge shows only when the adventure points cover at least one draw. The
				// count uses integer division: 25 points at a cost of 10 shows 2. A cost of 0
				// shows "0" instead of dividing.
				m_gachacountroot.SetActive((int)PlayerData.Instance.m_advpoint >= openedgamble.CostAmount);
				if( openedgamble.CostAmount > 0 )
				{
					m_gachacount.text = Mathf.FloorToInt((float)( (int)PlayerData.Instance.m_advpoint / openedgamble.CostAmount )).ToString();
				}
				else
				{
					m_gachacount.text = "0";
				}
			}
			else
			{
				m_gachacountroot.SetActive(false);
			}

			if (!ServerMgr_Chat.Instance.IsConnected)
			{
				ServerMgr_Chat.Instance.ConnectionStart(gameObject);
			}

			if(!ServerMgr_Raid.Instance.IsConnected)
			{
				ServerMgr_Raid.Instance.Connection();
			}
			m_eventupdated = false;
		}
		finally
		{
			// Marking the page ready inside finally means an exception above still lets the page
			// system continue.
			this.gameObject.GetComponent<UIPage>().isReady = true;
		}
	}

	public void UpdateRaidCount(int count)
	{
		m_curraidcount = count;
		// The counter root is hidden when the count is 0.
		m_raidcountroot.SetActive(count > 0);
		UILabelFormat.Format(m_raidcount, count);
	}	

	IEnumerator UpdateEventList()
	{
		// Raid info is updated only after the event list request finishes. When a raid is open,
		// the raid button appears and the world-map entry packet is sent.
		yield return StartCoroutine(DungeonManager.Instance.RequestEventList());
		DungeonManager.UpdateRaidInfo();
		if(DungeonManager.IsRaidOpen)
		{
			m_raidbutton.SetActive(true);
			EnterWorldMapReqPacket req = new EnterWorldMapReqPacket();
			GALRALIX.Server.Send(req);
		}
	}

	private void Update()
	{
		if(null == PlayerData.Instance || null == newMail || null == newMail) return;
		if(!m_eventupdated && ServerMgr_Raid.Instance.IsConnected)
		{
			StartCoroutine(UpdateEventList());
			m_eventupdated = true;
		}
		newMail.SetActive(MailManager.Instance.isNew);
		if(m_raidcountupdate > 0)
		{
			UpdateRaidCount(m_raidcountupdate);
			m_raidcountupdate = 0;
		}

		if(!UIWebViewPage.GetVisible() && !GALRALIX.UI.IsShowConnecting())
		{
			// If login bonus info is pending, the login event is shown. Otherwise, once per
			// enable, a bonus check is sent when at least a full day has passed since the server
			// standard time, and the standard time is moved forward first.
			if(ServerMgr.Instance.LoginBonusInfo != null)
			{
				UISystemPage.Instance.LoginEvent.SetActive(true);
			}
			else if(bLoginDateCheckOnce)
			{
				// Days counts whole days, so 23 hours elapsed gives 0 and nothing is sent.
				System.TimeSpan timeSpan = System.DateTime.Now - PlayerData.Instance.ServerStandardTime;
				if(timeSpan.Days > 0)
				{
					PlayerData.Instance.UpdateLoginBonusStandardTime();

					LoginBonusCheckReqPacket reqPacket = new LoginBonusCheckReqPacket();
					GALRALIX.Server.Send(reqPacket);
				}
				bLoginDateCheckOnce = false;
			}
		}

		if(!UI.IsAdditivePageEnabled("Common_WebView") && UI.CheckBackButton())
		{
			StartCoroutine(AskQuit());
		}
		// A one-shot refresh of the collection badge, run the first time the stage-clear reset
		// flag is seen after the page is created.
		if( firstcollection && PlayerData.Instance.bStageClearInfoReset )
		{
			firstcollection = false;
			UICollection.UpdateFilter();
			m_collectoinNew.SetActive(UICollection.IsNew);
		}

		// The friend bonus dialog waits until no scene transition is running. The point grant is
		// cleared afterwards so the dialog appears only once.
		if( !DSSceneManager.Instance.IsTransition && DungeonManager.Instance.m_givenadp != null )
		{
			UI.ShowDialog(UIDialog.Type.OK, string.Format(DSUtil.OutputString("STR_SCRIPT_ADVPOINT", StringTableType.UI), DungeonManager.Instance.m_givenadp.Point)
			, DSUtil.OutputString("STR_SCRIPT_FRIENDBONUS", StringTableType.UI), true);
			DungeonManager.Instance.m_givenadp = null;
		}
	}

	private bool firstcollection = true;

	IEnumerator AskQuit()
	{
		string text = DSUtil.OutputString("BACK_GAME_EXIT_MSG", StringTableType.UI);
		bool res = false;
		// The application quits only if the player confirms the OK/CANCEL dialog.
		yield return StartCoroutine( UI.ShowDialogAndWait( UIDialog.Type.OK_CANCEL, text, true, (bool x) => {res = x;} ) );
		if(res)
		{
			Application.Quit();
		}
	}

	IEnumerator GoMailBox()
	{
		if(!FriendManager.Instance.m_updated && FriendManager.Instance)
		{
			yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine());
		}
		UIMailBox.m_update = true;
		UI.PushPage("MailBox");
	}

	private void OnClick(GameObject obj)
	{
		if("MailboxButton" == obj.name)
		{
			StartCoroutine( GoMailBox() );
		}
		else if("CollectionButton" == obj.name)
		{
			UICollection.m_update = true;
			UI.PushPage("Collection");
		}
		else if("DungeonGateButton" == obj.name)
		{
			// Entering the dungeon gate stops if either inventory expansion check returns false.
			// Otherwise the world-map lists are flagged for refresh and the gate page replaces the
			// page stack.
			if( !PlayerData.Instance.ItemInventoryExpansionCommon() )
			{
				return;
			}
			if( !PlayerData.Instance.PetInventoryExpansionCommon() )
			{
				return;
			}
			UIDungeonGate.m_update = WorldmapUpdate.Update;
			UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
			UIRaidSpotList.m_update = WorldmapUpdate.Update;
			UI.ClearAndPushPage("DungeonGate");
		}
		else if("TicketButton" == obj.name)
		{
			DungeonManager.Instance.TryEnterGacha();
		}
	}

	void OnClickRaid()
	{
		UI.ClearAndPushPage("DungeonGate");
		// With a positive raid count, the boss list opens on top of the dungeon gate. Otherwise
		// the raid page opens.
		if(m_curraidcount > 0)
			UI.PushPage("Raid_BossList");
		else
			UI.PushPage("Raid");
	}
}
