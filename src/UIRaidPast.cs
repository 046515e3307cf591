/*
 * Shows a list of finished raid bosses and a list of support members, each on its own tab. On the
 * first enable after m_update is set, the Past tab is chosen and its list is hidden. Two server
 * requests then go out together, with m_pastok and m_supportok tracking their answers. The data
 * arrives in static lists, and m_dirty makes Update redraw the current tab. The Past list is
 * sorted in place before the recycling grid rewraps it.
 */
using UnityEngine;
using System.Collections.Generic;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class UIRaidPast : MonoBehaviour {

    public UIButton m_pastbutton;
	public UIButton m_supportbutton;

	public GameObject m_pastroot;
	public UIRecyclingContent m_pastrecycleroot;
    public UIScrollView m_pastscrolllist;
	public GameObject m_empty;

	public GameObject m_supportroot;
	public UIScrollView m_supportscrolllist;
	public UIRecyclingContent m_supportrecyclinglist;
	
	private static Mode m_mode;
    public enum Mode
    {
        Past,
		Support
    }
	
	/// <summary>
	/// Read only when the Support tab is drawn; nothing in this class fills it.
	/// </summary>
	public static List<RaidSupportMemberData> m_supportlist = new List<RaidSupportMemberData>();

	public static bool m_update = false;
	public static bool m_dirty = false;
	
	public static bool m_pastok = false;
	public static bool m_supportok = false;

	/// <summary>
	/// Both ok flags are cleared before the two requests are sent. ReceivedCount tells the server
	/// how many past bosses are already stored locally.
	/// </summary>
	public static void SendEndRaidBossListReq()
	{
		m_pastok = false;
		m_supportok = false;
		GALRALIX.UI.ShowConnecting();
		
        EndRaidBossListReqPacket packet = new EndRaidBossListReqPacket();
		packet.ReceivedCount = DungeonManager.m_raidinfo.m_savedata.m_pastlist.Count;
        GALRALIX.Server.Send((RaidPacketBase)packet);

		RaidSupportListReqPacket p = new RaidSupportListReqPacket();
		GALRALIX.Server.Send((RaidPacketBase)p);
	}

	public static void UpdateConnecting()
	{
		// Passes true only while neither answer has arrived; once either flag is set, the
		// connecting indicator is turned off.
		GALRALIX.UI.ShowConnecting(!m_pastok && !m_supportok);
	}

    void OnEnable()
    {
		DungeonManager.Instance.CheckExpiredRaidEvent();
		m_empty.SetActive(false);
		if (!DungeonManager.IsRaidOpen)
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
			return;
		}
		
		// Switches the shared boss-bar mode, so the rows in this list draw themselves as past
		// bosses.
		UIRaidBossBar.m_mode = UIRaidBossBar.Mode.Past;
		
        if (m_update)
        {
            m_mode = Mode.Past;
            UpdateModeUI();
            m_pastscrolllist.ResetPosition();
			m_pastrecycleroot.SortAlphabetically();
			// The list stays hidden until UpdateUI runs with data, so old rows are not shown while
			// the request is pending.
			m_pastrecycleroot.gameObject.SetActive(false);
			
			SendEndRaidBossListReq();
        }
		
		m_update = false;
    }

    void UpdateModeUI()
    {
        m_pastroot.SetActive(m_mode == Mode.Past);
        m_supportroot.SetActive(m_mode == Mode.Support);
		
        m_pastbutton.isEnabled = (m_mode != Mode.Past);
        m_supportbutton.isEnabled = (m_mode != Mode.Support);
    }

    void Update()
    {
		if (!DungeonManager.IsRaidOpen)
		{
			return;
		}

        if (GALRALIX.UI.CheckBackButton())
            this.OnClickReturn();

        if (m_dirty)
        {
            m_dirty = false;
            UpdateUI();
        }
    }

    void UpdateUI()
    {
        UpdateModeUI();

        if (m_mode == Mode.Past)
        {
            // If the past list is null, the recycle root stays hidden and the empty marker keeps
            // its current state.
            if (DungeonManager.m_raidinfo.m_savedata.m_pastlist == null)
            {
                return;
            }
			// Sorted in place because the recycling rows read this same list by index: newest
			// EndTime first, then newest FindTime.
			DungeonManager.m_raidinfo.m_savedata.m_pastlist.Sort(CompareRaidBossData);
			m_pastrecycleroot.gameObject.SetActive(true);
			m_pastscrolllist.ResetPosition();
			m_pastrecycleroot.SortAlphabetically();
			m_pastrecycleroot.WrapContent();
			m_empty.SetActive(DungeonManager.m_raidinfo.m_savedata.m_pastlist.Count == 0);
        }
        else if (m_mode == Mode.Support)
        {
			// Rebuilds the support rows from m_supportlist.
			m_supportrecyclinglist.ResetChild();
			m_supportscrolllist.ResetPosition();
			m_empty.SetActive(m_supportlist.Count == 0);
        }
    }

	/// <summary>
	/// Descending on EndTime, with FindTime as the tie-break; two bosses equal on both times keep
	/// no fixed order.
	/// </summary>
	int CompareRaidBossData(RaidBossData x, RaidBossData y)
	{
		if (x.EndTime > y.EndTime)
		{
			return -1;
		}
		else if (x.EndTime < y.EndTime)
		{
			return 1;
		}
		else if (x.FindTime > y.FindTime)
		{
			return -1;
		}
		else if (x.FindTime < y.FindTime)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
    void OnClickPast()
    {
        m_mode = Mode.Past;
        UpdateUI();
    }

    void OnClickSupport()
    {
        m_mode = Mode.Support;
        UpdateUI();
    }

    void OnClickReturn()
    {
		DungeonManager.Instance.CheckExpiredRaidEvent();
		if (DungeonManager.IsRaidOpen)
		{
	        GALRALIX.UI.ChangePage("Raid");
		}
		else
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
		}
    }
}
