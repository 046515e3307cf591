/*
 * Drives the item menu page: it refreshes the shop and inventory new-item badges when shown, opens
 * the sell list and refine pages, and runs inventory expansion through two confirmations.
 * Expansion passes from the click handler through a YES_NO dialog and a delayed NO_YES dialog, and
 * only then reaches PlayerData's expansion process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DropItemType = DS_ServerClient.DropItemType;

public class UIItemMenu : MonoBehaviour 
{
	public GameObject	newInventory;	
	public GameObject	newShop;
	
	void OnEnable()
	{
		if(UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
		{
			// 이미 튜토리얼이 완료된 경우에만 튜토리얼 체크합니다.
			PlayerData.Instance.CheckAllTutorial();
		}
		
		// Marks the equip panel for rebuild each time the menu opens.
		UIItemEquipPanel.pageDirty = true;
		
		// coroutine is attached on page objcet, so make sure reset to stop all downloading job before start another one.
		StopAllCoroutines();
		StartCoroutine( this.UpdateUI() );
	}
	
	private IEnumerator UpdateUI()
	{		
		// wait one frame, so that inventories can be refreshed
		if (ItemShopManager.Instance)
		{
			ItemShopManager.Instance.UpdateData();
			newShop.SetActive(ItemShopManager.Instance.IsNew());
		}

		yield return null;

		newInventory.SetActive(PlayerData.Instance.IsNewItemInInventory());

		UIBotButtons.UpdateNewIcon_Item();
		
		// The page is flagged ready only after both badges and the bottom buttons are updated.
		gameObject.GetComponent<UIPage>().isReady = true;
	}
	
	void OnItemInventory()
	{
		// Puts the select page into SELL mode and forces its rebuild before pushing it.
		UIItemSelect.m_filter = ItemSelectMode.SELL;
		UIItemSelect.m_dirty = true;
		GALRALIX.UI.PushPage("Item_Select");
	}
	
	// 아이템 인벤토리 확장관련 처리
	void OnClick_ItemInvenExpansion() {

		PlayerData.InvenExpansionResult resultType = PlayerData.Instance.InventoryExpansionIsPossibleCheck(DropItemType.ITEM, null);
		// A full inventory, in either full state, gets an OK notice and stops before any cost is
		// shown.
		if( resultType == PlayerData.InvenExpansionResult.FULL || resultType == PlayerData.InvenExpansionResult.ALL_FULL )
		{
			// 인벤토리가 꽉 차있으니 판매 쪽을 먼저 진행해달라는 메시지.
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_INVEN_FULL_CONFIRM", StringTableType.UI), true, 299 , null);
			return;
		}

		PlayerData.InvenExpansionInfo info = PlayerData.Instance.GetInventoryExpansionInfo( DropItemType.ITEM );
		
		string str = DSUtil.OutputString("STR_UI_ITEM_INVENTORY_EXPANSION", StringTableType.UI);
		// The message is formatted with capacity before, capacity after and stone cost, in that
		// order.
		string strMsg = string.Format(str, info.beforeCapacity, info.afterCapacity, info.stoneCost);
		GALRALIX.UI.ShowDialog(UIDialog.Type.YES_NO, strMsg, true, 299, new UIDialog.Callback(OnItemInvenExpansion));
	}
	
	void OnItemInvenExpansion( bool bResult )
	{
		if( bResult == true )
		{
			StartCoroutine( ItemInvenExpansionConfirmDialogCall() );
		}
	}

	IEnumerator ItemInvenExpansionConfirmDialogCall()
	{
		// The final confirmation opens after a short delay rather than from inside the first
		// dialog's callback.
		yield return new WaitForSeconds(0.05f);

		string msg = DSUtil.OutputString("STR_CAUTION_INVENTORY_EXPANSION_FINAL_CONFIRM", StringTableType.UI);
		GALRALIX.UI.ShowDialog(UIDialog.Type.NO_YES, msg, true, new UIDialog.Callback(OnItemInvenExpansionConfirmResult));
	}
	
	void OnItemInvenExpansionConfirmResult( bool bResult )
	{
		if( bResult == true )
		{
			PlayerData.Instance.ItemInventoryExpansionProcess();
		}
	}
	
	void OnItemRefine()
	{
		// Makes the inventory panel fully re-sort its content the next time it rebuilds.
		UIItemInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("ItemRefine");
	}
}
