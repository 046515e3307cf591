/*
 * Shows a raid boss's battle log as one of three tabs: a time-ordered list of attacks, a
 * per-player damage ranking built from those attacks, and a reward list. Init stores the boss
 * context in static fields before the page opens. OnEnable then either reuses a saved timeline
 * packet or sends a server request. Once m_dirty is set, Update rebuilds the ranking and redraws
 * the grid. The tab handlers only switch m_mode and redraw from the lists already held.
 */
using UnityEngine;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.SCPacket;
using DS_ServerClient.CSPacket;

public class UIRaidLog : MonoBehaviour {

	public UIGridEx m_grid;
	public UIScrollView m_scrollview;

    public UILabel m_title;
	
	public UIButton m_rankingbutton;
	public UIButton m_timelinebutton;
	public UIButton m_rewardbutton;

	/// <summary>
	/// Static so the data outlives this component: m_timelinelist holds the raw attack entries,
	/// m_rankinglist is always rebuilt from it by UpdateRankingData, and m_rewardlist feeds the
	/// Reward tab.
	/// </summary>
	public static List<RaidTimeLineData> m_timelinelist = new List<RaidTimeLineData>();
	public static List<RaidTimeLineData> m_rankinglist = new List<RaidTimeLineData>();
	public static List<RaidRewardInfoData> m_rewardlist = new List<RaidRewardInfoData>();
	
    public static string m_returnpage;

    private static Mode m_mode;
    public enum Mode
    {
        Ranking,
        TimeLine,
        Reward
    }

	/// <summary>
	/// Set only by Init and cleared at the end of OnEnable, so reopening the page without a new
	/// Init keeps the current lists and tab instead of refetching.
	/// </summary>
	private static bool m_update = false;
	public static bool m_dirty = false;
	
	public static bool m_showreward = false;
	public static bool m_updatefriendbar = false;
	public static bool m_past = false;
    public static void Init(string returnpage, RaidBossData bossdata, bool past)
    {
		m_past = past;
		// Rewards are offered only for a past boss whose result is SUPPRESSION or REPULSE; for
		// example, past=true with ESCAPE gives false, so the page opens on TimeLine.
		m_showreward = (past && (bossdata.Result == RaidBossResult.SUPPRESSION || bossdata.Result == RaidBossResult.REPULSE));
        m_returnpage = returnpage;
		m_mode = m_showreward ? Mode.Reward : Mode.TimeLine;
		m_update = true;
    }

    void OnEnable()
    {
		m_updatefriendbar = false;
		
		DungeonManager.Instance.CheckExpiredRaidEvent();
		if (!DungeonManager.IsRaidOpen)
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
			return;
		}

		UILabelFormat.Format(m_title, DungeonManager.m_raidinfo.m_curbossdata.BossLevel, DungeonManager.m_raidinfo.m_bossname);
		
		if (m_update)
		{
			UpdateButtons();
			
			m_timelinelist = new List<RaidTimeLineData>();
			m_grid.ClearItemsImmediate();
			
			RaidBossTimeLineListAnsPacket packet = new RaidBossTimeLineListAnsPacket();
			
			// For a reward-eligible boss whose timeline was already saved under its UniqueString,
			// the stored packet supplies both lists and m_dirty triggers the redraw with no server
			// round trip.
			if (m_showreward &&
				DungeonManager.m_raidinfo.m_savedata.m_pasttimeline.TryGetValue(DungeonManager.m_raidinfo.m_curbossdata.UniqueString, out packet))
			{
				// もうらったよー
				m_timelinelist = packet.RaidTimeLineDataList;
				m_rewardlist = packet.RaidRewardInfoDataList;
				m_dirty = true;
			}
			else
			{
				// On this path m_timelinelist stays empty and m_dirty is not set here, so the grid
				// stays blank until something outside this class fills the lists and sets m_dirty.
				GALRALIX.UI.ShowConnecting();
				
				RaidBossTimeLineListReqPacket p = new RaidBossTimeLineListReqPacket();
				p.RaidBossUId = DungeonManager.m_raidinfo.m_curbossdata.UniqueString;
				GALRALIX.Server.Send((RaidPacketBase)p);
			}
		}

		m_update = false;
	}

    void Update()
    {
		if (!DungeonManager.IsRaidOpen)
		{
			return;
		}

		// Ranking must be rebuilt before UpdateUI, because the Ranking tab reads only
		// m_rankinglist.
		if (m_dirty)
        {
            UpdateRankingData();
			
            UpdateUI();

            m_dirty = false;

        }

		// Set from outside this class; every friend bar in the grid refreshes its present point
		// once, and the flag is cleared first.
		if (m_updatefriendbar) {
			m_updatefriendbar = false;
			UIFriendBar[] fps = m_grid.GetComponentsInChildren<UIFriendBar>();
			foreach (UIFriendBar fp in fps) {
				fp.UpdatePresentPoint();
			}
		}
    }
	
	/// <summary>
	/// The button for the current tab is disabled so it reads as selected. The reward button swaps
	/// its disabled sprite depending on whether the reward tab is the current tab or is unavailable
	/// for this boss.
	/// </summary>
	void UpdateButtons()
	{
        m_rankingbutton.isEnabled = m_mode != Mode.Ranking;
        m_timelinebutton.isEnabled = m_mode != Mode.TimeLine;
		if (m_showreward)
		{
			m_rewardbutton.disabledSprite = "button_menu_yellow_n_001";
			m_rewardbutton.isEnabled = m_mode != Mode.Reward;
			m_rewardbutton.SetState(m_mode != Mode.Reward? UIButtonColor.State.Normal : UIButtonColor.State.Pressed, true);
		}
		else
		{
			m_rewardbutton.disabledSprite = "button_menu_disable_001";
			m_rewardbutton.isEnabled = false;
			m_rewardbutton.SetState(UIButtonColor.State.Disabled, true);
		}
	}

    void UpdateUI()
    {
		UpdateButtons();
		
		m_grid.ClearItemsImmediate();

        if (m_mode == Mode.Ranking)
        {
            // Ranks are numbered from 1 in list order, which CompareRankingData has already fixed.
            int rank = 1;
            m_grid.itemPrefab = Resources.Load("UI/Prefab/FriendBar") as GameObject;
            foreach (RaidTimeLineData data in m_rankinglist)
            {
                UIFriendBar item = m_grid.AddItem().GetComponent<UIFriendBar>();
                item.SetMode(UIFriendBar.Mode.RAIDLOG);
                item.SetRaidLogData(data, rank++);
            }
        }
        else if (m_mode == Mode.TimeLine)
        {
            m_grid.itemPrefab = Resources.Load("UI/Prefab/FriendBar") as GameObject;
			// The timeline is drawn newest first; its entries pass rank 0, since they carry no
			// rank.
			m_timelinelist.Sort(CompareTimelineData);
            foreach (RaidTimeLineData data in m_timelinelist)
            {
                UIFriendBar item = m_grid.AddItem().GetComponent<UIFriendBar>();
                item.SetMode(UIFriendBar.Mode.RAIDLOG);
                item.SetRaidLogData(data, 0);
            }
        }
		else if (m_mode == Mode.Reward)
		{
            m_grid.itemPrefab = Resources.Load("UI/Prefab/RaidRewardBar") as GameObject;
            foreach (RaidRewardInfoData data in m_rewardlist)
			{
				UIRaidRewardBar item = m_grid.AddItem().GetComponent<UIRaidRewardBar>();
				item.SetData(data);
			}
		}

		m_grid.dirty = true;
		m_scrollview.ResetPosition();
    }

	private int CompareTimelineData(RaidTimeLineData x, RaidTimeLineData y)
	{
		if (x.Time > y.Time)
		{
			return -1;
		}
		else if (x.Time < y.Time)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

    /// <summary>
    /// Merges the timeline into one entry per UserId, skipping UserId 0: damage is summed and the
    /// latest Time is kept. For example, A with 100 at time 5 and 50 at time 9 gives 150 at time 9.
    /// B with 150 at time 7 then ranks above A, because the tie on damage goes to the earlier time.
    /// </summary>
    void UpdateRankingData()
    {
        m_rankinglist = new List<RaidTimeLineData>();

        foreach (RaidTimeLineData rdata in m_timelinelist)
        {
            RaidTimeLineData data = rdata;
            if (data.UserId == 0)
            {
                continue;
            }

            RaidTimeLineData item = m_rankinglist.Find((RaidTimeLineData x) => { return x.UserId == data.UserId; });
            if (item == null)
            {
                // A fresh copy is added so the later damage summing and time updates never change
                // the timeline entries themselves.
                DS_ServerClient.RaidTimeLineData newitem = new DS_ServerClient.RaidTimeLineData();
                newitem.UserId = data.UserId;
                newitem.UserLv = data.UserLv;
                newitem.UserName = data.UserName;
                newitem.CharId = data.CharId;
                newitem.PrimaryItemId = data.PrimaryItemId;
                newitem.PowerRank = data.PowerRank;
                newitem.Damage = data.Damage;
                newitem.Time = data.Time;
                m_rankinglist.Add(newitem);
            }
            else
            {
                item.Damage += data.Damage;
                if (item.Time < data.Time)
                {
                    item.Time = data.Time;
                }
            }
        }
		
        m_rankinglist.Sort(CompareRankingData);
    }

	/// <summary>
	/// Sorts by damage, highest first, and breaks ties by earlier Time.
	/// </summary>
	private int CompareRankingData(RaidTimeLineData x, RaidTimeLineData y)
	{
		if (x.Damage > y.Damage)
		{
			return -1;
		}
		else if (x.Damage < y.Damage)
		{
			return 1;
		}

		if (x.Time < y.Time)
		{
			return -1;
		}
		else if (x.Time > y.Time)
		{
			return 1;
		}

		return 0;
	}
	
    void OnClickRanking()
    {
        m_mode = Mode.Ranking;
        UpdateUI();
    }

    void OnClickTimeLine()
    {
        m_mode = Mode.TimeLine;
        UpdateUI();
    }

    void OnClickReward()
    {
        m_mode = Mode.Reward;
        UpdateUI();
    }

    void OnClickReturn()
    {
		DungeonManager.Instance.CheckExpiredRaidEvent();
		if (DungeonManager.IsRaidOpen)
		{
	        GALRALIX.UI.ChangePage(m_returnpage);
		}
		else
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
		}
    }
}
