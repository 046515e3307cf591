/*
 * Client side of the raid server connection: owns the Session_Raid and turns each server answer,
 * given as a JObject, into a typed packet that updates shared raid state in DungeonManager and
 * flags UI pages to redraw. Handlers are not called by name; InitPacketHandler binds the public
 * methods into PacketHandlerTable by packet id. SuccessInitConnected_Callback_Raid sends the login
 * request, and LoginHandler flushes reserved packets through ServerMgr_Raid on success. Many
 * handlers hide the connecting indicator, show any error code and set a static dirty flag that the
 * page checks.
 */
using System.Net;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Collections.Generic;
using System;
using DS_ServerClient;

namespace DS_Client_Network
{
  internal class User_Raid
  {
    /// <summary>
    /// Indexed by the int value of a RaidPacketIdEnum member; slots with no matching Handler method
    /// stay null.
    /// </summary>
    public Action<JObject>[] PacketHandlerTable;
    public List<Action<JObject>> PacketHandlerList = new List<Action<JObject>>();
    private IPEndPoint ConnectServerIP;
    private string hostAdress = string.Empty;
    private int hostPost;

    public Network_Raid.Session_Raid MySession;

    public User_Raid ()
    {
      //기본 핸들러 추가 시작.
      InitPacketHandler ();
    }

    #region################################ 패킷 송신 콜백  ###############################

    public static void SuccessSend_Callback_Raid (RaidPacketIdEnum p_SuccessPacketId)
    {
      // Removes the packet with this id from ServerMgr_Raid once its send has succeeded.
      ServerMgr_Raid.Instance.RemovePacket (p_SuccessPacketId);
    }
    #endregion
    #region################################ 접속 성공 콜백  ###############################
    public static void SuccessInitConnected_Callback_Raid ()
    {
      // The login id entry is removed before the login request is built; that request goes out
      // through GALRALIX.Server, not MySession.
      ServerMgr_Raid.Instance.RemovePacket (RaidPacketIdEnum.CS_LoginId);
      GALRALIX.Server.Send (new CSPacket.RaidLoginReqPacket () { UserId = ServerMgr.Instance.UserUniqueId, Name = PlayerData.Instance.m_name, MachineId = ServerMgr.Instance.MachineId });

    }
    #endregion

    #region################################ 접속 실패 콜백 ############################
    public static void FailInitConnected_Callback_Raid ()
    {

    }
    #endregion


    // 접속시도
    public void LoginHandler (JObject p_JObject)
    {
      var packet = p_JObject.ToObject<SCPacket.RaidLoginAnsPacket>();

      // Reserved packets are sent only after a successful login; for any other error code nothing
      // is sent.
      if (packet.ErrorCode == ContentsErrorCode.SUCCESS)
      {
        DungeonManager.m_raidinfo.m_point = packet.RaidPoint;
        ServerMgr_Raid.Instance.SendAllReservedPacket ();
      }

    }
    public void RaidStageFinishAnsHandler (JObject jobj)
    {
      // The pending finish packet is cleared and the indicator is hidden before the page check, so
      // an answer that arrives outside the Dungeon page is still consumed.
      Dungeon.m_stagefinishpacket = null;

      GALRALIX.UI.ShowConnecting (false);

      if (GALRALIX.UI.GetCurrentPage () != "Dungeon")
        return;

      var packet = jobj.ToObject<SCPacket.RaidStageFinishAnsPacket>();
      // A fresh RaidBossData holding only the unique string replaces the current boss, even when
      // IsRaid is false.
      DungeonManager.m_raidinfo.m_curbossdata = new RaidBossData ();
      DungeonManager.m_raidinfo.m_curbossdata.UniqueString = packet.RaidUniqueString;
      if (DungeonManager.Instance.IsRaid)
      {
        DungeonManager.Instance.RaidStageFinishResult = packet;
        Dungeon.Instance.ChangeState(DungeonState.End);
        UISystemPage.Instance.m_uiChat.Close();
      }
    }

    public void RaidBossListAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);

      var packet = jobj.ToObject<SCPacket.RaidBossListAnsPacket>();
      // An error is shown, but the packet's list is still installed and sorted.
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }

      UIRaidBossList.m_bosslist = packet.RaidBossDataList;
      UIRaidBossList.m_bosslist.Sort (CompareRaidBossData);
      UIRaidBossList.m_dirty = true;
    }

    private int CompareRaidBossData (RaidBossData x, RaidBossData y)
    {
      // Puts bosses found by the local user first, then later EndTime first. Example: for two
      // bosses found by others ending at 10:00 and 09:00, the 10:00 one returns -1 and sorts
      // ahead.
      if (x.FindUserId == ServerMgr.Instance.UserUniqueId && y.FindUserId != ServerMgr.Instance.UserUniqueId)
        return -1;
      if (y.FindUserId == ServerMgr.Instance.UserUniqueId && x.FindUserId != ServerMgr.Instance.UserUniqueId)
        return 1;
      if (x.EndTime > y.EndTime)
        return -1;
      if (x.EndTime < y.EndTime)
        return 1;
      return 0;
    }

    public void EndRaidBossListAnsHandler (JObject jobj)
    {
      // Marks the past-boss half of the past page as answered before parsing, so UpdateConnecting
      // runs even on an error answer; RaidSupportListAnsHandler sets the support half.
      UIRaidPast.m_pastok = true;
      UIRaidPast.UpdateConnecting ();

      var packet = jobj.ToObject<SCPacket.EndRaidBossListAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }
      else
      {
        foreach (var data in packet.RaidBossDataList)
        {
          var cur = data;
          // Bosses already saved under the same UniqueString are skipped, so a repeated answer
          // adds no duplicates; m_lastupdate keeps the largest EndTime among the ones added.
          if (DungeonManager.m_raidinfo.m_savedata.m_pastlist.Exists(x => x.UniqueString == cur.UniqueString))
            continue;
          if (cur.EndTime > DungeonManager.m_raidinfo.m_savedata.m_lastupdate)
            DungeonManager.m_raidinfo.m_savedata.m_lastupdate = cur.EndTime;
          DungeonManager.m_raidinfo.m_savedata.m_pastlist.Add (cur);
        }
        // Saved once after the whole merge rather than per entry.
        DungeonManager.m_raidinfo.Save ();

        UIRaidPast.m_dirty = true;
      }
    }

    public void EnterWorldMapAnsHandler (JObject jobj)
    {
      var packet = jobj.ToObject<SCPacket.EnterWorldMapAnsPacket>();
      // Only the DungeonGate and Inn pages use the count: the gate updates at once, Inn stores it
      // for its page to read, and any other page drops it.
      if (UIDungeonGate.Instance != null && GALRALIX.UI.GetCurrentPage () == "DungeonGate")
      {
        UIDungeonGate.Instance.UpdateRaidCount (packet.AvailableRaidBossCount);
      }
      else if (GALRALIX.UI.GetCurrentPage () == "Inn")
      {
        UIInn.m_raidcountupdate = packet.AvailableRaidBossCount;
      }
    }

    public void RaidMenuAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);
      var packet = jobj.ToObject<SCPacket.RaidMenuAnsPacket>();
      DungeonManager.m_raidinfo.m_ranking = packet.Rank;
      DungeonManager.m_raidinfo.m_killcount = packet.EncounterCount;
      DungeonManager.m_raidinfo.m_supportcount = packet.SupportCount;
      DungeonManager.m_raidinfo.m_bosscount = packet.AvailableRaidBossCount;
      // The past count is zeroed on every menu answer.
      DungeonManager.m_raidinfo.m_pastcount = 0;
      UIRaid.m_dirty = true;
    }

    public void RaidBossInfoAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);
      var packet = jobj.ToObject<SCPacket.RaidBossInfoAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);

        // On the Raid_Boss page a boss that is already gone sends the user back to Raid, and
        // INVALID_VALUE resets raid info and leaves the page. Any other error, or these errors on
        // another page, falls through and still copies the packet's fields.
        if (GALRALIX.UI.GetCurrentPage () == "Raid_Boss")
        {
          if (packet.ErrorCode == ContentsErrorCode.ALREADY_RAID_BOSS_ESCAPE || packet.ErrorCode == ContentsErrorCode.ALREADY_RAID_BOSS_REPULSE || packet.ErrorCode == ContentsErrorCode.ALREADY_RAID_BOSS_SUPPRESSION)
          {
            GALRALIX.UI.ChangePage ("Raid");
            return;
          }
          else if (packet.ErrorCode == ContentsErrorCode.INVALID_VALUE)
          {
            DungeonManager.m_raidinfo.Init ();
            GALRALIX.UI.PopPage ();
            return;
          }
        }
      }
      DungeonManager.m_raidinfo.m_curbossdata.BossLevel = packet.BossLevel;
      DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp = packet.BossMaxHp;
      DungeonManager.m_raidinfo.m_curbossdata.BossHp = packet.BossHp;
      DungeonManager.m_raidinfo.m_curbossdata.EndTime = packet.EndTime;
      DungeonManager.m_raidinfo.m_curbossdata.UserName = packet.FindUserName;
      UIRaidBoss.m_dirty = true;
    }

    public void RaidBossEnterAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);
      var packet = jobj.ToObject<SCPacket.RaidBossEnterAnsPacket>();
      // Ignored unless the dungeon is in raid boss mode; on failure the party popup's starting
      // flag is cleared and a coroutine returns to the menu.
      if (DungeonManager.Instance.IsRaidBoss)
      {
        if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
        {
          DSUtil.ShowShareErrorMessage (packet.ErrorCode);
          UIPartyPopup.m_starting = false;
          DungeonManager.Instance.StartCoroutine (UIRaid.WaitDialogReturnToMenu ());
        }
        else
        {
          DungeonManager.m_raidinfo.m_curbossdata.BossHp = packet.RemainBossHp;
          // A raid boss run is one encounter: a single EncounterMonster event at tick 3, with the
          // run's maximum tick set to 4.
          var ticklist = new List<StageTickEvent> ();
          var ebentdata = new StageTickEvent ();
          ebentdata.Tick = 3;
          ebentdata.EventType = DungeonEventType.EncounterMonster;
          ticklist.Add (ebentdata);
          DungeonManager.Instance.TickEventList = ticklist;
          DungeonManager.Instance.m_maxtick = 4;
          DungeonManager.Instance.SetPartyMember (packet.FollowerList);
          DungeonManager.Instance.UpdatePlayerLeaderSkill ();
          DungeonManager.Instance.m_totalkickcount = 1;
          Dungeon.m_reset = true;
          GALRALIX.UI.ChangePage ("Dungeon");
        }
      }
    }

    public void RaidBossFinishAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);
      Dungeon.m_bossfinishpacket = null;

      var packet = jobj.ToObject<SCPacket.RaidBossFinishAnsPacket>();
      GALRALIX.UI.HideAllDialog ();
      if (DungeonManager.Instance.IsRaidBoss)
      {
        UIRaidResult.m_resultpacket = packet;
        // An escape, no result or a forced quit only re-verifies item data; any other result
        // reports the stamina and items used to the server.
        if (packet.Result == RaidBossResult.ESCAPE || packet.Result == RaidBossResult.NONE || Dungeon.m_forcequit)
        {
          PlayerData.Instance.CheckVerifyData (VerifyDataErrorType.ITEM);
        }
        else
        {
          GALRALIX.Server.Send (new CSPacket.RaidConsumeStaminaAndItemReqPacket () { ConsumeItemList = PlayerData.Instance.GetConsumeItemVerifyData (), VerifyData = PlayerData.Instance.GetVerifyData (), RaidId = DungeonManager.m_raidinfo.m_id });
        }
        DungeonManager.m_raidinfo.m_curbossdata.BossHp = packet.RemainBossHp;
        Dungeon.Instance.ChangeState (DungeonState.End);
        UISystemPage.Instance.m_uiChat.Close();

      }
      // Cleared on every answer, in any mode, so the next fight starts without a forced quit.
      Dungeon.m_forcequit = false;
    }

    public void RaidBossTimeLineListAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);

      var packet = jobj.ToObject<SCPacket.RaidBossTimeLineListAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }
      // Reversed in place, and this reversed order is also what AddTimeLine caches when a past
      // boss is being viewed.
      packet.RaidTimeLineDataList.Reverse ();
      UIRaidLog.m_timelinelist = packet.RaidTimeLineDataList;
      UIRaidLog.m_rewardlist = packet.RaidRewardInfoDataList;
      UIRaidLog.m_dirty = true;
      if (UIRaidLog.m_past)
      {
        DungeonManager.m_raidinfo.m_savedata.AddTimeLine (DungeonManager.m_raidinfo.m_curbossdata.UniqueString, packet);
        DungeonManager.m_raidinfo.Save ();
      }
    }

    public void UpdateRaidPointAnsHandler (JObject jobj)
    {
      var packet = jobj.ToObject<SCPacket.UpdateRaidPointAnsPacket>();
      DungeonManager.m_raidinfo.m_point = packet.RaidPoint;
    }

    public void RaidSupportListAnsHandler (JObject jobj)
    {
      var packet = jobj.ToObject<SCPacket.RaidSupportListAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }

      UIRaidPast.m_dirty = true;
      UIRaidPast.m_supportok = true;
      UIRaidPast.UpdateConnecting ();

      UIRaidPast.m_supportlist = packet.RaidSupportMemberList;
      // Newest support first, because y is compared before x.
      UIRaidPast.m_supportlist.Sort ((x, y) => DateTime.Compare (y.SupportTime, x.SupportTime));
    }

    public void RaidBossForceQuitAnsHandler(JObject jobj)
    {
        var packet = jobj.ToObject<SCPacket.RaidBossForceQuitAnsPacket>();

        // Acts only when the player is inside the same raid boss fight that the server names.
        if (GALRALIX.UI.GetCurrentPage() == "Dungeon" && DungeonManager.Instance.IsRaidBoss && DungeonManager.m_raidinfo.m_curbossdata.UniqueString == packet.RaidUniqueString)
        {
            Dungeon.Instance.RaidBossForceQuit(DSUtil.OutputString("STR_UI_RAID_BOSS_FORCEQUIT_ALREADYDEFEATED", StringTableType.UI));
        }
    }

    private void UpdateRankList (List<UserRankData> ranklist)
    {
      // Rebuilt on every answer, so a null server list leaves it empty while the focus and start
      // ranks keep their old values.
      UIRaidRanking.m_ranklist = new List<UserRankData> ();
      if (ranklist != null)
      {
        foreach (var data in ranklist)
        {
          if (data == null)
          {
            continue;
          }
          UIRaidRanking.m_ranklist.Add (data);
        }

        // A reserved rank of -1 means focus on the local user: their Ranking if they are listed,
        // otherwise rank 1. Example: if the local user is listed at 57, m_targetrank becomes 57.
        if (UIRaidRanking.m_targetrankreserved == -1)
        {
          UIRaidRanking.m_targetrankreserved = 1;
          foreach (var data in UIRaidRanking.m_ranklist)
          {
            if (data.UserId == ServerMgr.Instance.UserUniqueId)
            {
              UIRaidRanking.m_targetrankreserved = data.Ranking;
              break;
            }
          }
        }
        //이것은 포커스잡는 랭크
        UIRaidRanking.m_targetrank = UIRaidRanking.m_targetrankreserved;
        // The reservation is used up here so the next list does not apply it again.
        UIRaidRanking.m_targetrankreserved = 0;
        UIRaidRanking.m_ranklist.Sort ((x, y) => x.Ranking - y.Ranking);
        // Outside Friend mode the view starts at the lowest rank present, e.g. 41 for a list of
        // ranks 41 to 60; in Friend mode or for an empty list it starts at 0.
        if (UIRaidRanking.m_mode != UIRaidRanking.Mode.Friend && UIRaidRanking.m_ranklist.Count > 0)
          UIRaidRanking.m_startrank = UIRaidRanking.m_ranklist [0].Ranking;
        else
          UIRaidRanking.m_startrank = 0;
      }
      UIRaidRanking.m_dirty = true;
    }

    public void RaidRankListAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);

      var packet = jobj.ToObject<SCPacket.RaidRankListAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }
      UpdateRankList (packet.UserRankDataList);
    }

    public void RaidMyRankListAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);

      var packet = jobj.ToObject<SCPacket.RaidMyRankListAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }
      UpdateRankList (packet.UserRankDataList);
    }

    public void RaidFriendRankListAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);
      var packet = jobj.ToObject<SCPacket.RaidFriendRankListAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }
      // Friend answers merge into the list already shown: an entry with the same UserId is
      // replaced, any other is appended, and the result is sorted by rank again.
      UIRaidRanking.m_targetrank = UIRaidRanking.m_ranklist.Count > 0 ? 0 : 1;
      UIRaidRanking.m_targetrankreserved = 0;
      if (packet.FriendRankDataList != null)
      {
        foreach (var data in packet.FriendRankDataList)
        {
          var cur = data;
          if (cur == null)
          {
            continue;
          }
          var cidx = UIRaidRanking.m_ranklist.FindIndex(x => x.UserId == cur.UserId);
          if (cidx >= 0)
          {
            UIRaidRanking.m_ranklist[cidx] = cur;
          }
          else
          {
            UIRaidRanking.m_ranklist.Add(cur);
          }
        }
        UIRaidRanking.m_ranklist.Sort ((x, y) => x.Ranking - y.Ranking);
      }
      UIRaidRanking.m_dirty = true;
    }

    public void RaidCheatAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);

      var packet = jobj.ToObject<SCPacket.RaidCheatAnsPacket>();
      if (packet.ErrorCode != ContentsErrorCode.SUCCESS)
      {
        DSUtil.ShowShareErrorMessage (packet.ErrorCode);
      }
    }

    public void RaidHelpAnsHandler (JObject jobj)
    {
      GALRALIX.UI.ShowConnecting (false);

      var packet = jobj.ToObject<SCPacket.RaidHelpAnsPacket>();
      var message = packet.Name + DSUtil.OutputString("STR_RAID_HELP_01", StringTableType.NORMAL);
      BroadCastingMgr.instance.AddMessage (message, BroadCastingType.NOTIFY);
    }

    private void InitPacketHandler ()
    {
      // One slot more than the number of names; every member's int value must lie from 0 to that
      // count to be stored.
      PacketHandlerTable = new Action<JObject>[Enum.GetNames (typeof (RaidPacketIdEnum)).Length + 1];
      try
      {
        foreach (var p in Enum.GetValues (typeof (RaidPacketIdEnum)))
        {
          // Client-to-server ids are skipped. The name loses every "Id" and the "SC_" prefix, then
          // gets Handler appended, so a member SC_RaidMenuAnsId binds to RaidMenuAnsHandler;
          // members with no such public instance method stay null.
          if (p.ToString ().Contains ("CS_"))
            continue;
          var target = p.ToString ().Replace ("Id", string.Empty).Replace ("SC_", string.Empty);
          var m = typeof (User_Raid).GetMethod (target + "Handler", BindingFlags.Instance | BindingFlags.Public);
          if (m == null)
            continue;
          // Each delegate is bound to this instance, so handlers act on this user's state.
          PacketHandlerTable[(int) p] = (Action<JObject>) Delegate.CreateDelegate (typeof (Action<JObject>), this, m);
        }
      }
      catch (Exception ex)
      {
        // An exception stops binding the remaining members; it is logged, not rethrown.
        UnityEngine.Debug.LogException (ex);
      }
    }

    public void ConnectTo (IPEndPoint ep)
    {
      ConnectServerIP = ep;
      // Each connect creates a new Session_Raid for this user and remembers the endpoint for
      // Reconnect.
      MySession = new Network_Raid.Session_Raid (this);
      MySession.Connect (ConnectServerIP);

      Log.Normal (Log.Category.General, "IPadress Connet");

    }

    public void ConnectTo (string hostName, int port)
    {
      hostAdress = hostName;
      hostPost = port;

      MySession = new Network_Raid.Session_Raid (this);
      MySession.Connect (hostAdress, hostPost);

      Log.Normal (Log.Category.General, "Host Connet");

    }

    public void Reconnect ()
    {
      // Returns early unless a ConnectTo has stored a target. A host name longer than two
      // characters is used ahead of the stored IP endpoint, and the old session is disconnected
      // and replaced before the new connect.
      if (ConnectServerIP == null && hostAdress.Length < 2)
        return;

      MySession.Disconnect ();

      MySession = new Network_Raid.Session_Raid (this);

      Log.Normal (Log.Category.General, "Start Reconnet");
      if (hostAdress.Length > 2)
      {
        MySession.Connect (hostAdress, hostPost);
        Log.Normal (Log.Category.General, "Host Reconnet");
      }
      else
      {
        MySession.Connect (ConnectServerIP);
        Log.Normal (Log.Category.General, "IPadress Reconnet");
      }
    }

    public void Send (RaidPacketBase packet)
    {
      // Packets sent before any ConnectTo are dropped.
      if (MySession != null)
        MySession.Send (packet);
    }
  }
}
