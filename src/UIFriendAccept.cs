/*
 * Drives the friend-request acceptance screen. Enabling it refreshes the list container, the
 * friend count and the accept-all button, and the scroll view is reset on the next Update.
 * Disabling it may report new requests to the server as seen. Accept-all accepts each pending
 * request in turn, then reloads the friend and request lists.
 */
using System.Collections;
using UnityEngine;

public class UIFriendAccept : MonoBehaviour
{
    public UILabel friendCount;
    public UIScrollView ScrollView;
    public UIButton allAcceptButton;
    private bool resetScrollView = false;
    public UIRecyclingContent m_bundleroot;

    private static UIFriendAccept instance = null;
    public static UIFriendAccept Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        UpdateUI();
        // The reset is deferred to the next Update call instead of running during enable.
        resetScrollView = true;
    }

    void Update()
    {
        if (resetScrollView)
        {
            ScrollView.ResetPosition();
            resetScrollView = false;
        }
    }

    void OnDisable()
    {
        if (ServerMgr.Instance != null
            && ServerMgr.Instance.FirstLogin
            && FriendManager.Instance.IsNewAcceptList())
        {
            // Sent only when a server manager exists, first login is set and new requests exist;
            // the local new flags are cleared after sending.
            GALRALIX.Server.Send(new DS_ServerClient.CSPacket.FriendListConfirmReqPacket()
            {
                Type = DS_ServerClient.FriendListType.AcceptWait
            }, null);
            foreach (DS_ServerClient.FriendData data in FriendManager.Instance.friendAcceptList)
                data.IsNew = false;
        }
    }

    /// <summary>
    /// UIを更新
    /// </summary>
    public void UpdateUI()
    {
        m_bundleroot.ResetChild();

        if (FriendManager.Instance != null
            && FriendManager.Instance.friendList != null)
        {
            UILabelFormat.Format(friendCount, FriendManager.Instance.friendList.Count,
                FriendManager.Instance.friendCoutnMax);
        }

        // Accept-all is disabled when no requests are pending.
        allAcceptButton.isEnabled = FriendManager.Instance.friendAcceptList.Count > 0;
    }

    #region ボタンイベント
    private void OnAllAcceptButtonClicked(GameObject source)
    {
        StartCoroutine(AllAcceptCoroutine());
    }
    #endregion

    #region コルーチン
    private IEnumerator AllAcceptCoroutine()
    {
        bool result;
        foreach (DS_ServerClient.FriendData user in FriendManager.Instance.friendAcceptList)
        {
            long userID = user.UserId;
            result = false;
            // Each accept is awaited before the next one starts.
            yield return StartCoroutine(FriendManager.Instance.FriendAcceptCoroutine(userID, x => result = x));
        }
        // The renewal time is reset before the lists are refreshed.
        FriendManager.Instance.ResetFriendListRenewalTime();
        yield return StartCoroutine(FriendManager.Instance.UpdateFriendListCoroutine(false));
        yield return StartCoroutine(FriendManager.Instance.UpdateFriendAcceptListCoroutine());
    }
    #endregion
}
