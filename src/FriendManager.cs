/*
 * Keeps the client's friend list, pending friend requests and name-search results, and reads or
 * changes them by sending request packets with GALRALIX.Server.SendAndWait inside coroutines run
 * on this component. Each coroutine waits for the JObject answer, converts it to a typed packet,
 * shows a dialog when the error code is not a success, and then updates the lists and any open
 * friend UI. List fetches and the new-mark poll are throttled with Time.time timestamps, and
 * ResetFriendListRenewalTime zeroes the list timestamps so the next fetch goes to the server.
 * Instance is only set once Awake has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

public class FriendManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared on quit, so Instance is null before Awake and after the application
    /// quits.
    /// </summary>
    private static FriendManager instance = null;

    public static FriendManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// The three timestamps hold the Time.time of the last request; 0 means never sent or reset,
    /// which lets the next request through the throttle check.
    /// </summary>
    private float m_LastTimeFriendList = 0.0f;
    private float m_LastTimeAcceptFriendListReq = 0.0f;
    private float m_LastTimeFriendNewMark = 0.0f;
    private bool m_IsNewMark = false;
    /// <summary>
    /// True when the server flag from RequestFriendNew is set, or when any entry in either list has
    /// IsNew; the lists are checked only when the flag is false.
    /// </summary>
    public bool IsNewMark
    {
        get
        {
            if (m_IsNewMark)
            {
                return true;
            }

            if (IsNewFriendList())
            {
                return true;
            }

            if (IsNewAcceptList())
            {
                return true;
            }

            return false;
        }
    }

    public List<FriendData> friendList = new List<FriendData>();
    public List<FriendData> friendAcceptList = new List<FriendData>();

    public int friendCoutnMax = 50;

    public List<FriendData> searchResult = new List<FriendData>();

    /// <summary>
    /// Set to true once a friend list request has returned, even when no answer came.
    /// </summary>
    public bool m_updated = false;


	void Awake()
	{
        instance = this;
	}

    void OnApplicationQuit()
    {
        instance = null;
        System.GC.Collect();
    }

    /// <summary>
    /// Zeroing the list timestamps makes the next list fetches go to the server; the new-mark
    /// timestamp and flag are left as they are.
    /// </summary>
    public void DataReset()
    {
        friendList.Clear();
        friendAcceptList.Clear();

        ResetFriendListRenewalTime();
    }

    public bool IsNewFriendList()
    {
        foreach (FriendData friend in friendList)
        {
            if (friend.IsNew)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNewAcceptList()
    {
        foreach (FriendData friend in friendAcceptList)
        {
            if (friend.IsNew)
            {
                return true;
            }
        }
        return false;
    }

    public List<FriendData> FriendList
    {
        get
        {
            return friendList;
        }
    }

    /// <summary>
    /// Starts the coroutine on this component; callers cannot wait for it or read its outcome.
    /// </summary>
    public void UpdateFriendList(bool force)
    {
        StartCoroutine(UpdateFriendListCoroutine(force));
    }

    public void UpdateFriendAcceptList()
    {
        StartCoroutine(UpdateFriendAcceptListCoroutine());
    }

    public void FriendSearch(string name, int startIndex)
    {
        StartCoroutine(FriendSearchCoroutine(name, startIndex));
    }

    public void RequestBattle(string name)
    {
        //프리존에서 결투 클릭하고 "처리중" 상태에서 다시 결투클릭하고 게임접속하고 다시 결투클릭해도 게임 시작못했음
        //그래서 게임 시작 전에 처리중인것을 확인하고 있는거있으면 다른것 클릭 못하도록 처리
        if (DungeonManager.Instance.m_startingpvp)
            return;
        // The flag is set before the packet is sent, so further clicks are ignored until other
        // code clears it.
        DungeonManager.Instance.m_startingpvp = true;
        RequestDuelPacket requestDuelPacket = new RequestDuelPacket();
        requestDuelPacket.UserName = name;

        DungeonManager.Instance.m_dungeontype = DungeonType.Duel;

        DungeonManager.Instance.m_petpoweruplist.Clear();

        // Sent without waiting for an answer; the dungeon type and the cleared pet power-up list
        // are set up before the send.
        GALRALIX.Server.Send(requestDuelPacket);
    }

    /// <summary>
    /// Linear search of the cached list; returns the first match, or null when the id is not
    /// cached.
    /// </summary>
    public FriendData GetFriendData(long p_UserID)
    {
        FriendData TempFriendData = null;

        TempFriendData = friendList.Find(delegate(FriendData TempData) { return TempData.UserId == p_UserID; });

        return TempFriendData;
    }

    public void ResetFriendListRenewalTime()
    {
        m_LastTimeFriendList = 0.0f;
        m_LastTimeAcceptFriendListReq = 0.0f;
    }

    public IEnumerator RequestFriendNew()
    {
        // The 30-second window scales with Time.timeScale; at scale 0.5, a request at 100 blocks
        // calls until 115. The timestamp is set before the send and stays set when no answer
        // comes.
        if (m_LastTimeFriendNewMark != 0.0f && (m_LastTimeFriendNewMark + 30.0f * Time.timeScale) > Time.time)
        {
            yield break;
        }
        m_LastTimeFriendNewMark = Time.time;

        FriendNewMarkReqPacket FriendNewMarkReqPacket = new FriendNewMarkReqPacket();

        JObject ansPacket = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(FriendNewMarkReqPacket, x => ansPacket = x));

        if (ansPacket == null)
        {
            yield break;
        }

        FriendNewMarkAnsPacket packet = ansPacket.ToObject<FriendNewMarkAnsPacket>();

        m_IsNewMark = packet.IsNew;

        PlayerData.Instance.InviteCodeUsedCount = packet.InviteCodeUsedCount;
        // A new mark zeroes the list timestamps, so the next list fetches skip their 600-second
        // wait.
        if (m_IsNewMark)
        {
            ResetFriendListRenewalTime();
        }
    }

    /// <summary>
    /// Only the name goes into the request; on success no local list is changed.
    /// </summary>
    public IEnumerator FriendAddCoroutine(long userID, string name)
    {
        AddFriendReqPacket req = new AddFriendReqPacket();
        req.Name = name;

        JObject ansPacket = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));

        if (ansPacket == null)
        {
            yield break;
        }

        AddFriendAnsPacket ans = ansPacket.ToObject<AddFriendAnsPacket>();
        if (ans.ErrorCode != ContentsErrorCode.SUCCESS)
        {
            string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
            yield break;
        }
    }

    /// <summary>
    /// Friend 제거
    /// </summary>
    public IEnumerator FriendRemoveCoroutine(long userID, string name)
    {
        // The confirm dialog comes first; on cancel no packet is sent.
        bool confirm = false;
        string msg = DSUtil.OutputString("STR_SCRIPT_FRIEND_UIADAPTORFRIEND_FRIENDREMOVE", StringTableType.UI);
        yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true, x => confirm = x));
        if (confirm == false)
            yield break;

        DeleteFriendReqPacket req = new DeleteFriendReqPacket();
        req.UserId = userID;

        JObject ansPacket = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));

        if (ansPacket == null)
        {
            yield break;
        }

        DeleteFriendAnsPacket ans = ansPacket.ToObject<DeleteFriendAnsPacket>();
        // ALREADY_DELETE_FRIEND counts as success, so the stale local entry is still removed.
        if (ans.ErrorCode != ContentsErrorCode.SUCCESS && ans.ErrorCode != ContentsErrorCode.ALREADY_DELETE_FRIEND)
        {
            msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
            yield break;
        }

        // The entry to remove is matched by the id in the answer, not by the userID argument; the
        // UIs are refreshed only when an entry was found.
        FriendData FindData = friendList.Find(friendData => friendData.UserId == ans.DeleteUserId);
        if (FindData != null)
        {
            friendList.Remove(FindData);

            if (UIFriendList.Instance != null)
                UIFriendList.Instance.UpdateUI();

            if (UIArenaRanking.Instance != null)
                UIArenaRanking.Instance.DeleteUser(ans.DeleteUserId);
        }
    }

    /// <summary>
    /// result is called once on every path: false when no answer came or the error code is not a
    /// success, true on success. The accept list is not changed here.
    /// </summary>
    public IEnumerator FriendAcceptCoroutine(long userID, System.Action<bool> result)
    {
        AcceptFriendReqPacket req = new AcceptFriendReqPacket();
        req.UserId = userID;

        JObject ansPacket = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));

        if (ansPacket == null)
        {
            result(false);
            yield break;
        }

        AcceptFriendAnsPacket ans = ansPacket.ToObject<AcceptFriendAnsPacket>();
        if (ans.ErrorCode != ContentsErrorCode.SUCCESS)
        {
            string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
            result(false);
            yield break;
        }
        result(true);
    }

    public IEnumerator FriendRefuseCoroutine(long userID, string name)
    {
        JObject ansPacket = null;

        RefuseFriendReqPacket req = new RefuseFriendReqPacket();
        req.UserId = userID;

        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));

        if (ansPacket == null)
        {
            yield break;
        }

        RefuseFriendAnsPacket ans = ansPacket.ToObject<RefuseFriendAnsPacket>();
        // Guards against a null conversion result before the error code is read.
        if (ans == null)
        {
            yield break;
        }

        if (ans.ErrorCode != ContentsErrorCode.SUCCESS)
        {
            string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
            yield break;
        }
    }

    public IEnumerator UpdateFriendListCoroutine(bool force = false)
    {
        if (force == false)
        {
            // Without force, fetches are at most once per 600 seconds: a fetch at 50 blocks calls
            // until 650. A forced call skips the check and leaves the timestamp unchanged.
            if (m_LastTimeFriendList != 0.0f && (m_LastTimeFriendList + 600.0f) > Time.time)
            {
                yield break;
            }
            m_LastTimeFriendList = Time.time;
        }

        JObject ansPacket = null;
        FriendListReqPacket req = new FriendListReqPacket();

        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));
        // Set before the answer is checked, so it also marks a failed request.
        m_updated = true;

        if (ansPacket == null)
        {
            // Zeroing after a missing answer lets the next call retry at once instead of waiting
            // 600 seconds.
            m_LastTimeFriendList = 0.0f;
            yield break;
        }

        FriendListAnsPacket ans = ansPacket.ToObject<FriendListAnsPacket>();
        PlayerData.Instance.presentPoint = ans.MyPresentPoint;
        // Records the current server-adjusted day of the month for the friend list UI.
        UIFriendList.m_prevdate = DungeonManager.AdjustToServerTime(DateTime.Now).Day;
        // The cached list is replaced with the server's list, so a reference taken from FriendList
        // earlier still points to the old list.
        this.friendList = ans.FriendList;
        if(friendList == null)
        {
            friendList = new List<FriendData>();
        }
        foreach(FriendData friend in friendList)
        {
            // Server times are converted to client time in place, once per fetch, because each
            // fetch brings new objects.
            friend.LoginTime = DungeonManager.AdjustToClientTime(friend.LoginTime);
            friend.EndCoolTime = DungeonManager.AdjustToClientTime(friend.EndCoolTime);
        }

        if (UIFriendList.Instance)
        {
            UIFriendList.Instance.UpdateUI();
        }
        if (UIFriendAccept.Instance)
        {
            UIFriendAccept.Instance.UpdateUI();
        }
    }

    public IEnumerator UpdateFriendAcceptListCoroutine()
    {
        // Same 600-second throttle as the friend list, with no force option; a missing answer
        // zeroes the timestamp so the next call can retry.
        if (m_LastTimeAcceptFriendListReq != 0.0f && (m_LastTimeAcceptFriendListReq + 600.0f) > Time.time)
        {
            yield break;
        }
        m_LastTimeAcceptFriendListReq = Time.time;

        JObject ansPacket = null;
        AcceptFriendListReqPacket req = new AcceptFriendListReqPacket();
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));
        if (ansPacket == null)
        {
            m_LastTimeAcceptFriendListReq = 0.0f;
            yield break;
        }

        AcceptFriendListAnsPacket ans = ansPacket.ToObject<AcceptFriendListAnsPacket>();

        // Replaced by the server list. A null list becomes an empty one, so IsNewAcceptList can
        // enumerate it.
        this.friendAcceptList = ans.WaitList;
        if (friendAcceptList == null)
        {
            friendAcceptList = new List<FriendData>();
        }

        if (UIFriendAccept.Instance)
        {
            UIFriendAccept.Instance.UpdateUI();
        }
    }

    /// <summary>
    /// Paged search. startIndex 0 begins a new search: it clears the results, calls BeginSearch and
    /// later resets the scroll position. Any other index adds to the results already held.
    /// </summary>
    private IEnumerator FriendSearchCoroutine(string name, int startIndex)
    {
        if (string.IsNullOrEmpty(name))
        {
            yield break;
        }

        bool IsResetPosition = false;
        if (startIndex == 0)
        {
            IsResetPosition = true;
            searchResult.Clear();
            UIFriendSearch.Instance.BeginSearch();
        }

        FindFriendListAnsPacket ans = null;
        FindUserListReqPacket req = new FindUserListReqPacket();
        req.Name = name;
        // The cast to short wraps in an unchecked context, so indexes above 32767 become negative.
        req.Index = (short)startIndex;

        JObject ansPacket = null;
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => ansPacket = x));
        if (ansPacket == null)
        {
            yield break;
        }

        ans = ansPacket.ToObject<FindFriendListAnsPacket>();

        // The error dialog is shown only when the conversion gave an answer; a null answer goes to
        // the end-of-results branch below.
        if (ans != null && ans.ErrorCode != ContentsErrorCode.SUCCESS)
        {
            string msg = DSUtil.OuputShareErrorString(ans.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
            yield break;
        }

        // An empty or missing page tells the UI there are no more results.
        if (ans == null || ans.FindUserList == null || ans.FindUserList.Count == 0)
        {
            if (UIFriendSearch.Instance)
            {
                UIFriendSearch.Instance.SearchFriendDataEnd();
            }
            yield break;
        }

        // Results are stored only while the search UI exists; otherwise the page is dropped.
        // EndSearch gets the running total, so pages of 10 and then 10 give 20.
        if (UIFriendSearch.Instance)
        {
            FriendData cur;
            int count = ans.FindUserList.Count;
            for (int i = 0; i < count; ++i)
            {
                cur = ans.FindUserList[i];
                searchResult.Add(cur);
                UIFriendSearch.Instance.AddSearchResult(cur);
            }

            UIFriendSearch.Instance.EndSearch(searchResult.Count);
            if (IsResetPosition)
            {
                UIFriendSearch.Instance.ResetScrollPos();
            }
        }
    }
}
