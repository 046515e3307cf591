/*
 * Shows the raid support member list, but only while a raid is open. Otherwise it sends the player
 * back to the dungeon gate. When the static m_update flag is set, enabling the page clears the
 * shared list and sends a request to the server. Update redraws the recycled list once whenever
 * m_dirty is set, then clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using DS_ServerClient;

public class UIRaidSupport : MonoBehaviour
{
    public UIScrollView m_scrollview;
    public UIRecyclingContent m_recyclinglist;

    /// <summary>
    /// Static, so it outlives this page; OnEnable only replaces it when m_update is set.
    /// </summary>
    public static List<RaidSupportMemberData> m_supportlist = new List<RaidSupportMemberData>();

    public static bool m_update = false;
    public static bool m_dirty = false;

    void OnEnable()
    {
        DungeonManager.Instance.CheckExpiredRaidEvent();
        if (!DungeonManager.IsRaidOpen)
        {
            StartCoroutine(UIRaid.ReturnToDungeonGate());
            return;
        }

        // The list is rebuilt only on request. Otherwise the page reopens with the previous list.
        if (m_update)
        {
            m_supportlist = new List<RaidSupportMemberData>();

            GALRALIX.UI.ShowConnecting(true);
            DS_ServerClient.CSPacket.RaidSupportListReqPacket testPacket = new DS_ServerClient.CSPacket.RaidSupportListReqPacket();
            GALRALIX.Server.Send(testPacket);
        }
        // Skipped when the raid is closed, so a pending refresh waits for the next enable while
        // the raid is open.
        m_update = false;
    }

    void Update()
    {
        if (DungeonManager.IsRaidOpen == false)
        {
            return;
        }

        if (GALRALIX.UI.CheckBackButton())
        {
            OnClickReturn();
        }
        if (m_dirty)
        {
            // Rebinds the existing rows to the data and scrolls back to the top, without creating
            // new rows.
            UpdateUI();
            m_dirty = false;
        }
    }

    void UpdateUI()
    {
        m_recyclinglist.ResetChild();
        m_scrollview.ResetPosition();
    }

    void OnClickReturn()
    {
        // The raid is checked again here because it may have expired while the page was open.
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
