/*
 * Runs the cash item shop page: it fetches the open cash sales from the server into a static list
 * that outlives the page, turns the sales that are still running into item entries, and fills a
 * scrolling container with them a few per frame. Awake either starts the fetch or, when a list is
 * already cached, raises m_bInitCashList at once; Update sees that flag and rebuilds the data and
 * the UI once. Each time the page is enabled it also puts purchases behind a birth year and month
 * prompt and, for younger players, a parental agreement dialog.
 */
using DS_ServerClient;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIItemShopCash : MonoBehaviour
{
	public UIScrollView draggablePanel;

	public UIContainer container;

	public UIWindowBuyCashItem windowCashBuy;

	public static List<UIContainer> containerList = new List<UIContainer>();

	public static List<OpenSaleCashData> m_opensalelist = new List<OpenSaleCashData>();

	private static UIItemShopCash instance = null;

	private bool m_bInitCashList;

	private List<ItemData> itemlist = new List<ItemData>();

	public GameObject m_birthdlg;

	public GameObject m_confirmdlg;

	public GameObject m_agreedlg;

	public UIInput m_inputyear;

	public UIInput m_inputmonth;

	public UILabel m_birthday;

	private int year;

	private int month;

	/// <summary>
	/// Looks the component up on the "ItemShop_Cash" page on first use and caches it; returns null
	/// while that page does not exist.
	/// </summary>
	public static UIItemShopCash Instance
	{
		get
		{
			if (!instance)
			{
				UIPage page = DSSceneManager.Instance.GetPage("ItemShop_Cash");
				if (page)
				{
					instance = page.GetComponent<UIItemShopCash>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// The static sale list survives reloads of the page, so the server is only asked while the
	/// list is empty; otherwise the flag lets Update build from the cached list.
	/// </summary>
	private void Awake()
	{
		this.m_bInitCashList = false;
		if (UIItemShopCash.m_opensalelist.Count == 0)
		{
			base.StartCoroutine(this.UpdateCashList());
		}
		else
		{
			this.m_bInitCashList = true;
		}
	}

	/// <summary>
	/// Waits for the server reply; if none arrives, jObj stays null and the flag stays false, so no
	/// list is built from this fetch. A reply replaces the whole static list.
	/// </summary>
	private IEnumerator UpdateCashList()
	{
		CSPacket.OpenSaleCashDataListReqPacket req = new CSPacket.OpenSaleCashDataListReqPacket();
		req.ShopType = CashShopType.GOOGLE;
		Newtonsoft.Json.Linq.JObject jObj = null;
		yield return base.StartCoroutine(GALRALIX.Server.SendAndWait(req, delegate(Newtonsoft.Json.Linq.JObject x)
		{
			jObj = x;
		}));
		if (jObj != null)
		{
			SCPacket.OpenSaleCashDataListAnsPacket ans = jObj.ToObject<SCPacket.OpenSaleCashDataListAnsPacket>();
			UIItemShopCash.m_opensalelist = ans.OpenSaleCashDataList;
			this.m_bInitCashList = true;
		}
		yield break;
	}

	/// <summary>
	/// Without a billing manager nothing is set up. All dialogs are hidden first; a birth year
	/// below 1850, the same lower bound the input checks reject, counts as no recorded birth date
	/// and opens the birth prompt.
	/// </summary>
	private void OnEnable()
	{
		if (null == BillingMgr.Instance)
		{
			return;
		}
		BillingMgr.Instance.PreProcess();
		IOS_InAppPurchaseManager.Instance.Init();
		this.windowCashBuy.gameObject.SetActive(false);
		this.m_birthdlg.SetActive(false);
		this.m_confirmdlg.SetActive(false);
		this.m_agreedlg.SetActive(false);
		if (PlayerData.Instance.m_birthdate.Year < 1850)
		{
			this.ShowBirthDlg();
		}
		else
		{
			this.ShowAgreeDlg();
		}
	}

	private void Update()
	{
		// The flag is cleared right after starting the rebuild, so each ready list is turned into
		// UI only once.
		if (this.m_bInitCashList)
		{
			this.UpdateData();
			base.StartCoroutine(this.UpdateUI());
			this.m_bInitCashList = false;
		}
	}

	/// <summary>
	/// Age is counted by year and month only: born in month 8 of year Y and checked in month 3 of
	/// Y+20 gives num 20 and num2 -5, still under 20, so the dialog shows; from month 8 on, num2 is
	/// at least 0 and it does not.
	/// </summary>
	private void ShowAgreeDlg()
	{
		if (PlayerData.Instance.m_parentagree)
		{
			return;
		}
		int num = DateTime.Now.Year - PlayerData.Instance.m_birthdate.Year;
		int num2 = DateTime.Now.Month - PlayerData.Instance.m_birthdate.Month;
		if (num < 20 || (num == 20 && num2 < 0))
		{
			this.m_agreedlg.SetActive(true);
		}
	}

	/// <summary>
	/// Clears the purchase-in-progress flag so the next visit is not blocked in
	/// OnItemShopBarClicked.
	/// </summary>
	private void OnDisable()
	{
		IOS_InAppPurchaseManager.Instance.SetProcess(false);
		if ("ItemShop" == DSSceneManager.Instance.GetCurrentPage())
		{
			UIWindowBuyItem.IsBuyRubitCall = true;
		}
	}

	/// <summary>
	/// Expired sales are gathered first and removed after the loop, because removing inside the
	/// foreach would throw. Live sales become items from the first Sale_Cash row for their id; ids
	/// with no row are skipped but stay in the list.
	/// </summary>
	public void UpdateData()
	{
		if (null == PlayerData.Instance)
		{
			return;
		}
		this.itemlist.Clear();
		List<OpenSaleCashData> list = new List<OpenSaleCashData>();
		foreach (OpenSaleCashData current in UIItemShopCash.m_opensalelist)
		{
			if (DateTime.Now >= current.EndTime)
			{
				list.Add(current);
			}
			else
			{
				List<Sale_Cash_Data> list2 = DSTableDB.Sale_Cash.SelectByID(current.Id);
				if (list2.Count > 0)
				{
					ItemData item = ItemData.CreateItem(list2[0].NAME, 0, 1, 0, (int)list2[0].PURCHASE_AMOUNT);
					this.itemlist.Add(item);
				}
			}
		}
		foreach (OpenSaleCashData current2 in list)
		{
			UIItemShopCash.m_opensalelist.Remove(current2);
		}
	}

	/// <summary>
	/// Container slots are reused by index and new ones added only past the current count; slots
	/// beyond the data are hidden afterwards. The counter must exceed 3 before a yield, so with 10
	/// items the coroutine waits a frame after items 4 and 8.
	/// </summary>
	private IEnumerator UpdateUI()
	{
		List<ItemData> list = null;
		list = this.itemlist;
		int num = 3;
		int loopCountOnCurFrame = 0;
		int dataSize = list.Count;
		int i = 0;
		Transform targetobj = null;
		int uiSize;
		while (i < dataSize)
		{
			GameObject item = this.container.GetItem(i);
			if (!item)
			{
				item = this.container.AddItem();
			}
			item.SetActive(true);
			item.GetComponent<UIItem>().SetItemData(list[i], true);
			loopCountOnCurFrame++;
			if (loopCountOnCurFrame > num)
			{
				yield return null;
				loopCountOnCurFrame = 0;
			}
			i++;
		}
		uiSize = this.container.GetItemCount();
		while (i < uiSize)
		{
			this.container.GetItem(i).SetActive(false);
			i++;
		}
		this.draggablePanel.ResetPosition();
		if (targetobj != null)
		{
			float num2 = -targetobj.localPosition.y - this.draggablePanel.transform.localPosition.y - 200f;
			this.draggablePanel.MoveRelative(new Vector3(0f, num2, 0f));
			this.draggablePanel.Press(false);
		}
		yield break;
	}

	private void OnFilterClicked(GameObject source)
	{
		base.StartCoroutine(this.UpdateUI());
	}

	/// <summary>
	/// Ignored while a purchase is in progress; otherwise opens the buy window with the clicked
	/// slot's item.
	/// </summary>
	private void OnItemShopBarClicked(GameObject source)
	{
		if (IOS_InAppPurchaseManager.Instance.IsProcess())
		{
			return;
		}
		this.windowCashBuy.gameObject.SetActive(true);
		this.windowCashBuy.SetItemData(source.GetComponent<UIItem>().GetItemData(), true);
	}

	public void OnFilterClicked(string name)
	{
		base.StartCoroutine(this.UpdateUI());
	}

	/// <summary>
	/// The viewer page reads its title and text from static fields, so they are set before the page
	/// is pushed.
	/// </summary>
	private void OnClickLaw1()
	{
		TextAsset textAsset = ResourceMgr.Instance.LoadData("BusinessSettlementFundAct", ResourceType.TABLE) as TextAsset;
		UITextViewBoard.FileContent = textAsset.text;
		UITextViewBoard.TitleName = DSStr.Get(DSStrID.LAW1_LABEL);
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}

	private void OnClickLaw2()
	{
		TextAsset textAsset = ResourceMgr.Instance.LoadData("BusinessTransactionLaw", ResourceType.TABLE) as TextAsset;
		UITextViewBoard.TitleName = DSStr.Get(DSStrID.LAW2_LABEL);
		UITextViewBoard.FileContent = textAsset.text;
		GALRALIX.UI.PushPage("Etc_TextViewBoard");
	}

	public void ShowBirthDlg()
	{
		this.m_birthdlg.SetActive(true);
		this.m_confirmdlg.SetActive(false);
	}

	/// <summary>
	/// A failed parse leaves 0, which fails the checks. The checks reject years before 1850, future
	/// years, future months of the current year, and months outside 1 to 12.
	/// </summary>
	private void OnInputBirthday()
	{
		int.TryParse(this.m_inputyear.label.text, out this.year);
		int.TryParse(this.m_inputmonth.label.text, out this.month);
		if (this.year < 1850 || this.year > DateTime.Now.Year || (this.year == DateTime.Now.Year && this.month > DateTime.Now.Month) || this.month < 1 || this.month > 12)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_INVALID_TABLE_VALUE", StringTableType.UI), true, null);
		}
		else
		{
			this.m_birthdlg.SetActive(false);
			this.m_confirmdlg.SetActive(true);
			this.m_birthday.text = string.Format(DSUtil.OutputString("STR_UI_BIRTHDAY", StringTableType.UI), this.year, this.month);
		}
	}

	/// <summary>
	/// Leaving the birth prompt clears the page stack and goes back to the cash menu.
	/// </summary>
	private void OnCancelInput()
	{
		GALRALIX.UI.ClearAndPushPage("ItemShop_CashMenu");
	}

	private void OnCancelBirthday()
	{
		this.ShowBirthDlg();
	}

	/// <summary>
	/// Year and month are checked again because they come from the earlier input step. Starting
	/// from DateTime.MinValue, adding year-1 years and month-1 months gives the first day of month
	/// M in year Y. The request is sent without waiting; the local copy is saved with the parental
	/// agreement reset, then the agreement check runs on the new date.
	/// </summary>
	private void OnOkBirthday()
	{
		if (this.year < 1850 || this.year > DateTime.Now.Year || (this.year == DateTime.Now.Year && this.month > DateTime.Now.Month) || this.month < 1 || this.month > 12)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_INVALID_TABLE_VALUE", StringTableType.UI), true, null);
		}
		else
		{
			CSPacket.RegisterBirthDateReqPacket birthDateReq = new CSPacket.RegisterBirthDateReqPacket();
			DateTime dt = DateTime.MinValue;
			dt = dt.AddYears(this.year - 1);
			dt = dt.AddMonths(this.month - 1);
			birthDateReq.Date = dt;
			GALRALIX.Server.Send(birthDateReq, null);
			PlayerData.Instance.m_birthdate = dt;
			PlayerData.Instance.m_parentagree = false;
			PlayerData.Instance.SaveDataToFile(true);
			this.m_birthdlg.SetActive(false);
			this.m_confirmdlg.SetActive(false);
			this.ShowAgreeDlg();
		}
	}

	private void OnYesAgree()
	{
		this.m_agreedlg.SetActive(false);
		PlayerData.Instance.m_parentagree = true;
		PlayerData.Instance.SaveDataToFile(false);
	}

	/// <summary>
	/// Declining shows a message, and once it is confirmed the player is sent back to the cash
	/// menu.
	/// </summary>
	private void OnNoAgree()
	{
		this.m_agreedlg.SetActive(false);
		base.StartCoroutine(this.ShowNoAgreeMsg());
	}

	private IEnumerator ShowNoAgreeMsg()
	{
		string msg = DSUtil.OutputString("STR_CAUTION_GETPARENTAGREE", StringTableType.UI);
		yield return base.StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, msg, true, null));
		GALRALIX.UI.ClearAndPushPage("ItemShop_CashMenu");
		yield break;
	}
}
