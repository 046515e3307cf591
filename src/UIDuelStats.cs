/*
 * Duel history list that asks the server for duel PvP history each time it is enabled and adds the
 * answer to the inherited grid. Awake stores the latest instance in a static field;
 * OnPvpHistoryPacket reverses the opponent list in place before AddResult, then repositions the
 * grid.
 */
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using UnityEngine;
using System;

public class UIDuelStats : UIArenaStats
{
    public UIDuelStats() { }

    static UIDuelStats m_Instance;
    public static UIDuelStats Instance
    {
        get {
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

    void OnEnable()
    {
        if (PlayerData.Instance == null)
        {
            return;
        }

        RequestPvpHistoryPacket packet = new RequestPvpHistoryPacket();
        packet.PvpType = PvpType.DUEL;
        GALRALIX.Server.Send(packet);

        m_grid.Reposition();
    }

    public void OnPvpHistoryPacket(PvpHistoryPacket ans)
    {
        if (ans.OpponentList != null)
        {
            ans.OpponentList.Reverse();
            this.AddResult(ref ans.OpponentList);
        }

        m_grid.Reposition();
    }
}
