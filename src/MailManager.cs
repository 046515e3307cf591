/*
 * Keeps a cached dictionary of the player's mail, keyed by mail ID, and carries out the mail
 * actions of sending mail, sending gifts, deleting mail and opening gifts through the game server
 * and dialogs. UpdateMailList refills the cache page by page, moving towards older IDs, while
 * tracking the newest and oldest IDs seen. The send, gift and delete actions first wait for a
 * confirmation dialog, and the shared fields m_friendname, m_curmailid and m_sendmsg must be set
 * before they run. OnAnsPacket then handles the send-mail and open-present replies and refreshes
 * whichever UI page is open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.ServerHaveGameData;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

//--------------------------------------------------------------------------
//! @brief メールマネージャ
//--------------------------------------------------------------------------
public class MailManager : MonoBehaviour
{
	static private MailManager instance = null;
	public static MailManager Instance {
		get { return instance; }
	}

	//いまいじってるメールのID
	public int m_curmailid { get; set; }
	//受信時のレスポンス
	public OpenPresentRetPacket m_giftpacket;
	//最新のメール
	public int m_latestmailid { get; set; }
	//最古のメール
	public int m_oldestmailid { get; set; }
	//最後に観覧したメール
	public int m_latestcheck { get; set; }
	//メール一覧
	public Dictionary<int, MailInfo> m_maillist = new Dictionary<int, MailInfo>();
	//メールを最大何件まで保有できるか
	public int mailCountMax = 100;
	//メール送信先
	public string m_friendname = string.Empty;
	//送信メッセージ
	public string m_sendmsg = string.Empty;

	//次にアップデート可能な時間
	private DateTime m_nextupdate = DateTime.MinValue;

	void Awake()
	{
		// The first MailManager to wake becomes the instance; any later copy is destroyed in
		// Start, once Awake has run on every object.
		if( instance == null ) {
			instance = this;
		}
	}

	void Start()
	{
		if( instance != this ) {
			Destroy( gameObject );
		}
	}

	//-----------------------------------------------------------
	//! @brief  終了時の後片付け
	//-----------------------------------------------------------
	void OnApplicationQuit()
	{
		instance = null;
		GC.Collect();
	}

	public void DataReset()
	{
		// Using -1 as "none yet" lets ReceiveNextMailList take the first mail ID it sees as both
		// newest and oldest.
		m_latestmailid = -1;
		m_oldestmailid = -1;
		m_maillist.Clear();
		// Clearing the throttle time lets the next UpdateMailList fetch at once instead of waiting
		// out the three minutes.
		m_nextupdate = DateTime.MinValue;
	}

	//====================================================================
	//メールリスト受信
	public void UpdateMailList()
	{
		m_oldestmailid = -1;
		StartCoroutine( UpdateMailListCoroutine() );
	}

	private IEnumerator ReceiveNextMailList( int oldestmailid, Action<int> totalsize, Action<bool> success )
	{
		var req = new GetMailListPacket();
		// Passes the oldest ID fetched so far, so the server replies with the next older page. The
		// first request passes 0.
		req.CurrentMailUID = oldestmailid;

		JObject ansPacket = null;
		yield return StartCoroutine( GALRALIX.Server.SendAndWait( req, x => ansPacket = x ) );
		// If there is no reply, neither callback runs, so the caller's success flag keeps false
		// and its paging loop stops.
		if( ansPacket == null ) yield break;
		var ans = ansPacket.ToObject<GetMailListRetPacket>();

		if( ans == null ) {
			totalsize( 0 );
			success( false );
			yield break;
		}

		if( ans.Result != ContentsErrorCode.SUCCESS ) {
			string msg = DSUtil.OuputShareErrorString( ans.Result );
			GALRALIX.UI.ShowDialog( UIDialog.Type.OK,
							 msg,
							 true,
							 null );
			totalsize( 0 );
			success( false );
			yield break;
		}

		//ちゃんと受信できてたら
		foreach( var cur in ans.MailList ) {
			// Mail that is already cached is kept as it is, so pages that overlap add nothing
			// twice.
			if( !m_maillist.ContainsKey( cur.MailUID ) ) {
				m_maillist.Add( cur.MailUID, cur );
			}

			//最新メールIDの保存
			if( m_latestmailid == -1 || m_latestmailid < cur.MailUID ) {
				m_latestmailid = cur.MailUID;
			}
			//一番古い物の保存
			if( m_oldestmailid == -1 || m_oldestmailid > cur.MailUID ) {
				m_oldestmailid = cur.MailUID;
			}
		}
		// TotalCount is the server's full mail count, which the caller compares with the cache
		// size to decide whether to fetch another page.
		totalsize( (int)ans.TotalCount );

		success( true );
	}

	// メール一覧の受信(全件そろうまで古い方へ続けて受信)
	private IEnumerator UpdateMailListCoroutine()
	{
		// Throttles refreshes to one every three minutes, and during that time further calls
		// return without touching the cache.
		if( m_nextupdate > DateTime.Now ) {
			yield break;
		}
		m_nextupdate = DateTime.Now.AddMinutes( 3 );
		m_maillist.Clear();
		m_latestmailid = -1;
		m_oldestmailid = -1;
		bool success = false;
		int totalsize = 0;
		yield return StartCoroutine( ReceiveNextMailList( 0, x => totalsize = x, y => success = y ) );

		int DefenceInfinityLoop = 0;
		// Pages go on while the last page succeeded and fewer mails are cached than the server's
		// total, with at most 30 extra requests. Example: a total of 45 with 20 mails per page
		// needs two more requests after the first one.
		while( success && totalsize > m_maillist.Count && DefenceInfinityLoop++ < 30 ) {
			success = false;
			yield return StartCoroutine( ReceiveNextMailList( m_oldestmailid, x => totalsize = x, y => success = y ) );
		}
	}

	//メールを送る関数の呼び出し
	public void OnSendMail( string _friendName )
	{
		m_friendname = _friendName;
		StartCoroutine( ShowMailDialogCoroutine( UIMailDialog.Mode.MAIL ) );
	}

	public void OnSendGift( string _friendName )
	{
		m_friendname = _friendName;
		StartCoroutine( ShowMailDialogCoroutine( UIMailDialog.Mode.GIFT ) );
	}

	public void OnDeleteMail()
	{
		StartCoroutine( ShowMailDialogCoroutine( UIMailDialog.Mode.MAIL_DELETE ) );
	}

	public void OnReceiveGift()
	{
		var req = new OpenPresentPacket();
		// The caller must set m_curmailid first, and the reply handler in OnAnsPacket uses that
		// same ID.
		req.MailUID = m_curmailid;
		GALRALIX.Server.Send( req, this.gameObject );
	}

	//　実際のメール送信処理
	public IEnumerator ShowMailDialogCoroutine( UIMailDialog.Mode mode )
	{
		bool confirm = false;
		yield return StartCoroutine( GALRALIX.UI.ShowMailDialogAndWait( mode, x => confirm = x ) );

		// The message sent is whatever m_sendmsg holds once the dialog is confirmed. RECEIVE_GIFT
		// mode matches no branch here, so in that mode the dialog is only shown.
		if( confirm ) {
			if( mode == UIMailDialog.Mode.MAIL ) {
				SendMail( m_sendmsg );
			} else if( mode == UIMailDialog.Mode.MAIL_DELETE ) {
				DeleteMail( m_curmailid );
				UIMailBox.Reposition();
			} else if( mode == UIMailDialog.Mode.GIFT ) {
				SendGift( m_sendmsg );
			}
		}
	}

	//メールを送る
	private void SendMail( string msg )
	{
		var req = new SendMailPacket();
		req.ReceiverName = m_friendname;
		req.Content = msg;
		req.FriendPresent = false;
		GALRALIX.Server.Send( req, this.gameObject );
		// The "sent" dialog appears right after the request goes out, before the server's result
		// arrives. A failure is shown later by CheckResult.
		GALRALIX.UI.ShowDialog( UIDialog.Type.OK,
						 DSUtil.OutputString( "STR_SCRIPT_MAIL_MAILSEND", StringTableType.UI ),
						 true,
						 null );
	}

	private void SendGift( string msg )
	{
		var req = new SendMailPacket();
		req.ReceiverName = m_friendname;
		req.Content = msg;
		// FriendPresent is the one field that tells a gift apart from the mail built in SendMail.
		req.FriendPresent = true;
		GALRALIX.Server.Send( req, this.gameObject );
		GALRALIX.UI.ShowDialog( UIDialog.Type.OK,
						 DSUtil.OutputString( "STR_SCRIPT_MAIL_GIFTSEND", StringTableType.UI ),
						 true,
						 null );
	}

	//メールを削除する
	private void DeleteMail( int mailid )
	{
		var req = new DeleteMailPacket();
		req.MailUID = mailid;
		GALRALIX.Server.Send( req, this.gameObject );

		// The local copy and its bar are removed straight away, without waiting for the server to
		// confirm.
		RemoveMail( mailid );
	}

	//メールを削除する
	public void RemoveMail( int mailid )
	{
		// The UI bar is removed even when the ID is not in the cache.
		UIMailBox.DeleteMailBar( mailid );
		if( m_maillist.ContainsKey( mailid ) ) {
			m_maillist.Remove( mailid );
		}
	}

	//結果確認
	private bool CheckResult( ContentsErrorCode result )
	{
		// Any code other than SUCCESS shows the shared error text in an OK dialog and returns
		// false, so the caller stops at once.
		if( result != ContentsErrorCode.SUCCESS ) {
			string msg = DSUtil.OuputShareErrorString( result );
			GALRALIX.UI.ShowDialog( UIDialog.Type.OK,
							 msg,
							 true,
							 null );
			return false;
		}
		return true;
	}

	//解析部
	private void OnAnsPacket( DS_Client_Network.Network.Session.RecvPacket packet )
	{
		//メール送信
		if( packet.ID == (int)PacketIdEnum.SC_SendMailRetId ) {
			var ans = packet.PacketObject.ToObject<SendMailRetPacket>();

			//リザルトを確認する
			if( !CheckResult( ans.ErrorCode ) ) {
				return;
			}

			//プレゼントポイントの更新
			PlayerData.Instance.presentPoint = (DSInt)(int)ans.PresentPoint;
			// Records today's day in server time together with the new present point count and a
			// maximum of 3.
			UIFriendList.m_prevdate = DungeonManager.AdjustToServerTime( System.DateTime.Now ).Day;
			PlayerData.Instance.presentPointMax = 3;

			if( GALRALIX.UI.GetCurrentPage() == "Friend_List" && UIFriendList.Instance != null ) {
				UIFriendList.Instance.UpdateUI();
			} else if( (GALRALIX.UI.GetCurrentPage() == "DungeonResult_StrangerRequest") ) {
				UIStrangerRequest.Instance.UpdateList();
			} else if(GALRALIX.UI.GetCurrentPage() == "MailBox") {
				UIMailBox.UpdateList();
			} else if(GALRALIX.UI.GetCurrentPage() == "Raid_Past") {
				UIRaidPast.m_dirty = true;
			} else if(GALRALIX.UI.GetCurrentPage() == "Raid_Ranking") {
				UIRaidRanking.m_updatelist = true;
			} else if(GALRALIX.UI.GetCurrentPage() == "Arena_Ranking") {
				UIArenaRanking.m_updatelist = true;
			} else if(GALRALIX.UI.GetCurrentPage() == "Friend_Search") {
				UIFriendSearch.Instance.UpdatePresentPoint();
			} else if(GALRALIX.UI.GetCurrentPage() == "Raid_Log") {
				UIRaidLog.m_updatefriendbar = true;
			}
			// The friend info dirty flag is set whatever page is open. Pages not listed above are
			// not refreshed.
			UIFriendInfo.dirty = true;
		} else
		//ギフト受け取り
		if( packet.ID == (int)PacketIdEnum.SC_OpenPresentRetId ) {
			var ans = packet.PacketObject.ToObject<OpenPresentRetPacket>();
			//リザルトを確認する
			if( !CheckResult( ans.Result ) ) {
				return;
			}
			if( m_maillist.ContainsKey( m_curmailid ) ) {
				// Setting ItemId to 0 marks the cached mail as having no gift left to open.
				m_maillist[m_curmailid].ItemId = 0;
			}
			m_giftpacket = ans;
			StartCoroutine( ShowMailDialogCoroutine( UIMailDialog.Mode.RECEIVE_GIFT ) );
			UIMailBox.UpdateMailBar( m_curmailid );
		}
	}

	//新着の判別
	public bool isNew { get { return m_latestmailid > m_latestcheck; } }

	public bool CheckNewMailID( MailInfo data )
	{
		bool checkflag = false;
		// Compares against the singleton's last checked ID, not against this object's own fields.
		if( data.MailUID > Instance.m_latestcheck )
			checkflag = true;

		return checkflag;
	}
};
