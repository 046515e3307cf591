/*
 * Modal dialog for sending mail or gifts, confirming a deletion, showing a gift result and showing
 * a received gift. SetMode shows the window for the chosen mode and fills it. The Show coroutine
 * waits until OK, Cancel or the back button ends it, then reports the result. For the mail and
 * gift modes it also stores the typed message on MailManager. Afterwards the dialog deactivates
 * itself.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIMailDialog : MonoBehaviour
{
	public enum Mode
	{
		MAIL	= 0, 
		MAIL_DELETE = 1,
		GIFT = 2, 
		GIFT_RESULT = 3, 
		RECEIVE_GIFT = 4,
	}

	public GameObject windowMail;
	public GameObject windowGiftResult;
	public GameObject windowMailDelete;
	public GameObject windowReceiveGift;
	
	public GameObject bgModal;
	
	public GameObject GiftImageRoot;
	
	public UIInput input;
	public UILabel title;
	public UILabel presentPoint;
	public UILabel sender;

	private UIItemBar m_iteminfo;
	private UIPetBar m_petinfo;

	private Mode	mode;
	private bool	isEnd;
	private bool	result;

	/// <summary>
	/// Creates one pet bar and one item bar under GiftImageRoot. The received-gift mode switches
	/// between them.
	/// </summary>
	void Awake()
	{
		GameObject prefab = Resources.Load("UI/Prefab/PetBar") as GameObject;
		
		GameObject obj = Instantiate(prefab) as GameObject;
		obj.transform.parent = GiftImageRoot.transform;
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		m_petinfo = obj.GetComponent<UIPetBar>();

		prefab = Resources.Load("UI/Prefab/ItemBar") as GameObject;
		GameObject obj2 = (Instantiate(prefab) as GameObject);

		obj2.transform.parent = GiftImageRoot.transform;
		obj2.transform.localPosition = new Vector3( 0f, 0f, 0f );
		obj2.transform.localRotation = Quaternion.identity;
		obj2.transform.localScale = Vector3.one;
		m_iteminfo = obj2.GetComponent<UIItemBar>();
	}

	void Update()
	{
		if( GALRALIX.UI.CheckBackButton() )
		{
			// The back button counts as Cancel.
			OnCancelButtonClicked(null);
		}
	}

	public IEnumerator Show(Mode _mode, Action<bool> _result)
	{
		isEnd	= false;
		SetMode(_mode);
		bgModal.SetActive(true);

		while(!isEnd)
		{
			yield return null;
		}

		// The callback runs before m_sendmsg is updated below, so it sees the previous message.
		if(_result != null)_result(result);

		if(mode == Mode.MAIL || mode == Mode.GIFT)
		{
			// The message is cut to 25 characters first, and tabs and newlines are removed after.
			// For example, a 30-character input keeps its first 25 characters, minus any tabs and
			// newlines among them.
			if(input.value.Length > 25)
			{
				MailManager.Instance.m_sendmsg = input.value.Substring(0, 25).Replace("\t", string.Empty).Replace("\n", string.Empty);
			}
			else
			{
				MailManager.Instance.m_sendmsg = input.value.Replace("\t", string.Empty).Replace("\n", string.Empty);
			}
		}

		if( mode == Mode.GIFT_RESULT ) {
			FriendManager.Instance.UpdateFriendList( false );
		}

		gameObject.SetActive(false);
	}

	void OnOkButtonClicked(GameObject source)
	{
		result	= true;
		isEnd	= true;
	}

	void OnCancelButtonClicked(GameObject source)
	{
		result	= false;
		isEnd	= true;
	}

	public void SetMode(Mode _mode)
	{
		mode = _mode;

		// Each mode activates exactly one of the four windows. MAIL and GIFT share windowMail and
		// differ only in title.
		switch(mode)
		{
		case Mode.MAIL:
			input.value = DSUtil.OutputString( "STR_SYSTEM_DEFAULT_MESSAGE", StringTableType.NORMAL );
			windowMail.SetActive(true);
			windowGiftResult.SetActive(false);
			windowMailDelete.SetActive(false);
			windowReceiveGift.SetActive(false);
			string mailstring = DSUtil.OutputString( "STR_SCRIPT_MAIL_TITLE_MESSAGESEND", StringTableType.UI );
			title.text = mailstring;
			break;
			
		case Mode.MAIL_DELETE:
			windowMail.SetActive(false);
			windowGiftResult.SetActive(false);
			windowMailDelete.SetActive(true);
			windowReceiveGift.SetActive(false);
			break;

		case Mode.GIFT:
			input.value = DSUtil.OutputString( "STR_SYSTEM_DEFAULT_MESSAGE", StringTableType.NORMAL );
			windowMail.SetActive(true);
			windowGiftResult.SetActive(false);
			windowMailDelete.SetActive(false);
			windowReceiveGift.SetActive(false);
			string giftstring = DSUtil.OutputString( "STR_SCRIPT_MAIL_TITLE_PRESENTSEND", StringTableType.UI );
			title.text = giftstring;
			break;
			
		case Mode.GIFT_RESULT:
			UILabelFormat.Format(presentPoint, PlayerData.Instance.presentPoint, PlayerData.Instance.presentPointMax);
			windowMail.SetActive(false);
			windowGiftResult.SetActive(true);
			windowMailDelete.SetActive(false);
			windowReceiveGift.SetActive(false);
			break;
			
		case Mode.RECEIVE_GIFT:
			windowMail.SetActive(false);
			windowGiftResult.SetActive(false);
			windowMailDelete.SetActive(false);
			windowReceiveGift.SetActive(true);
			// Reads the pending gift from MailManager.m_giftpacket, which the caller sets before
			// opening this mode.
			if( MailManager.Instance.m_giftpacket.Type == DS_ServerClient.DropItemType.ITEM )
			{
				int id	= MailManager.Instance.m_giftpacket.ItemTableId;
				int cnt = MailManager.Instance.m_giftpacket.Amount;
				ItemData item = ItemData.CreateItem( id, 0, 1, 0, cnt );
				m_iteminfo.gameObject.SetActive(true);
				m_petinfo.gameObject.SetActive(false);
				m_iteminfo.SetItemData( item, true );
			}
			else if(MailManager.Instance.m_giftpacket.Type == DS_ServerClient.DropItemType.PET)
			{
				int id = MailManager.Instance.m_giftpacket.ItemTableId;
				PetData pet = PetData.Create( id );
				m_iteminfo.gameObject.SetActive(false);
				m_petinfo.gameObject.SetActive(true);
				m_petinfo.SetPetData( pet );
				m_petinfo.m_nameroot.SetActive(true);
			}
			// The sender name comes from the current mail if it is still listed, otherwise from
			// the packet. If neither applies, the label keeps its old text.
			if( MailManager.Instance.m_maillist.ContainsKey( MailManager.Instance.m_curmailid ) )
			{
				sender.text = string.Format( DSUtil.OutputString( "STR_UI_MAILBOX_GIFT_SENDER", StringTableType.UI ), DSUtil.GetServerString( MailManager.Instance.m_maillist[MailManager.Instance.m_curmailid].SenderName ) );
			}
			else if( MailManager.Instance.m_giftpacket.SenderName != null )
			{
				sender.text = string.Format( DSUtil.OutputString( "STR_UI_MAILBOX_GIFT_SENDER", StringTableType.UI ), DSUtil.GetServerString( MailManager.Instance.m_giftpacket.SenderName ) );
			}
			break;
		}
	}
}
