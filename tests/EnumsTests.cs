/*
 * Drives BillingMgr's cash purchase state machine directly, with no network. NextStep stands for a
 * step the client finishes, and SetServerAnswerPacket for an answer from the server. After each
 * call the shop's ProgressState is checked, including late answers for earlier steps that carry an
 * error code.
 */
using System.IO;
using DS_ServerClient;
using DS_ServerClient.SCPacket;
using UnityEngine;
using Xunit;

public class EnumsTests
{
	// A cash purchase walks CashProgressState in order; answers for steps already passed are dropped.
	[Fact]
	public void BillingStepsThroughPurchaseInOrderAndDropsStaleAnswers()
	{
		string dir = Directory.CreateTempSubdirectory("enums-billing").FullName;
		EngineHost.Init(dir, Path.Combine(dir, "persistent"));
		DSTableDB.Sale_Cash = new Sale_Cash_Table();
		BillingMgr mgr = new GameObject("BillingMgr").AddComponent<BillingMgr>();
		mgr.Init();
		ShopBase shop = mgr.GetBillingShop();

		mgr.NextStep(CashProgressState.NONE);
		Assert.Equal(CashProgressState.BUY_REQUEST_SHOP_TO_SERVER, shop.ProgressState);
		mgr.SetServerAnswerPacket(new ChangeCashShopStateAnsPacket { State = CashProgressState.BUY_REQUEST_SHOP });
		Assert.Equal(CashProgressState.BUY_REQUEST_SHOP, shop.ProgressState);
		mgr.NextStep(CashProgressState.BUY_REQUEST_SHOP);
		Assert.Equal(CashProgressState.BUY_RESPONSE_SHOP_TO_SERVER, shop.ProgressState);
		// The BUY_RESPONSE_SHOP answer moves the shop straight on to
		// CONSUME_ITEM_REQUEST_TO_SERVER with no NextStep call in between.
		mgr.SetServerAnswerPacket(new ChangeCashShopStateAnsPacket { State = CashProgressState.BUY_RESPONSE_SHOP });
		Assert.Equal(CashProgressState.CONSUME_ITEM_REQUEST_TO_SERVER, shop.ProgressState);

		mgr.SetServerAnswerPacket(new ChangeCashShopStateAnsPacket { State = CashProgressState.BUY_REQUEST_SHOP });
		// Even an answer that carries INVALID_CASH_STATE for a passed step leaves the state
		// unchanged.
		mgr.SetServerAnswerPacket(new ChangeCashShopStateAnsPacket { State = CashProgressState.BUY_REQUEST_SHOP, ErrorCode = ContentsErrorCode.INVALID_CASH_STATE });
		Assert.Equal(CashProgressState.CONSUME_ITEM_REQUEST_TO_SERVER, shop.ProgressState);

		mgr.SetServerAnswerPacket(new ChangeCashShopStateAnsPacket { State = CashProgressState.CONSUME_ITEM_REQUEST });
		Assert.Equal(CashProgressState.CONSUME_ITEM_REQUEST, shop.ProgressState);
		mgr.NextStep(CashProgressState.CONSUME_ITEM_REQUEST);
		Assert.Equal(CashProgressState.CONSUME_ITEM_RESPONSE_TO_SERVER, shop.ProgressState);
	}
}
