/*
 * Runs a store purchase as a chain of progress states kept on the attached shop component,
 * switching between reports to the game server and calls to the store. Request_Buy_Item starts the
 * chain and NextStep moves it on by one state. While the object is active, Update calls
 * UpdateStep, which every few seconds resends the current state or repeats the store call. Server
 * replies and GoogleShop's store callbacks call NextStep once a step is confirmed. ClearBilling
 * and BillingErrorLog end a purchase, and every send reuses one packet.
 */
using UnityEngine;
using DS_ServerClient;
using System.IO;
using System;

#pragma warning disable 219

public class BillingMgr : MonoBehaviour {
	/// <summary>
	/// Attempts allowed per step before UpdateStep gives up; with IntervalRequestTime 3 and
	/// timeScale 1 that is about 30 × 3 = 90 seconds.
	/// </summary>
	private const int MaxRequestCount = 30;
	private const float IntervalRequestTime = 3.0f;

	static BillingMgr mInstance = null;
	public static BillingMgr Instance {
		get { return mInstance; }
	}

	ShopBase BillingShop = null;

	/// <summary>
	/// Time.time of the last attempt and the number of attempts in the current step; NextStep,
	/// ClearBilling and BillingErrorLog zero both, so each step gets a fresh budget.
	/// </summary>
	float LastRequestTime = 0.0f;
	int RequestCount = 0;

	string BillingFile = "Progress";

	/// <summary>
	/// Shared by every send; each sender overwrites the fields it needs before calling
	/// GALRALIX.Server.Send.
	/// </summary>
	DS_ServerClient.CSPacket.ChangeCashShopStateReqPacket m_ChangeCashShopPacket = new DS_ServerClient.CSPacket.ChangeCashShopStateReqPacket();
	DS_ServerClient.CashShopType m_ShopType = CashShopType.GOOGLE;
	public DS_ServerClient.CashShopType ShopType { get { return m_ShopType; } }
	public ShopBase GetBillingShop() { return BillingShop; }

	public bool IsProgress() {
		if (BillingShop == null) {
			return false;
		} else {
			if (BillingShop.ProgressState == CashProgressState.NONE) {
				return false;
			}
		}

		return true;
	}


	void Awake() {
		mInstance = this;
	}

	void OnApplicationQuit() {
		mInstance = null;
		System.GC.Collect();
	}
	
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Must run before purchases, because Update, PreProcess, Request_Buy_Item and NextStep return
	/// early until BillingShop is set. Adding the component runs GoogleShop's constructor, which
	/// registers products and store listeners and starts loading the store.
	/// </summary>
	public void Init() {
		Bridge_Android.Instance.InitAnroid();
		AndroidInAppPurchaseManager billingInstance = Singletone<AndroidInAppPurchaseManager>.instance;

		gameObject.AddComponent<GoogleShop>();
		BillingShop = gameObject.GetComponent<GoogleShop>();
	}

	// Update is called once per frame
	void Update () {
		if (BillingShop == null) {
			return;
		}

		// The connecting indicator is re-shown every frame while active; deactivating the object
		// on NONE is what stops Update.
		GALRALIX.UI.ShowConnecting(true);

		if (BillingShop.ProgressState == CashProgressState.NONE) {
			GALRALIX.UI.ShowConnecting(false);
			gameObject.SetActive(false);
			return;
		}

		UpdateStep();
	}

	public void PreProcess() {
		if (BillingShop == null) {
			return;
		}

		BillingShop.PreProcess();
	}
	
	#region Common


	/// <summary>
	/// Same reset as ClearBilling, except that the server report carries p_ErrorMessage in
	/// CashData.
	/// </summary>
	public void BillingErrorLog(bool p_SendServer, string p_ErrorMessage) {
		if (p_SendServer) {
			m_ChangeCashShopPacket.Type = BillingShop.ShopType;
			m_ChangeCashShopPacket.State = CashProgressState.NONE;
			m_ChangeCashShopPacket.CashItemId = 0;
			m_ChangeCashShopPacket.AppId = BillingShop.AppId;
			m_ChangeCashShopPacket.CashData = p_ErrorMessage;
			m_ChangeCashShopPacket.Signature = string.Empty;

			GALRALIX.Server.Send(m_ChangeCashShopPacket);	
		}

		BillingShop.ProgressState = CashProgressState.NONE;
		BillingShop.ShopResponse = string.Empty;
		BillingShop.Signature = string.Empty;

		LastRequestTime = 0.0f;
		RequestCount = 0;

		DeleteBillingLog();
		gameObject.SetActive(false);

		GALRALIX.UI.ShowConnecting(false);
	}

	/// <summary>
	/// Optionally reports state NONE with item 0 to the server, then empties the shop's progress,
	/// receipt and signature, zeroes the attempt counters and deactivates the object.
	/// </summary>
	public void ClearBilling(bool p_SendServer) {
		if (p_SendServer) {
			m_ChangeCashShopPacket.Type = BillingShop.ShopType;
			m_ChangeCashShopPacket.State = CashProgressState.NONE;
			m_ChangeCashShopPacket.CashItemId = 0;
			m_ChangeCashShopPacket.AppId = BillingShop.AppId;
			m_ChangeCashShopPacket.CashData = string.Empty;
			m_ChangeCashShopPacket.Signature = string.Empty;

			GALRALIX.Server.Send(m_ChangeCashShopPacket);	
		}

		BillingShop.ProgressState = CashProgressState.NONE;
		BillingShop.ShopResponse = string.Empty;
		BillingShop.Signature = string.Empty;

		LastRequestTime = 0.0f;
		RequestCount = 0;

		DeleteBillingLog();
		gameObject.SetActive(false);

		GALRALIX.UI.ShowConnecting(false);
	}

	// 클라이언트가 구매 요청
	public void Request_Buy_Item(string p_PurchasItem) {
		// Bad input or a purchase already under way returns silently, so only one purchase runs at
		// a time.
		if (BillingShop == null || p_PurchasItem == null || p_PurchasItem.Length < 2) {
			return;
		}

		if (BillingShop.ProgressState != DS_ServerClient.CashProgressState.NONE) {
			return;
		}

		gameObject.SetActive(true);

		// GoogleShop registers product IDs lowercased, so the store gets the lowercased name while
		// the table lookup below uses the name as passed.
		if (BillingShop.ShopType == CashShopType.GOOGLE) {
			BillingShop.PurchasItem	= p_PurchasItem.ToLower();
		} else {
			BillingShop.PurchasItem	= p_PurchasItem;
		}

		try{
			// Any exception from the Sale_Cash lookup, such as an unknown name, aborts with a
			// dialog and a local reset.
			BillingShop.TableID = (int)DSTableDB.Sale_Cash.rowsByNAME[p_PurchasItem].ID;
		}catch{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("FAILED_BUY_CASH_ITEM", StringTableType.UI), true, null);	
			ClearBilling(false);
			return;
		}

		// 구매물품(TableID) 확인요청 및 결제모듈의 초기화를 요청한다.
		if( BillingShop.Request_Purchasable_Item() == false ) {
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("FAILED_BUY_CASH_ITEM", StringTableType.UI), true, null);	
			
			ClearBilling(false);
			return;
		}

		GALRALIX.UI.ShowConnecting(true);
		// NONE advances to BUY_REQUEST_SHOP_TO_SERVER, so the next UpdateStep reports
		// BUY_REQUEST_SHOP to the server.
		NextStep(DS_ServerClient.CashProgressState.NONE);
	}

	/// <summary>
	/// Sets the state after p_ProgressState, not after the shop's current state, so callers pass
	/// the step just finished; a state without a case changes nothing. The chain ends with
	/// CONSUME_ITEM_RESPONSE_TO_SERVER, whose successor is ClearBilling.
	/// </summary>
	public void NextStep(DS_ServerClient.CashProgressState p_ProgressState) {
		if (BillingShop == null) {
			return;
		}

		// With LastRequestTime at 0, the interval test passes once Time.time exceeds 3 ×
		// timeScale, so the new step goes out on the next frame.
		RequestCount = 0;
		LastRequestTime = 0.0f;

		switch (p_ProgressState) {
		case CashProgressState.NONE:
			BillingShop.ProgressState = CashProgressState.BUY_REQUEST_SHOP_TO_SERVER;
			break;

		case CashProgressState.BUY_REQUEST_SHOP_TO_SERVER:
			BillingShop.ProgressState = CashProgressState.BUY_REQUEST_SHOP;
			break;

		case CashProgressState.BUY_REQUEST_SHOP:
			// 결제 응답전.
			BillingShop.ProgressState = CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER;
			break;

		case CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER:
			BillingShop.ProgressState = CashProgressState.CONSUME_ITEM_REQUEST_TO_SERVER;
			break;

		case CashProgressState.CONSUME_ITEM_REQUEST_TO_SERVER:
			// 소비응답전
			BillingShop.ProgressState = CashProgressState.CONSUME_ITEM_REQUEST;
			break;

		case CashProgressState.CONSUME_ITEM_REQUEST:
			BillingShop.ProgressState = CashProgressState.CONSUME_ITEM_RESPONSE_TO_SERVER;
			break;

		case CashProgressState.CONSUME_ITEM_RESPONSE_TO_SERVER:
			// 구매 최종 성공.
			ClearBilling(false);
			break;
		}

		WriteBillingLog();
	}

	/// <summary>
	/// Acts only when no purchase is in progress; CheckShopInven first loads the earliest
	/// unconsumed store purchase, if any, into the shop.
	/// </summary>
	public void CheckPreProgress(bool p_ClientOrder) {
		LoadBillingLog();

		// 초기 상태라면 이전 구매 체크
		if (BillingShop != null && BillingShop.ProgressState == CashProgressState.NONE) {
			// 이전 구매 내역이 없다면.
			if (!CheckShopInven()) {
				if (p_ClientOrder) {
					m_ChangeCashShopPacket.Type = BillingShop.ShopType;
					m_ChangeCashShopPacket.CashItemId = BillingShop.TableID;
					m_ChangeCashShopPacket.AppId = BillingShop.AppId;
					m_ChangeCashShopPacket.CashData = BillingShop.ShopResponse;
					m_ChangeCashShopPacket.Signature = BillingShop.Signature;

					GALRALIX.Server.Send(m_ChangeCashShopPacket);
				}
				gameObject.SetActive(false);
			}
			// 이전 구매 내역이 있다면.
			else {
				// A pending purchase is reported with its receipt and signature, and the object is
				// reactivated with fresh attempt counters.
				m_ChangeCashShopPacket.Type = BillingShop.ShopType;
				m_ChangeCashShopPacket.CashItemId = BillingShop.TableID;
				m_ChangeCashShopPacket.AppId = BillingShop.AppId;
				m_ChangeCashShopPacket.CashData = BillingShop.ShopResponse;
				m_ChangeCashShopPacket.Signature = BillingShop.Signature;

				GALRALIX.Server.Send(m_ChangeCashShopPacket);
				
				RequestCount = 0;
				LastRequestTime = 0.0f;

				WriteBillingLog();
				
				gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The shop's CheckShopInven empties PurchasItem when the store holds no pending purchase, so a
	/// non-empty value means one was loaded.
	/// </summary>
	public bool CheckShopInven() {
		BillingShop.CheckShopInven();

		// 구매 내용이 있으면 '구매영수증 릴레이 데이터 전송' 로그를 남긴다.
		return BillingShop.PurchasItem != string.Empty;
	}

	public void SetResponseString(string p_BillingResponse) {
		if (BillingShop == null) {
			return;
		}

		BillingShop.ShopResponse = p_BillingResponse;
	}


	public void SetServerAnswerPacket(DS_ServerClient.SCPacket.ChangeCashShopStateAnsPacket p_Packet) {
		// The ordering comparisons in this method follow the declaration order of
		// CashProgressState.
		if (p_Packet.ErrorCode != ContentsErrorCode.SUCCESS) {
			// 클라이언트에서 반복호출에 의한 오류발생시.
			if (BillingShop.ProgressState == CashProgressState.NONE && p_Packet.State == CashProgressState.CONSUME_ITEM_RESPONSE && p_Packet.ErrorCode == ContentsErrorCode.INVALID_CASH_STATE) {
				return;
			}

			// Errors for a state the client has already reached or passed are stale and ignored.
			if (p_Packet.State != CashProgressState.NONE && BillingShop.ProgressState >= p_Packet.State) {
				return;
			}
			//유유히 들어온경우
			if( p_Packet.State == CashProgressState.BUY_RESPONSE_SHOP || p_Packet.State == CashProgressState.NONE ) {
				//이미 구입한상품은
				if( p_Packet.ErrorCode == ContentsErrorCode.ALREADY_BOUGHT_CASHITEM ||
					p_Packet.ErrorCode == ContentsErrorCode.DOUBT_DUPLICATE_CASHITEM_DATA ) {
					// A purchase the server calls already bought or a suspected duplicate is still
					// consumed at the store before the reset below.
					BillingShop.Consume_Item_Request();
				}
			}
			DSUtil.ShowShareErrorMessage( p_Packet.ErrorCode );
			ClearBilling(false);
		} else {
			// 5. 클라이언트에서 구매요청 메시지를 보낼
			if (p_Packet.State == CashProgressState.BUY_RESPONSE_SHOP) {

				BillingShop.ProgressState = CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER;

				gameObject.SetActive(true);
				NextStep(DS_ServerClient.CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER);
			}
			// 게임서버에서 응답올때만 처리합니다.
			else if (p_Packet.State != CashProgressState.NONE && BillingShop.ProgressState <= p_Packet.State) {
				switch(p_Packet.State) {
				case CashProgressState.BUY_REQUEST_SHOP : NextStep(DS_ServerClient.CashProgressState.BUY_REQUEST_SHOP_TO_SERVER); break;
				case CashProgressState.BUY_RESPONSE_SHOP : NextStep(DS_ServerClient.CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER); break;
				case CashProgressState.CONSUME_ITEM_REQUEST : NextStep(DS_ServerClient.CashProgressState.CONSUME_ITEM_REQUEST_TO_SERVER); break;
				case CashProgressState.CONSUME_ITEM_RESPONSE : NextStep(DS_ServerClient.CashProgressState.CONSUME_ITEM_RESPONSE_TO_SERVER); break;
				case CashProgressState.CONSUME_ITEM_RESPONSE_TO_SERVER :break;
				}
			}
			else if (p_Packet.State == CashProgressState.NONE) {
				ClearBilling(false);
			}
		}

	}
	#endregion
	
	#region Control

	void UpdateStep() {
		if (BillingShop == null) {
			return;
		}

		// The wait scales with Time.timeScale, so at timeScale 2 an attempt comes every 6 seconds
		// of Time.time.
		if (LastRequestTime + (IntervalRequestTime * Time.timeScale) > Time.time) {
			return;
		}

		// After 30 attempts in one step, it shows an error, reports NONE to the server and resets.
		if (RequestCount >= MaxRequestCount) {
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_SCRIPT_SEVER_SERVERERROR", StringTableType.UI), true, null);
			ClearBilling(true);
			return;
		}

		RequestCount++;
		LastRequestTime = Time.time;
		// Preset so that a state without a case below sends NONE.
		m_ChangeCashShopPacket.State = CashProgressState.NONE;
		switch (BillingShop.ProgressState) {
		case DS_ServerClient.CashProgressState.BUY_REQUEST_SHOP_TO_SERVER :
			m_ChangeCashShopPacket.State = CashProgressState.BUY_REQUEST_SHOP;
			break;
			
		case DS_ServerClient.CashProgressState.BUY_REQUEST_SHOP :
			// 계속 추가로 Request_Shop을 요청하지 않도록
			BillingShop.Buy_Request_Shop();
			return;
			
		case DS_ServerClient.CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER :
			m_ChangeCashShopPacket.State = CashProgressState.BUY_RESPONSE_SHOP;
			break;
			
		case DS_ServerClient.CashProgressState.CONSUME_ITEM_REQUEST_TO_SERVER :
			m_ChangeCashShopPacket.State = CashProgressState.CONSUME_ITEM_REQUEST;
			break;
			
		case DS_ServerClient.CashProgressState.CONSUME_ITEM_REQUEST :
			// GoogleShop's version returns false, so with it the advance comes from its consume
			// callback.
			if( BillingShop.Consume_Item_Request() == true ) {
				NextStep(DS_ServerClient.CashProgressState.CONSUME_ITEM_REQUEST);
			}
			return;
			
		case DS_ServerClient.CashProgressState.CONSUME_ITEM_RESPONSE_TO_SERVER :
			m_ChangeCashShopPacket.State = CashProgressState.CONSUME_ITEM_RESPONSE;
			break;
		}
		
		
		m_ChangeCashShopPacket.Type = BillingShop.ShopType;
		m_ChangeCashShopPacket.CashItemId = BillingShop.TableID;
		m_ChangeCashShopPacket.AppId = BillingShop.AppId;
		m_ChangeCashShopPacket.CashData = BillingShop.ShopResponse;
		m_ChangeCashShopPacket.Signature = BillingShop.Signature;
		
		GALRALIX.Server.Send(m_ChangeCashShopPacket);
	}

	#endregion

	#region Log File

	void WriteBillingLog() {
		if (BillingShop == null) {
			return;
		}

		if (BillingShop.ProgressState == CashProgressState.NONE) {
			DeleteBillingLog();
			return;
		}
	}

	void LoadBillingLog() {
        string resultStr = FileUtility.readStringFromFile(BillingFile, true);

        if (resultStr == null) {
			return;
		}

		if (BillingShop.ProgressState == CashProgressState.NONE) {
			return;
		}

		// Reached only when the file read returned text and the shop is already mid-purchase.
		gameObject.SetActive(true);
	}

	void DeleteBillingLog() {
	}

	#endregion
	
}
