/*
 * Raid spot list page. On enable, it marks the dungeon type as raid and leaves for the dungeon
 * gate if the raid has closed. It then prunes expired raid events from DungeonManager's map and
 * picks the selected event. Finally it acts on the static m_update state, either reopening a spot
 * popup or rebuilding the list. UpdateUI adds one bar per valid spot of the selected event. A spot
 * click stores the spot in DungeonManager and opens its popup once GetSpotInfo answers. Starting a
 * stage checks stamina and inventories before the party popup appears, and the back button closes
 * the popups in order before leaving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRaidSpotList : MonoBehaviour
{
	public UIEventBar m_eventbar;
	public UIScrollView m_spotlist;
	public GameObject m_spotlistroot;
	public UIContainer m_spotcontainer;
	public UIDungeonSpotPopup m_spotpopup;
	public UIPartyPopup m_partypopup;
	public static bool m_dirty;
	public static WorldmapUpdate m_update;

	/// <summary>
	/// True from a spot click until the open coroutine finishes or gives up; further clicks are
	/// ignored meanwhile.
	/// </summary>
	bool m_openingspot;

	public static Event_Data m_selectedevent = null;

	void Awake()
	{
		// An assigned popup is kept; otherwise one is loaded from the PartyPopup prefab and
		// parented under this page.
		if (null == m_partypopup)
		{
			GameObject prefab = Resources.Load("Dungeon/PartyPopup") as GameObject;
			if (null != prefab)
			{
				m_partypopup = (GameObject.Instantiate(prefab) as GameObject).GetComponent<UIPartyPopup>();
				m_partypopup.transform.parent = transform;
				m_partypopup.transform.localPosition = new Vector3(0f, 0f, -100f);
				m_partypopup.transform.localScale = Vector3.one;
			}
		}
		m_partypopup.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		DungeonManager.Instance.m_dungeontype = DungeonType.Raid;
		m_openingspot = false;

		SoundMgr.Instance.PlayBGM("BGM_Town_01");

		// Cleared first so the scan below sets it only from live events.
		m_selectedevent = null;
		UIPartyFriendBar.m_showadvpoint = true;

		DungeonManager.Instance.CheckExpiredRaidEvent();

		if(!DungeonManager.IsRaidOpen)
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
			return;
		}

		DungeonManager.Instance.CheckDate();

		List<int> expiredEvents = new List<int>();
		// Ends with the event of the last live entry in the map; expired entries are skipped.
		// Expired ones are removed afterwards because the map cannot change while it is
		// enumerated.
		foreach(var raidEvent in DungeonManager.Instance.m_raideventmap)
		{
			// Compared against local DateTime.Now, so EndTime is read as local time.
			if(DateTime.Now > raidEvent.Value.EndTime)
			{
				expiredEvents.Add(raidEvent.Value.EventId);
				continue;
			}

			DSTableDB.Event.rowsByID.TryGetValue(raidEvent.Value.EventId, out m_selectedevent);
		}
		
		foreach(int expiredEventId in expiredEvents)
		{
			DungeonManager.Instance.m_raideventmap.Remove(expiredEventId);
		}

		if(DungeonManager.Instance.m_raideventmap.Count == 0)
			m_selectedevent = null;

		// StageClear and RestoreSpotPopup reopen the popup for the spot held in
		// DungeonManager.m_spotdata, and StageClear also plays the new-stage effect. SpotClear and
		// every other state except NoUpdate clear the stored spot and rebuild the list. NoUpdate
		// leaves the page as it was.
		if (WorldmapUpdate.StageClear == m_update)
		{
			m_partypopup.gameObject.SetActive(false);

			OpenSpot();
			
			m_spotpopup.ShowNewStageFX();
		}
		else if (WorldmapUpdate.RestoreSpotPopup == m_update)
		{
			m_partypopup.gameObject.SetActive(false);

			OpenSpot();
		}
		else if (WorldmapUpdate.SpotClear == m_update)
		{
			m_partypopup.gameObject.SetActive(false);

			DungeonManager.Instance.m_spotdata.SetTableData(null);
			UpdateUI();
		}
		else if (WorldmapUpdate.NoUpdate != m_update)
		{
			m_partypopup.gameObject.SetActive(false);

			DungeonManager.Instance.m_spotdata.SetTableData(null);
			UpdateUI();
		}

		// The next enable therefore rebuilds the list, since Update falls in the last branch,
		// unless OnStartStage sets another state first.
		m_update = WorldmapUpdate.Update;
		UIDungeonGate.m_update = WorldmapUpdate.NoUpdate;
	}

	void Update()
	{
		// The back button closes the innermost open layer: the party popup first, then the spot
		// popup, then the page itself.
		if (GALRALIX.UI.CheckBackButton())
		{
			if (m_partypopup.gameObject.activeSelf)
			{
				ClosePartyPopup();
			}
			else if (m_spotpopup.gameObject.activeSelf)
			{
				OnSpotPopupClose();
			}
			else
			{
				OnClickReturn();
			}
		}
	}

	void UpdateUI()
	{
		m_spotlistroot.SetActive(true);
		m_spotpopup.gameObject.SetActive(false);
		m_spotcontainer.ClearItems();

		// With no selected event, the bar is hidden and the cleared container stays empty.
		m_eventbar.gameObject.SetActive(m_selectedevent != null);

		if (null == m_selectedevent)
		{
			return;
		}

		m_eventbar.SetEvent(m_selectedevent);

		foreach (string spotid in m_selectedevent.SPOT)
		{
			// Entries equal to "0", and ids without spot data, are skipped.
			if (spotid == "0")
				continue;

			Spot_Data spotdata = DungeonManager.Instance.GetSpotData(spotid);
			if (null == spotdata)
			{
				continue;
			}

			UIEventSpotBar spotbar = m_spotcontainer.AddItem().GetComponent<UIEventSpotBar>();
			spotbar.SetSpot(spotdata);
		}

		// Scroll and layout are reset only after all bars are added.
		m_spotlist.ResetPosition();
		m_spotcontainer.Reposition();
	}

	void OnClickSpot(GameObject gameobject)
	{
		if (m_openingspot)
		{
			return;
		}
		m_openingspot = true;

		// The spot is stored before OpenSpot because OpenSpot reads its ID from DungeonManager.
		DungeonManager.Instance.m_spotdata.SetTableData(gameobject.GetComponent<UIEventSpotBar>().m_spotdata);
		OpenSpot();
	}

	void OpenSpot()
	{
		StartCoroutine(OpenSpot(DungeonManager.Instance.m_spotdata.ID));
	}

	IEnumerator OpenSpot(int spotid)
	{
		DS_ServerClient.SpotInfo spotinfo = new DS_ServerClient.SpotInfo();
		yield return StartCoroutine(DungeonManager.Instance.GetSpotInfo(spotid, (x) => { spotinfo = x; } ));
		// A reply for a different spot abandons the open and re-enables clicks, with the list
		// still visible.
		if (spotinfo.SpotId != spotid)
		{
			m_openingspot = false;
			yield break;
		}

		DungeonManager.Instance.LastStage = null;
		m_spotlistroot.SetActive(false);
		m_spotpopup.gameObject.SetActive(true);

		m_spotpopup.DestroyStageClearPath ();
		m_spotpopup.SetSpotData(DungeonManager.Instance.m_spotdata.TableData,
								spotinfo);
		m_openingspot = false;
	}

	void OnSpotPopupClose()
	{
		UpdateUI();
	}

	public void OpenPartyPopup(Stage_Data stagedata)
	{
		// The spot popup hides while the party popup is up; ClosePartyPopup shows it again and
		// hides the system page's bottom buttons.
		m_spotpopup.gameObject.SetActive(false);
		
		m_partypopup.SetStage(stagedata);
		m_partypopup.gameObject.SetActive(true);
	}

	public void ClosePartyPopup()
	{
		m_spotpopup.gameObject.SetActive(true);
		UISystemPage.Instance.BotButtons.SetActive(false);
		m_partypopup.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Every exit clears UIDungeonGate.m_starting, which OnClickReturn checks to ignore a return
	/// while a start is underway.
	/// </summary>
	void OnStartStage()
	{
		//편성창 이동
		if (null == UIDungeonSpotPopup.m_currentStageData)
		{
			UIDungeonGate.m_starting = false;
			return;
		}
		
		// Too little stamina starts the recovery coroutine and stops here.
		if (UIDungeonSpotPopup.m_currentStageData.STAMINA_COST > PlayerData.Instance.m_Stamina)
		{
			StartCoroutine(PlayerData.RecoveryStamina());
			UIDungeonGate.m_starting = false;
			return;
		}

		// Set before the inventory checks, so if either check fails the next enable reopens the
		// spot popup. When both pass, this and the gate screens are switched to Update.
		m_update = WorldmapUpdate.RestoreSpotPopup;

		//인벤토리 확인
		if (!PlayerData.Instance.ItemInventoryExpansionCommon())
		{	
			UIDungeonGate.m_starting = false;
			return;
		}
		//의뢰소 확인
		if (!PlayerData.Instance.PetInventoryExpansionCommon())
		{
			UIDungeonGate.m_starting = false;
			return;
		}

		UIDungeonGate.m_update = WorldmapUpdate.Update;
		UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		m_update = WorldmapUpdate.Update;

		OpenPartyPopup(UIDungeonSpotPopup.m_currentStageData);
	
		UIDungeonGate.m_starting = false;
	}

	void OnClickReturn()
	{
		// Ignored while a stage start is flagged.
		if (UIDungeonGate.m_starting)
			return;

		DungeonManager.Instance.CheckExpiredRaidEvent();

		if(DungeonManager.IsRaidOpen)
		{
			GALRALIX.UI.ChangePage("Raid");
		}
		else
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
		}	
	}
}
