/*
 * Buy confirmation window for cash-shop items. OnBuyClicked looks up the item's sale row by name
 * and branches on its cost type. "CASH" items go to the billing manager and the window closes.
 * "MAGICSTONE" items are sent to the server as a BuyCashItemReqPacket, and the reply goes to
 * BuyCashItemResultHandler. A NOT_ENOUGH_MAGICSTONE reply opens a yes/no dialog whose callback
 * opens the cash shop unless payment is locked or ended.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIWindowBuyCashItem : MonoBehaviour
{
	
	public GameObject windowBuy;
	
	public GameObject windowBuyCloseButton;
	
	public UIItemBar itemBar;
	
	private ItemData item;

	private void OnEnable ()
	{
		windowBuy.SetActive (true);
	}
	
	public void SetItemData (ItemData _item, bool bDisableMaxCount)
	{
		item = _item;

		windowBuy.SetActive (true);
		
		itemBar.SetItemData (item, bDisableMaxCount);

		itemBar.rubitOnSaleRoot.SetActive(false);
	}

	private void OnBuyClicked (GameObject source)
	{
		if (item == null) {
			return;
		}

		// 인앱결재 진행 중이면 동시에 두개 열지 못하게 함.
		if(IOS_InAppPurchaseManager.Instance.IsProcess())
			return;

		// Assumes item.Name has a row in the sale table.
		Sale_Cash_Data data = DSTableDB.Sale_Cash.rowsByNAME[item.Name];

		if("CASH" == data.COST_TYPE)
		{
			BillingMgr.Instance.Request_Buy_Item(item.Name);
			gameObject.SetActive(false);
		}
		else if("MAGICSTONE" == data.COST_TYPE)
		{
			var packet = new BuyCashItemReqPacket();
			packet.CashItemId = (int)data.ID;
			
			StartCoroutine(Server.SendAndWait(packet, (JObject AnserString) =>
			                                  {
				BuyCashItemResultHandler(AnserString);
			}));
		}
	}
	
	public void BuyCashItemResultHandler(JObject p_Packet)
	{
		var Result = p_Packet.ToObject<BuyItemResultPacket>();
		
		// The window closes before the result is checked, so the error dialogs and the success
		// sound all come after it is hidden.
		gameObject.SetActive(false);
		
		if (Result.ErrorCode != ContentsErrorCode.SUCCESS) {
			// The error code is matched by its enum name as a string.
			if("NOT_ENOUGH_MAGICSTONE" == Result.ErrorCode.ToString())
			{
				UI.ShowDialog(UIDialog.Type.YES_NO, DSUtil.OutputString("STR_CAUTION_NOT_ENOUGH_MAGICSTONE", StringTableType.UI), true, OnStoreMagicStone);
			}
			else
			{
				DSUtil.ShowShareErrorMessage(Result.ErrorCode);
			}
			return;
		}
	
		SoundMgr.Instance.PlayGUISound ("SE10_Buy_Gold");
		
		var inventory = PlayerData.Instance.ItemInventory;
		if (inventory.Count == 0)
			return;
	}

	/// <summary>
	/// Runs as the dialog callback without reading bResult, so the lock check and the shop push
	/// happen whichever button was pressed.
	/// </summary>
	void OnStoreMagicStone(bool bResult)
	{
		if(OptionData.Instance.LockPayment || OptionData.Instance.EndPayment)
		{
			UI.ShowDialog(UIDialog.Type.OK, DSStr.Get(DSStrID.STR_CAUTION_LOCK_PAYMENT_MSG), true, null);
		}
		else
		{
			UI.PushPage("ItemShop_Cash");
		}
	}
}
