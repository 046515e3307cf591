/*
 * Runs the event dungeon page, which moves between three views: the list of running events, the
 * spot list of a selected event, and the popup for one spot, with a party popup shown over them
 * when a stage is started. Static fields carry state across pages. m_update, set here and by the
 * result page, decides in OnEnable which view to restore; m_selectedevent holds the chosen event;
 * m_dirty asks Update to rebuild the event list. Opening a spot first fetches spot info from the
 * server in a coroutine, and m_openingspot blocks repeat clicks until that coroutine ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using UnityEngine;

public class UIDungeonGateEvent : MonoBehaviour
{
    public UIScrollView m_eventlist;
    public UIContainer m_eventcontainer;
    public UIEventBar m_eventbar;
    public UIScrollView m_spotlist;
    public GameObject m_spotlistroot;
    public GameObject m_titleroot;
    public UIContainer m_spotcontainer;
    public UIDungeonSpotPopup m_spotpopup;
    public UIPartyPopup m_partypopup;

    /// <summary>
    /// Read in OnEnable, where NoUpdate leaves the page as it was and other values choose which
    /// view to rebuild. After each enable it becomes Update, so a later plain enable rebuilds the
    /// event list.
    /// </summary>
    public static WorldmapUpdate m_update = WorldmapUpdate.NoUpdate;

    public static Event_Data m_selectedevent = null;
    /// <summary>
    /// Set outside this class. Update rebuilds the event list only when this is set and the list is
    /// visible, so the request stays pending while a spot view is shown.
    /// </summary>
    public static bool m_dirty = false;


    static UIDungeonGateEvent instance;
    public static UIDungeonGateEvent Instance { get { return instance; } }



    void Awake()
    {
        instance = this;
        // When no party popup is assigned, one is created from the prefab, parented here, scaled
        // to one and placed at z -100. Either way it starts hidden.
        if (null == m_partypopup) // part2 파티 팝업 부분 추가
        {
            GameObject obj = Resources.Load("Dungeon/PartyPopup") as GameObject;
            if (null != obj)
            {
                m_partypopup = (((GameObject)Instantiate(obj))).GetComponent<UIPartyPopup>();
                m_partypopup.transform.parent = transform;
                m_partypopup.transform.localPosition = new Vector3(0, 0, -100);
                m_partypopup.transform.localScale = Vector3.one;
            }
        }
        m_partypopup.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_dirty && m_eventlist.gameObject.activeSelf)
        {
            UpdateUI();
            m_dirty = false;
        }
    }

    /// <summary>
    /// Blocks a second spot click while the server request in OpenSpot runs. It is cleared when
    /// that coroutine ends by either path, and on every enable.
    /// </summary>
    bool m_openingspot = false;

    void OnEnable()
    {
        UIDungeonGate.m_starting = false;
        DungeonManager.Instance.m_dungeontype = DungeonType.Normal;
        m_openingspot = false;
        UIPartyFriendBar.m_showadvpoint = true;

        // StageClear and RestoreSpotPopup reopen the popup of the spot kept in DungeonManager, and
        // StageClear also plays the new-stage effect. SpotClear returns to the selected event's
        // spot list. Any other update drops the selection and spot data and rebuilds the event
        // list.
        if (m_update == WorldmapUpdate.StageClear)
        {
            m_partypopup.gameObject.SetActive(false);
            OpenSpot();
            m_spotpopup.ShowNewStageFX();
        }
        else if (m_update == WorldmapUpdate.RestoreSpotPopup)
        {
            m_partypopup.gameObject.SetActive(false);
            OpenSpot();
        }
        else if (m_update == WorldmapUpdate.SpotClear)
        {
            m_partypopup.gameObject.SetActive(false);
            OpenEvent();
        }
        else if (m_update != WorldmapUpdate.NoUpdate) // update
        {
            m_partypopup.gameObject.SetActive(false);
            m_selectedevent = null;
            DungeonManager.Instance.m_spotdata.SetTableData(null);
            UpdateUI();
        }

        // Once the incoming update has been handled, the next enable defaults to a full rebuild of
        // the event list.
        m_update = WorldmapUpdate.Update;
        UIDungeonGate.m_update = WorldmapUpdate.NoUpdate;          // 스테이지가 끝나면 이벤트 업데이트가 필요하다.
    }

    void UpdateUI()
    {
        m_eventlist.gameObject.SetActive(true);
        m_spotlistroot.SetActive(false);
        m_titleroot.SetActive(true);
        m_spotpopup.gameObject.SetActive(false);

        m_eventcontainer.ClearItems();

        // Expired ids are collected and removed after the loop, because removing from the
        // dictionary while enumerating it would throw. Events with no table row are skipped but
        // stay in the map.
        List<int> removeids = new List<int>();

        // 이벤트 모아보기!
        foreach (KeyValuePair<int, EventDungeonData> map in DungeonManager.Instance.m_eventdungeonmap)
        {
            // Compares against local time, so an event is dropped from the map as soon as its
            // EndTime has passed.
            if (DateTime.Now > map.Value.EndTime)
            {
                removeids.Add(map.Value.EventId);
                continue;
            }

            Event_Data data = null;
            if (DSTableDB.Event.rowsByID.TryGetValue(map.Value.EventId, out data))
            {
                UIEventBar bar = m_eventcontainer.AddItem().GetComponent<UIEventBar>();
                bar.SetEvent(data);
            }
        }

        foreach (int id in removeids)
            DungeonManager.Instance.m_eventdungeonmap.Remove(id);

        m_eventlist.ResetPosition();
        m_eventcontainer.Reposition();
    }

    void OnClickEvent(GameObject gameobject) // 이벤트를 클릭하면 이벤트로 진입한다.
    {
        // The clicked bar's event data becomes the shared selection that OpenEvent and a later
        // SpotClear enable use.
        m_selectedevent = gameobject.GetComponent<UIEventBar>().m_eventdata;
        SoundMgr.Instance.PlaySound("Sound/UIEffect/SE05_Scroll");
        OpenEvent();
    }

    void OnClickSpot(GameObject gameobject) // 이벤트 스팟을 클릭하면 해당 스팟 데이터를 가지고 스팟으로 진입한다.
    {
        if (m_openingspot)
            return;
        m_openingspot = true;

        DungeonManager.Instance.m_spotdata.SetTableData(gameobject.GetComponent<UIEventSpotBar>().m_spotdata);
        OpenSpot();
    }


    void OpenEvent()
    {
        m_titleroot.SetActive(true);
        // When the event is not in the map or has ended, nothing changes and the event list stays
        // shown.
        if (DungeonManager.Instance.m_eventdungeonmap.ContainsKey((int)m_selectedevent.ID))
        {
            EventDungeonData ed = DungeonManager.Instance.m_eventdungeonmap[(int)m_selectedevent.ID];
            if (DateTime.Now > ed.EndTime) // 그러나 종료시간이 지났음.
                return;
        }
        else
            return;

        m_eventlist.gameObject.SetActive(false);
        m_spotlistroot.SetActive(true);

        m_eventbar.SetEvent(m_selectedevent);
        m_spotpopup.gameObject.SetActive(false);

        m_spotcontainer.ClearItems();

        // Entries equal to "0", ids with no spot data and spots the player has not opened get no
        // bar.
        foreach (string spotstr in m_selectedevent.SPOT)
        {
            if (spotstr == "0")
                continue;

            Spot_Data data = DungeonManager.Instance.GetSpotData(spotstr);

            if (data == null)
                continue;

            if (!PlayerData.Instance.IsOpenedSpot((int)data.ID))
                continue;

            UIEventSpotBar bar = m_spotcontainer.AddItem().GetComponent<UIEventSpotBar>();
            bar.SetSpot(data);
        }

        m_spotlist.ResetPosition();
        m_spotcontainer.Reposition();
    }

    void CloseEvent()
    {
        m_eventlist.gameObject.SetActive(true);
        m_spotlistroot.SetActive(false);
    }


    void OpenSpot()
    {
        // Uses the spot id already stored in DungeonManager, so the spot data must be set first,
        // as OnClickSpot and the restore paths in OnEnable rely on.
        StartCoroutine(OpenSpot(DungeonManager.Instance.m_spotdata.ID));
    }

    IEnumerator OpenSpot(int spotid)
    {
        // 서버에 스팟 정보 요청!
        SpotInfo spotinfo = new SpotInfo();
        // Waits for the server answer. The lambda replaces spotinfo with the value received.
        yield return StartCoroutine(DungeonManager.Instance.GetSpotInfo(spotid, (x) => { spotinfo = x; }));

        // 다시 지역 선택을 요청함.
        if (spotinfo.SpotId != spotid)
        {
            m_openingspot = false;
            yield break;
        }

        DungeonManager.Instance.LastStage = null;

        m_titleroot.SetActive(false);
        m_eventlist.gameObject.SetActive(false);
        m_spotlistroot.SetActive(false);
        m_spotpopup.gameObject.SetActive(true);
        m_spotpopup.DestroyStageClearPath();
        m_spotpopup.SetSpotData(DungeonManager.Instance.m_spotdata, spotinfo);

        // The tutorial check runs only when the tutorial is in its Stop state.
        if (UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
            PlayerData.Instance.CheckAllTutorial();

        m_openingspot = false;

    }

    void OnSpotPopupClose()
    {
        m_titleroot.SetActive(true);
        m_spotlistroot.SetActive(true);
        m_spotpopup.gameObject.SetActive(false);
    }

    void OnClose()
    {
        // Closing is ignored while a stage start is in progress.
        if (UIDungeonGate.m_starting)
            return;

        GALRALIX.UI.PopPage();
    }

    void OnStartStage()
    {
        // Every exit path clears UIDungeonGate.m_starting, so the page can be closed or a stage
        // started again.
        if (UIDungeonSpotPopup.m_currentStageData == null)
        {
            UIDungeonGate.m_starting = false;
            return;
        }

        // Example: a cost of 10 with 8 stamina starts stamina recovery instead of opening the
        // party popup.
        if (UIDungeonSpotPopup.m_currentStageData.STAMINA_COST > PlayerData.Instance.m_Stamina)
        {
            StartCoroutine(PlayerData.RecoveryStamina());
            UIDungeonGate.m_starting = false;
            return;
        }

        // All three pages are set to RestoreSpotPopup while the inventory checks run. If either
        // check fails the flags stay that way, and the spot popup reopens on the next enable. Once
        // both checks pass, the flags go back to Update.
        UIDungeonGate.m_update = WorldmapUpdate.RestoreSpotPopup;
        m_update = WorldmapUpdate.RestoreSpotPopup;
        UIRaidSpotList.m_update = WorldmapUpdate.RestoreSpotPopup;

        if (!PlayerData.Instance.ItemInventoryExpansionCommon())
        {
            UIDungeonGate.m_starting = false;
            return;
        }
        if (!PlayerData.Instance.PetInventoryExpansionCommon())
        {
            UIDungeonGate.m_starting = false;
            return;
        }

        UIDungeonGate.m_update = WorldmapUpdate.Update;
        m_update = WorldmapUpdate.Update;
        UIRaidSpotList.m_update = WorldmapUpdate.Update;
        OpenPartyPopup(UIDungeonSpotPopup.m_currentStageData);
        UIDungeonGate.m_starting = false;
    }


    /// <summary>
    /// Hides the spot popup while the party popup shows the given stage. ClosePartyPopup reverses
    /// this and also hides the system page's bottom buttons.
    /// </summary>
    public void OpenPartyPopup(Stage_Data stagedata) // part2 파티 팝업 부분 추가
    {
        m_spotpopup.gameObject.SetActive(false);
        m_partypopup.SetStage(stagedata);
        m_partypopup.gameObject.SetActive(true);
    }


    public void ClosePartyPopup() // part2 파티 팝업 부분 추가
    {
        m_spotpopup.gameObject.SetActive(true);
        UISystemPage.Instance.BotButtons.SetActive(false);
        m_partypopup.gameObject.SetActive(false);
    }


}
