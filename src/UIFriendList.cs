/*
 * Drives the friend-list page: present points, friend count, and a recycling list of friend rows
 * rebuilt on each enable. Update refills present points when the server-adjusted day of the month
 * changes. The static Instance is whichever copy woke up last. When the page is disabled during
 * the first login with new friends present, the server is told the list was viewed and the local
 * new flags are cleared.
 */
using UnityEngine;
using System;
using DS_ServerClient;


public class UIFriendList : MonoBehaviour
{
	static UIFriendList instance = null;
	static public UIFriendList Instance { get { return instance; } }

	void Awake()
	{
		instance = this;
	}

	public UILabel presentPoint;
	public UILabel friendCount;

	public UIScrollView ScrollView;

	private bool resetScrollView = false;
    
	void OnEnable()
	{
		UILabelFormat.Format(presentPoint, PlayerData.Instance.presentPoint, PlayerData.Instance.presentPointMax);
        UILabelFormat.Format(friendCount, FriendManager.Instance.friendList.Count, FriendManager.Instance.friendCoutnMax);
        
        UpdateUI();

		// The scroll position reset waits until the next Update rather than happening during
		// enable.
		resetScrollView = true;
	}

    void OnDisable()
    {
        // エラーが起こる可能性があるかもしれないので、インスタンスが存在するときを調べる
        if (ServerMgr.Instance != null)
        {
            // Only sent during the first login and only while some friend is still marked new. The
            // packet is sent with no reply target.
            if (ServerMgr.Instance.FirstLogin && FriendManager.Instance.IsNewFriendList())
            {
                // フレンド表示をviewed (= データベース保存)にする.
                CSPacket.FriendListConfirmReqPacket cPacket = new CSPacket.FriendListConfirmReqPacket();
                cPacket.Type = FriendListType.Friend;

                GALRALIX.Server.Send(cPacket, null);

                // The local flags are cleared right after sending, without waiting for the server.
                for ( int i = 0; i < FriendManager.Instance.friendList.Count; i++ )
                {
                    FriendManager.Instance.friendList[ i ].IsNew = false;
                }
            }
        }
    }

    //
    // 00:00:00.XXX 以降に起動されていたら、prev の日付と等しくない。prev と等しくなるまで presentPoint = presentPointMax();
    //
	static public int m_prevdate= 0;
	static public bool CheckResetPresentPoint()
	{
        int now = DungeonManager.AdjustToServerTime(DateTime.Now).Day;		//現在時刻を得る
		if ( m_prevdate != now)
		{
			//リセット日時を更新する
			PlayerData.Instance.presentPoint = PlayerData.Instance.presentPointMax;
			m_prevdate = now;
            return true;
		}
        return false;
	}

	void Update()
	{
		if ( resetScrollView )
		{
			ScrollView.ResetPosition();
			resetScrollView = false;
		}

        // Whichever caller sees the day change first gets true and refreshes. Later calls on the
        // same day, from this page or from UIFriendSearch, get false.
        if (CheckResetPresentPoint())
        {
            // 更新処理をする.
            MailBundleRoot.BroadcastMessage("UpdatePresentPoint", SendMessageOptions.DontRequireReceiver);
            UpdatePresentPoint();
        }
	}

    public void UpdateUI()
    {
        // Rebuilds the recycling rows, then refreshes the two counter labels.
        MailBundleRoot.ResetChild();
        UpdatePresentPoint();
    }

    private void UpdatePresentPoint()
    {
        UILabelFormat.Format(presentPoint, PlayerData.Instance.presentPoint, PlayerData.Instance.presentPointMax);
        UILabelFormat.Format(friendCount, FriendManager.Instance.friendList.Count, FriendManager.Instance.friendCoutnMax);
    }

	public UIRecyclingContent MailBundleRoot;
}
