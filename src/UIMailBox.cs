/*
 * Drives the mailbox panel's two tabs over shared static state. m_mailbarlist caches mail by UID
 * and m_mailidlist holds the current tab's UIDs in descending order. UIMailBoxBundle rows read
 * both lists to draw each entry. Entries with SenderUID 0 go to the gift tab and all others to the
 * mail tab. The static helpers act through the instance set in Awake, so they need this panel to
 * have awoken. A bulk read removes the matching mail, then shows any gift packets that were
 * queued.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class UIMailBox : MonoBehaviour
{
	public enum Mode
	{
		GiftBox = 0,	// 받은 선물함
		MailBox = 1,	// 메일함
	}

	public UILabel			m_count;
	public UIScrollView		ScrollView;
	public UIRecyclingContent	MailBundleRoot;

	public UIButton			m_tabmailbox;
	public UIButton			m_tabgiftbox;
	public  GameObject m_mailBoxNewIcon;
	public  GameObject m_giftBoxNewIcon;

	static UIMailBox			instance = null;
	public static List<int>	m_mailidlist = new List<int>();
	public static Dictionary<int, MailInfo>		m_mailbarlist = new Dictionary<int, MailInfo>();
	/// <summary>
	/// While true, the next enable rebuilds everything on the gift tab. After that, enables only
	/// refresh the count.
	/// </summary>
	public static bool			m_update = true;
	public  Queue<OpenPresentRetPacket>		m_giftqueue	= new Queue<OpenPresentRetPacket>();

	private bool				resetScrollView;
	private Mode				m_mode;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		if( ServerMgr.Instance == null )
			return;
		if( !GALRALIX.Server.IsConnected() )
			return;

		if( m_update == true )
		{
			m_mode = Mode.GiftBox;
			UpdateTabButtons();
			resetScrollView = true;
			ResetAll();
			Append();
		}

		m_update = false;

		UpdateCount();
	}

	void OnDisable()
	{
		if( MailManager.Instance )
		{
			// Marks mail up to the newest known UID as checked, then saves player data.
			MailManager.Instance.m_latestcheck = MailManager.Instance.m_latestmailid;
		}
		if( PlayerData.Instance )
		{
			PlayerData.Instance.SaveDataToFile( false );
		}
	}

	/// <summary>
	/// Rebuilds m_mailidlist for the current mode only. The new-mail icons for both tabs are worked
	/// out from every cached entry.
	/// </summary>
	void UpdateTabList()
	{
		m_mailidlist.Clear();

		bool bMailBoxNewIcon = false;
		bool bGiftBoxNewIcon = false;

		foreach( KeyValuePair<int, MailInfo> item in m_mailbarlist )
		{
			if( item.Value.SenderUID != 0 )
			{
				if( m_mode == Mode.MailBox )
					m_mailidlist.Add( item.Key );

				if( MailManager.Instance.CheckNewMailID(item.Value) )
					bMailBoxNewIcon = true;
			}
			else if( item.Value.SenderUID == 0 )
			{
				if( m_mode == Mode.GiftBox )
					m_mailidlist.Add( item.Key );
				if( MailManager.Instance.CheckNewMailID(item.Value) )
					bGiftBoxNewIcon = true;
			}
		}

		m_giftBoxNewIcon.SetActive( bGiftBoxNewIcon );
		m_mailBoxNewIcon.SetActive( bMailBoxNewIcon );

		// Sorts in descending order. For example, [3, 10, 7] becomes [10, 7, 3].
		m_mailidlist.Sort( delegate(int x, int y) {
			return y - x;
		} );
	}

	void Update()
	{
		// The scroll reset is deferred to the next Update through this flag.
		if( resetScrollView == true )
		{
			ScrollView.ResetPosition();
			resetScrollView = false;
		}

		if( UIFriendList.CheckResetPresentPoint() == true )
		{
			MailBundleRoot.BroadcastMessage( "UpdatePresentPoint", SendMessageOptions.DontRequireReceiver );
		}
	}

	void AllOkButtonClicked( GameObject source )
	{
		if( m_mailidlist.Count > 0 )
		{
			// If either inventory check returns false, the bulk read is abandoned before any
			// dialog appears.
			if( false == PlayerData.Instance.ItemInventoryExpansionCommon() )
				return;

			if( false == PlayerData.Instance.PetInventoryExpansionCommon() )
				return;

			StartCoroutine( AllOkCoroutine() );
		}
	}
	
	public static void AddGiftPacket( OpenPresentRetPacket packet )
	{
		// Packets go to the instance's queue and are shown after a bulk read completes.
		instance.m_giftqueue.Enqueue( packet );
	}

	IEnumerator AllOkCoroutine()
	{
		bool confirm = false;
		string msg = DSUtil.OutputString( "STR_SCRIPT_FRIEND_UIADAPTORMAIL_DELETEALLMAIL", StringTableType.UI );
		yield return StartCoroutine( GALRALIX.UI.ShowDialogAndWait( UIDialog.Type.OK_CANCEL, msg, true, delegate(bool x) { confirm = x; } ) );

		if( confirm )
		{
			// The queue is emptied before the request, so only packets added after this point are
			// shown below.
			m_giftqueue.Clear();
			ReadAllMailReqPacket req = new ReadAllMailReqPacket();
			req.BeginMailUID = MailManager.Instance.m_latestmailid;
			req.EndMailUID = MailManager.Instance.m_oldestmailid;
			// The request covers the newest to oldest known UIDs. ReadSystemMail is set only on
			// the gift tab.
			req.ReadSystemMail = (m_mode == Mode.GiftBox);
			JObject ansPacket = null;
			yield return StartCoroutine( GALRALIX.Server.SendAndWait(req, delegate(JObject x) { ansPacket = x; }) );
			if( ansPacket == null )
				yield break;

			ReadAllMailRetPacket ans = ansPacket.ToObject<ReadAllMailRetPacket>();
			if( ans == null )
				yield break;

			if( ans.Result != ContentsErrorCode.SUCCESS )
			{
				string errorstr = DSUtil.OuputShareErrorString( ans.Result );
				GALRALIX.UI.ShowDialog( UIDialog.Type.OK, errorstr );
				yield break;
			}

			if( ans.EndMailUID >= 0 && ans.BeginMailUID >= 0 )
			{
				// The range is inclusive. For example, End 5 and Begin 8 visit 5, 6, 7 and 8. Only
				// mail belonging to the current tab is removed.
				for( int i = ans.EndMailUID; i < ans.BeginMailUID + 1; ++i )
				{
					MailInfo mailInfo;
					if( MailManager.Instance.m_maillist.TryGetValue( i, out mailInfo ) )
					{
						if( (m_mode == Mode.MailBox && mailInfo.SenderUID != 0) || (m_mode == Mode.GiftBox && mailInfo.SenderUID == 0) )
							MailManager.Instance.RemoveMail( i );
					}
				}

				// Each queued gift opens its own dialog, and each dialog must finish before the
				// next one starts.
				while(m_giftqueue.Count > 0)
				{
					MailManager.Instance.m_giftpacket = m_giftqueue.Dequeue();
					yield return StartCoroutine( MailManager.Instance.ShowMailDialogCoroutine( UIMailDialog.Mode.RECEIVE_GIFT ) );
				}

				// This list still holds its pre-rebuild contents here; UpdateTabList rebuilds it
				// on the next line.
				if( m_mailidlist.Count > 0 )
				{
					msg = DSUtil.OutputString( "STR_SCRIPT_DELETEALLMAIL_NOTALL", StringTableType.UI );
					GALRALIX.UI.ShowDialog( UIDialog.Type.OK, msg );
				}


				UpdateTabList();

				MailBundleRoot.WrapContent();
				Reposition();
				UpdateCount();
				resetScrollView = true;
			}
		}
	}

	void Append()
	{
		List<int> tempList = new List<int>();
		// The keys are copied first, and the loop then works over that snapshot of the manager's
		// mail keys.
		foreach( int key in MailManager.Instance.m_maillist.Keys )
		{
			tempList.Add(key);
		}
		foreach( int key in tempList )
		{
			AddMailBar( MailManager.Instance.m_maillist[key] );
		}
		UpdateTabList();
		instance.MailBundleRoot.ResetChild();
		Reposition();
		UpdateCount();
	}

	void RemoveAll()
	{
		MailBundleRoot.SortAlphabetically();
		UpdateCount();
	}

	void ResetAll()
	{
		RemoveAll();
	}

	void UpdateCount()
	{
		if( m_mode == Mode.MailBox )
		{
			// Only the mail tab shows a count, against a fixed 100. For example, 12 mails show "12
			// / 100".
			m_count.text = string.Format( "{0} / {1}", m_mailidlist.Count, 100 );
		}
		else if( m_mode == Mode.GiftBox )
		{
			m_count.text = string.Empty;
		}
	}

	void AddMailBar( MailInfo info )
	{
		// UIDs already cached are skipped, so existing entries are not refreshed here;
		// UpdateMailBar does that.
		if( m_mailbarlist.ContainsKey( info.MailUID ) )
			return;
		m_mailbarlist.Add( info.MailUID, info );
	}

	public static void DeleteMailBar( int mailid )
	{
		if( m_mailbarlist.ContainsKey( mailid ) )
		{
			m_mailbarlist.Remove( mailid );
			m_mailidlist.Remove( mailid );
			instance.MailBundleRoot.ResetChild();
			instance.UpdateCount();
		}
	}

	public static void UpdateMailBar( int mailid )
	{
		if( !m_mailbarlist.ContainsKey( mailid ) )
			return;
		// Mail the manager no longer holds is dropped from the cache instead of being updated.
		if( !MailManager.Instance.m_maillist.ContainsKey( mailid ) )
		{
			DeleteMailBar( mailid );
			return;
		}

		m_mailbarlist[mailid] = MailManager.Instance.m_maillist[mailid];
		instance.MailBundleRoot.ResetChild();
	}

	public static void Reposition()
	{
		instance.MailBundleRoot.ResetChild();
	}

	public static void ResetScrollPos()
	{
		instance.MailBundleRoot.SortAlphabetically();
	}

	public static void UpdateList()
	{
		instance.MailBundleRoot.ResetChild();
	}

	private void UpdateTabButtons()
	{
		// The active tab's button is disabled and the other is enabled.
		m_tabmailbox.isEnabled = m_mode != Mode.MailBox;
		m_tabgiftbox.isEnabled = m_mode != Mode.GiftBox;
	}

	void OnClickMailBox()
	{
		m_mode = Mode.MailBox;
		UpdateTabButtons();
		UpdateTabList();
		MailBundleRoot.WrapContent();
		Reposition();
		ResetScrollPos();
		UpdateCount();
		resetScrollView = true;
	}

	void OnClickGiftBox()
	{
		m_mode = Mode.GiftBox;
		UpdateTabButtons();
		UpdateTabList();
		MailBundleRoot.WrapContent();
		Reposition();
		ResetScrollPos();
		UpdateCount();
		resetScrollView = true;
	}
}
