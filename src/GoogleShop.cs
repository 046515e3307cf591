/*
 * Links the shared shop fields to AndroidInAppPurchaseManager. The constructor registers
 * CASH-priced GOOGLE products under lowercased names, subscribes to purchase, consume and setup
 * events, and loads the store. When setup succeeds, it requests product details; their success
 * sets the shared _isInited flag and has BillingMgr check for an unconsumed purchase. Store calls
 * return false, and results arrive through the callbacks, which save the receipt, package name and
 * signature and call NextStep only when the matching state is current.
 */
using DS_ServerClient;
using UnityEngine;

#pragma warning disable 219

public class GoogleShop : ShopBase {
	static int RetriveProductsCount = 0;

	/// <summary>
	/// Allow one reconnect per failure streak; success or a second failure resets them.
	/// </summary>
	int PurchaseRepeatCount = 0;
	int ConsumeRepeatCount = 0;

	public GoogleShop() {
		ShopType = CashShopType.GOOGLE;

		foreach (var item in DSTableDB.Sale_Cash.SelectBySTORE_TYPE("GOOGLE")) {
			if (item.COST_TYPE == "CASH")	Singletone<AndroidInAppPurchaseManager>.instance.addProduct(item.NAME.ToLower()); 
		}

		/* 구매되었을때 이벤트 핸들러*/
		Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		/* 소비되었을때 이벤트 핸들러 */
		Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		/* 스토어(구글 플레이-Billing) 연결 초기화 완료 되었을대 발생 */
		Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		
		Singletone<AndroidInAppPurchaseManager>.instance.loadStore();
	}

	public override void PreProcess() {
		if (!isInited) {
			Singletone<AndroidInAppPurchaseManager>.instance.loadStore();
		}
	}

	#region 연관 프로그래밍 함수

	/// <summary>
	/// While the store is not ready, this starts loading and reports failure, so the buy attempt
	/// ends with a dialog.
	/// </summary>
	public override bool Request_Purchasable_Item() {
		if (!isInited) {
			Singletone<AndroidInAppPurchaseManager>.instance.loadStore();
			return false;
		}

		return Singletone<AndroidInAppPurchaseManager>.instance.IsRegistedProduct(PurchasItem);
	}

	public override bool Buy_Request_Shop() {
		Singletone<AndroidInAppPurchaseManager>.instance.purchase(PurchasItem);
		return false;
	}

	public override bool Consume_Item_Request() {
		Singletone<AndroidInAppPurchaseManager>.instance.consume(PurchasItem);
		return false;
	}

	public override bool Request_ShopInventory() {
		Singletone<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
		return false;
	}

	/// <summary>
	/// Copies the first inventory purchase, looking its SKU up uppercased, and always leaves the
	/// state NONE for CheckPreProgress to decide. The entry is then removed from the list, even
	/// when the lookup fails, so the next call sees the next purchase.
	/// </summary>
	public override void CheckShopInven() {
		System.Collections.Generic.List<GooglePurchase> AndroidShopInven = Singletone<AndroidInAppPurchaseManager>.instance.inventory.purchases;

		if (AndroidShopInven.Count == 0) {
			TableID = 0;
			PurchasItem = string.Empty;
			ShopResponse = string.Empty;
			Signature = string.Empty;
			ProgressState = CashProgressState.NONE;
			return;
		}

		try {
			TableID = (int)DSTableDB.Sale_Cash.rowsByNAME[AndroidShopInven[0].SKU.ToUpper()].ID;
			PurchasItem = AndroidShopInven[0].SKU;
			AppId = AndroidShopInven[0].packageName;
			ShopResponse = AndroidShopInven[0].OriginalJson;
			Signature = AndroidShopInven[0].Signature;
			ProgressState = DS_ServerClient.CashProgressState.NONE;
		} catch {
			TableID = 0;
			PurchasItem = string.Empty;
			ShopResponse = string.Empty;
			ProgressState = DS_ServerClient.CashProgressState.NONE;
		}

		AndroidShopInven.Remove(AndroidShopInven[0]);
	}
	#endregion

	#region IAB_Handler
	private void OnProductPurchased(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
			PurchaseRepeatCount = 0;

			AppId = result.purchase.packageName;
			ShopResponse = result.purchase.OriginalJson;
			Signature = result.purchase.Signature;

			//구매완료시
			if (ProgressState == CashProgressState.BUY_REQUEST_SHOP) {
				BillingMgr.Instance.NextStep(CashProgressState.BUY_REQUEST_SHOP);
			}
		} else {
			//error 
			if (ProgressState != CashProgressState.BUY_REQUEST_SHOP) {
				return;
			}

			// On a first failure with response -1008, the purchase is reported and reset, and the
			// store is reloaded with the setup listener subscribed again; any other failure is
			// reported and reset with a dialog.
			if (PurchaseRepeatCount == 0 && result.response == -1008) {
				//repeat
				PurchaseRepeatCount++;

				BillingMgr.Instance.BillingErrorLog(true, string.Format("response : {0}, Messgae : {1}", result.response, result.message));
				Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
				Singletone<AndroidInAppPurchaseManager>.instance.loadStore();

			} else {
				PurchaseRepeatCount = 0;

				BillingMgr.Instance.BillingErrorLog(true, string.Format("response : {0}, Messgae : {1}", result.response, result.message));
				GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_SCRIPT_SEVER_SERVERERROR", StringTableType.UI), true, null);
			}
		}

	}

	private void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if (result.isSuccess) {
			ConsumeRepeatCount = 0;

			if (ProgressState == CashProgressState.NONE) {
				return;
			}

			AppId = result.purchase.packageName;
			ShopResponse = result.purchase.OriginalJson;
			Signature = result.purchase.Signature;
			
			// 소비시 
			if (ProgressState == CashProgressState.CONSUME_ITEM_REQUEST) {
				BillingMgr.Instance.NextStep(CashProgressState.CONSUME_ITEM_REQUEST);
			}
			
		} else {

			if (ProgressState != CashProgressState.CONSUME_ITEM_REQUEST) {
				return;
			}
			
			//이미 소비된 경우
			if (ConsumeRepeatCount == 0 && result.response == -1008) {
				//repeat
				ConsumeRepeatCount++;

				BillingMgr.Instance.BillingErrorLog(true, string.Format("response : {0}, Messgae : {1}", result.response, result.message));
				Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
				Singletone<AndroidInAppPurchaseManager>.instance.loadStore();

			} else {
				ConsumeRepeatCount = 0;

				BillingMgr.Instance.BillingErrorLog(true, string.Format("response : {0}, Messgae : {1}", result.response, result.message));
				GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_SCRIPT_SEVER_SERVERERROR", StringTableType.UI), true, null);
			}
		}


	}

	private void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		// The listener unsubscribes itself, so each re-subscription handles one setup event.
		Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);

		if (result.isSuccess) {
			Singletone<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			Singletone<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		}
	}

	private void OnRetriveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;

		if (result.isSuccess) {
			_isInited = true;
			Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
			BillingMgr.Instance.CheckPreProgress(true);

		} else {
			// The counter is static, so failures add up across instances: the first three retry,
			// and the fourth unsubscribes and reports.
			RetriveProductsCount++;
			if (RetriveProductsCount > 3) {
				Singletone<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);

				BillingMgr.Instance.BillingErrorLog(true, string.Format("response : {0}, Messgae : {1}", result.response, result.message));
			} else {
				Singletone<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			}
		}
	}
	#endregion
}
