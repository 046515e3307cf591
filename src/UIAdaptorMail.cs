/*
 * Builds the mailbox screen's UI data from the server and handles the mail actions: opening gifts,
 * deleting mail, and composing mail or gifts. UpdateMailList pages through the mail list, then
 * writes the count, the per-mail entries and the new-mail flag under "MailBox/...". The other
 * handlers either send a packet and react to its reply, or store values under "SendMail/..." and
 * "MailBox/DeleteMail/..." for a later step to read. Most successful changes end by starting
 * UpdateMailList again, so the list is rebuilt from the server rather than edited in place.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Newtonsoft.Json.Linq;

using GALRALIX;
using DS_ServerClient;
using ErrorCode = DS_ServerClient.ContentsErrorCode;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

//!メール画面のUIデータ提供
public class UIAdaptorMail : MonoBehaviour
{
	/// <summary>
	/// Coroutine that fetches every mail page by page. The first request asks from CurrentMailUID
	/// 0, and each later request passes the UID of the last mail received. A null reply or an error
	/// result stops it before any UI data is written, and an error also shows a dialog.
	/// </summary>
	public IEnumerator UpdateMailList( )
	{
		GetMailListRetPacket ans = null;

		var req = new DS_ServerClient.CSPacket.GetMailListPacket( );
		req.CurrentMailUID = 0;

		var allMails = new List< MailInfo >( );
		int totalSize = 0;

		JObject ansPacket = null;
		// SendAndWait stores the reply in ansPacket through the callback. The nested coroutine
		// must finish before the reply is converted.
		yield return StartCoroutine(GALRALIX.Server.SendAndWait( req, x => ansPacket = x ));

		ans = ansPacket.ToObject< GetMailListRetPacket >( );

		if ( null == ans ) { yield break; }
		if ( ans.Result != ErrorCode.SUCCESS )
		{
			string msg = DSUtil.OuputShareErrorString( ans.Result );
			UIManager.Instance.ShowDialog( DSDialog.Type.OK, msg, null, true );
			yield break;
		}

		// TotalCount decides how many further pages are requested. For example, with TotalCount 25
		// and 10 mails on the first page, the loop below asks again from the 10th mail's UID.
		totalSize = ans.TotalCount;
		int lastMailID = 0;
		foreach ( var cur in ans.MailList )
		{
			allMails.Add( cur );
			lastMailID = cur.MailUID;
		}

		// Loops until the received count reaches TotalCount. An empty page ends the loop early and
		// lowers totalSize to the count actually received.
		while ( totalSize > allMails.Count )
		{
			req.CurrentMailUID = lastMailID;
			yield return StartCoroutine(GALRALIX.Server.SendAndWait( req, x => ansPacket = x ));
				
			ans = ansPacket.ToObject< GetMailListRetPacket >( );

			if ( null == ans ) { yield break; }
			if ( ans.Result != ErrorCode.SUCCESS )
			{
				string msg = DSUtil.OuputShareErrorString( ans.Result );
				UIManager.Instance.ShowDialog( DSDialog.Type.OK, msg, null, true);
				yield break;
			}

			int received = allMails.Count;
			foreach ( var cur in ans.MailList )
			{
				allMails.Add( cur );
				lastMailID = cur.MailUID;
			}
			// A page that adds nothing would otherwise repeat the same request forever.
			if ( allMails.Count == received ) { totalSize = received; break; }
		}

		// Count is the server's TotalCount, lowered to the number received when a page came back
		// empty; the loop above only exits once allMails holds at least that many.
		UIData.SetValue( "MailBox/Count", totalSize );
		// The maximum shown is the constant 100, not a value from the server.
		UIData.SetValue( "MailBox/CountMax", 100 );

		UIData listData = UIData.Get( "MailBox/List" );
		// The list node's value is the mail count; each mail goes into its own child.
		listData.SetValue( totalSize );
		bool isNew = false;
		int i = 0;
		foreach ( var cur in allMails )
		{
			// Each child path uses a three-digit index, for example i = 7 gives
			// "MailBox/List/Mail007".
			UIDataSerializer.SaveMail( cur, "MailBox/List/Mail" + string.Format( "{0:D3}", i ) );
			++i;
			if ( cur.NewMail )
			{
				// The mailbox counts as having new mail if any single mail has NewMail set.
				isNew = true;
			}
		}
		// Passes the final count to DSUtil.CutChildren for the list's game object.
		DSUtil.CutChildren( listData.gameObject, totalSize );

		UIData.SetValue( "MailBox/IsNew", isNew );
	}

	void OnTownSceneEnabled( )
	{
		StartCoroutine(UpdateMailList( ));
	}

	/// <summary>
	/// Sends one fire-and-forget ReadMailPacket for each mail currently in "MailBox/List". No reply
	/// is awaited, and the local list is not changed.
	/// </summary>
	void OnMailBoxSceneEnabled( )
	{
		// 新着フラグをクリアするリクエストを送る
		UIData listData = UIData.Get( "MailBox/List" );
		int size = listData.ChildCount( );
		for ( int i = 0; i < size; ++i )
		{
			UIData curData = listData.ChildByIndex( i );
			int mailID = curData.Child( "MailID" ).GetValueInt( );
			var readMailPacket = new ReadMailPacket( );
			readMailPacket.MailUID = mailID;

			DSServerStub.SendOneWay( readMailPacket );
		}
	}

	/// <summary>
	/// Copies the chosen receiver into "SendMail/Receiver" and clears IsGift. OnSendMail and
	/// OnSendMailRetPacket read that flag back.
	/// </summary>
	void OnCreateMail( UIData receiver )
	{
		int userID = receiver.Child( "UserID" ).GetValueInt( );
		string name = receiver.Child( "Name" ).GetValueStr( );
		UIData.SetValue( "SendMail/Receiver/UserID", userID );
		UIData.SetValue( "SendMail/Receiver/Name", name );

		UIData.SetValue( "SendMail/IsGift", false );
		UIManager.Instance.ShowDialogMail( );
	}

	/// <summary>
	/// Same as OnCreateMail, but sets IsGift to true and opens the gift dialog.
	/// </summary>
	void OnCreateGift( UIData receiver )
	{
		int userID = receiver.Child( "UserID" ).GetValueInt( );
		string name = receiver.Child( "Name" ).GetValueStr( );
		UIData.SetValue( "SendMail/Receiver/UserID", userID );
		UIData.SetValue( "SendMail/Receiver/Name", name );

		UIData.SetValue( "SendMail/IsGift", true );
		UIManager.Instance.ShowDialogGift( );
	}

	void OnSendMail( string msg )
	{
		var sendPacket = new SendMailPacket( );
		// Only the receiver's name is sent. The stored UserID is not part of the packet.
		sendPacket.ReceiverName = UIData.GetValueStr( "SendMail/Receiver/Name" );
		sendPacket.Content = msg;
		// FriendPresent comes from the IsGift flag set when the dialog was opened, not from which
		// send handler ran.
		sendPacket.FriendPresent = UIData.GetValueBool( "SendMail/IsGift" );

		GALRALIX.Server.Send( sendPacket, this.gameObject );
	}

	void OnSendGift( string msg )
	{
		var sendPacket = new SendMailPacket( );
		sendPacket.ReceiverName = UIData.GetValueStr( "SendMail/Receiver/Name" );
		sendPacket.Content = msg;
		sendPacket.FriendPresent = UIData.GetValueBool( "SendMail/IsGift" );

		GALRALIX.Server.Send( sendPacket, this.gameObject );
	}

	/// <summary>
	/// Reply to SendMailPacket. On success it updates the player's gift count from PresentPoint,
	/// with a fixed maximum of 3. It opens the gift result dialog only when the send was a gift.
	/// </summary>
	void OnSendMailRetPacket( SCPacket.SendMailRetPacket ans )
	{
		// 受け取ったエラーコードを判定
		if ( ans.ErrorCode != ErrorCode.SUCCESS )
		{
			string msg = DSUtil.OuputShareErrorString( ans.ErrorCode );
			UIManager.Instance.ShowDialog( DSDialog.Type.OK, msg, null, true );
			return;
		}

		UIData.SetValue( "Player/GiftCount", (int) ans.PresentPoint );

		UIData.SetValue( "Player/GiftCountMax", 3 );

		bool isGift = UIData.GetValueBool( "SendMail/IsGift" );
		if ( isGift )
		{
			UIManager.Instance.ShowDialogGiftResult( );
		}
	}

	/// <summary>
	/// A mail with IsPresent set and a non-zero PresentItemID is treated as an unopened gift and
	/// opened. Any other mail is stored as the delete target and the delete confirmation is shown.
	/// </summary>
	void OnMailBarClicked( UIData mail )
	{
		// ギフトがあるか
		bool isPresent = mail.Child( "IsPresent" ).GetValueBool( );
		int presentItemID = mail.Child( "PresentItemID" ).GetValueInt( );
		// メールID
		int mailID = mail.Child( "MailID" ).GetValueInt( );

		if ( isPresent && presentItemID != 0 )
		{
			string sender = mail.Child( "Name" ).GetValueStr( );
			// The sender's name is stored before the request so the gift result UI can show it.
			UIData.SetValue( "MailBox/Gift/Sender", sender );

			// ギフトを開くプロトコル送出
			var openPresentPacket = new OpenPresentPacket( );
			openPresentPacket.MailUID = mailID;

			GALRALIX.Server.Send( openPresentPacket, this.gameObject );
		}
		else
		{
			// 削除対象に登録しダイアログを表示
			UIData.SetValue( "MailBox/DeleteMail/MailID", mailID );
			UIManager.Instance.ShowDialogMailDelete( );
		}
	}

	/// <summary>
	/// Reply to OpenPresentPacket. For an item or a pet, it builds the reward object and saves it
	/// under "MailBox/Gift". Other drop types save nothing, but the mail list is still refreshed.
	/// </summary>
	void OnOpenPresentRetPacket( SCPacket.OpenPresentRetPacket ans )
	{
		// 受け取ったエラーコードを判定
		if ( ans.Result != ErrorCode.SUCCESS )
		{
			string msg = DSUtil.OuputShareErrorString( ans.Result );
			UIManager.Instance.ShowDialog( DSDialog.Type.OK, msg, null, true );
			return;
		}

		// ギフトを開いた結果を反映させてメール一覧を更新する
		if ( ans.Type == DS_ServerClient.DropItemType.ITEM )
		{
			int tableID = ans.ItemTableId;
			int expireTime = 0;
			int count = 1;
			int gradeAdd = 0;
			int level = 1;
			// The reward item is built with fixed defaults: expire time 0, count 1, no grade bonus
			// and level 1. Only the table ID comes from the reply.
			var item = ItemData.CreateItem( tableID, expireTime, count, gradeAdd, level );
			UIDataSerializer.SaveItem( item, "MailBox/Gift/Item" );
		}
		else if ( ans.Type == DS_ServerClient.DropItemType.PET )
		{
			int tableID = ans.ItemTableId;
			var item = PetData.Create( tableID );
			UIDataSerializer.SavePet( item, "MailBox/Gift/Pet" );
		}

		StartCoroutine(UpdateMailList( ));
	}

	void OnMailDelete( GameObject source )
	{
		StartCoroutine(DeleteMailCoroutine( ));
	}

	/// <summary>
	/// Deletes the mail whose ID OnMailBarClicked stored in "MailBox/DeleteMail/MailID". The list
	/// is reloaded only when the server reports success.
	/// </summary>
	IEnumerator DeleteMailCoroutine( )
	{
		int mailID = UIData.GetValueInt( "MailBox/DeleteMail/MailID" );
		DeleteMailRetPacket ans = null;

		var req = new DS_ServerClient.CSPacket.DeleteMailPacket( );
		req.MailUID = mailID;

		JObject ansPacket = null;
		yield return StartCoroutine(GALRALIX.Server.SendAndWait( req, x => ansPacket = x ));
			
		ans = ansPacket.ToObject< DeleteMailRetPacket >( );

		if ( null == ans ) { yield break; }
		if ( ans.Result != ErrorCode.SUCCESS )
		{
			string msg = DSUtil.OuputShareErrorString( ans.Result );
			UIManager.Instance.ShowDialog( DSDialog.Type.OK, msg, null, true );
			yield break;
		}

		StartCoroutine(UpdateMailList( ));
	}

	void DeleteAllMail( )
	{
		StartCoroutine(DeleteAllMailCoroutine( ));
	}

	/// <summary>
	/// Asks for confirmation, then deletes each listed mail that is not an unopened gift. It uses
	/// the same gift test as OnMailBarClicked, inverted.
	/// </summary>
	IEnumerator DeleteAllMailCoroutine( )
	{
		string msg = DSUtil.OutputString( "STR_SCRIPT_FRIEND_UIADAPTORMAIL_DELETEALLMAIL", StringTableType.UI );
		
		bool result = false;
		yield return StartCoroutine(DSDialog.Show( DSDialog.Type.OK_CANCEL, msg, true, x => result = x ));
		
		if ( ! result ) { yield break; }

		// The list is not rebuilt until after the loop, so the child count and indexes stay stable
		// while deleting.
		UIData listData = UIData.Get( "MailBox/List" );
		int size = listData.ChildCount( );
		for ( int i = 0; i < size; ++i )
		{
			UIData curData = listData.ChildByIndex( i );
			bool isPresent = curData.Child( "IsPresent" ).GetValueBool( );
			int presentItemID = curData.Child( "PresentItemID" ).GetValueInt( );
			if ( ! isPresent || presentItemID == 0 )
			{
				// メールIDを取得して削除リクエスト発行
				int mailID = curData.Child( "MailID" ).GetValueInt( );
				DeleteMailRetPacket ans = null;

				var req = new DS_ServerClient.CSPacket.DeleteMailPacket( );
				req.MailUID = mailID;

				JObject ansPacket = null;
				// Deletes are sent one at a time, each waiting for its reply. The first failure
				// stops the loop, skips the remaining mails and skips the refresh.
				yield return StartCoroutine(GALRALIX.Server.SendAndWait( req, x => ansPacket = x ));
				
				ans = ansPacket.ToObject< DeleteMailRetPacket >( );

				if ( null == ans ) { yield break; }
				if ( ans.Result != ErrorCode.SUCCESS )
				{
					msg = DSUtil.OuputShareErrorString( ans.Result );
					UIManager.Instance.ShowDialog( DSDialog.Type.OK, msg, null, true );
					yield break;
				}
			}
		}

		StartCoroutine(UpdateMailList( ));
	}
}
