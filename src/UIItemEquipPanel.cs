/*
 * Drives the equipment screen: it shows the player's equipped items, tracks which slot is
 * selected, and turns clicks into equip, unequip, consumable-slot and sell requests to the server.
 * Each click handler sets selectedSlot first and then calls UpdateUI, which redraws every slot
 * view from PlayerData and tells the inventory panel which item is selected. The equip and unequip
 * window is filled in by the click handlers, and its buttons send the request for the currently
 * selected slot. Potion changes come back through OnAnsPacket, which updates PlayerData and moves
 * the selection to the next empty consumable slot. The static page and pageDirty values make
 * Update reset the scroll view after a page change.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIItemEquipPanel : MonoBehaviour
{
	/// <summary>
	/// Slot views indexed by ItemSlotIndex. Awake gives entry i the enum value i, so the list order
	/// must match the enum order and hold at least CONSUMABLE5+1 entries.
	/// </summary>
	public List<UIItemEquipSlot>	slots = new List<UIItemEquipSlot>();
	
	public UIWindowEquipItem		windowEquip;
	public UICenterOnChild			pageRoot;
	public Transform				page0;
	public Transform				page1;
	public UILabel					classWar;
	public UILabel					classRog;
	public UILabel					classMag;
	public UIScrollView				scrollView;
	
	/// <summary>
	/// Slot the next equip or unequip applies to; the glow in UpdateUI and the target of
	/// OnEquipClicked and OnUnEquipClicked both come from it.
	/// </summary>
	ItemSlotIndex					selectedSlot = ItemSlotIndex.PRIMARY;
	
	/// <summary>
	/// Static, so every instance of the panel shares one page value; only SetPage writes it.
	/// </summary>
	static int						page;
	public static bool				pageDirty = true;

	
	void Awake()
	{
		// Binds each slot view to its enum value, which picks its empty-slot icon and caption.
		for(int i = 0; i < (int)ItemSlotIndex.CONSUMABLE5+1; ++i)
			slots[i].SetItemSlotIndex((ItemSlotIndex)i);
	}

	void OnEnable()
	{
		// Every time the panel opens it starts with PRIMARY selected and the equip window closed.
		selectedSlot = ItemSlotIndex.PRIMARY;
		windowEquip.gameObject.SetActive(false);
		
		// Registers this panel with the shared inventory panel, passing a filter that accepts
		// every item.
		UIItemInventoryPanel.Instance.Init(gameObject, InventorySlotEnable);

		UpdateUI();
	}
	
	void OnDisable()
	{
		SetPage(0);
	}
	
	void Update()
	{
		// A page change raised by SetPage, including the one from OnDisable, resets the scroll
		// view once, then the flag is cleared; page values other than 0 and 1 clear the flag
		// without a reset.
		if( pageDirty )
		{
			if( page == 0 )
			{
				scrollView.ResetPosition();
			}
			else if( page == 1 )
			{
				scrollView.ResetPosition();
			}
			pageDirty = false;
		}
	}
	
	bool InventorySlotEnable(ItemData item)
	{
		return true;
	}
	
	void UpdateClassPoints()
	{
		// Each class label shows "+ 0", since all three counters stay at zero.
		int iPointWar = 0;
		int iPointRog = 0;
		int iPointMag = 0;
		
		classWar.text = "+ " + iPointWar;
		classRog.text = "+ " + iPointRog;
		classMag.text = "+ " + iPointMag;		
	}
	
	public static void		SetPage(int _page)
	{
		page  = _page;
		pageDirty = true;
	}
	
	void					UpdateUI()
	{
		// Leaves all slot views unchanged until player data and its inventory exist.
		if(PlayerData.Instance == null || PlayerData.Instance.ItemInventory == null)
			return;
		
		for(int i = 0; i < (int)ItemSlotIndex.CONSUMABLE5+1; ++i)
		{
			slots[i].SetItemData(PlayerData.Instance.GetEquipedItem(i), false);
			// Only the slot whose index equals selectedSlot glows; the others are turned off on
			// every redraw.
			slots[i].GetIconSlot().SetGlow(i == (int)selectedSlot);
		}
		
		ItemData primItem = PlayerData.Instance.GetEquipedItem(ItemSlotIndex.PRIMARY);
		// A two-handed primary weapon is shown again in the secondary slot and that slot is greyed
		// out; otherwise the secondary slot is re-enabled, so the greying never lingers after the
		// weapon changes.
		if(primItem != null && primItem.ItemCategory == ItemCategory.TWOHAND)
		{
			slots[(int)ItemSlotIndex.SECONDARY].SetItemData(primItem, false);
			slots[(int)ItemSlotIndex.SECONDARY].GetIconSlot().SetDisable(true);
		}
		else
		{
			slots[(int)ItemSlotIndex.SECONDARY].GetIconSlot().SetDisable(false);
		}
		
		// Passes the selected slot's item, possibly null, to the inventory panel only when the
		// selection is a real slot index.
		if( (int)ItemSlotIndex.PRIMARY <= (int)selectedSlot && (int)selectedSlot <= (int)ItemSlotIndex.CONSUMABLE5 )
		{
			ItemData itemdata = slots[(int)selectedSlot].GetIconSlot().GetItemData();
			UIItemInventoryPanel.Instance.SetSelectedSlot(itemdata);
		}
		
		UpdateClassPoints();
	}
	
	/// <summary>
	/// Finds the slot holding an equipped item by matching UniqueId against the panel's slot views,
	/// not PlayerData. The scan runs in ascending index order, so a two-handed weapon that appears
	/// in both PRIMARY and SECONDARY resolves to PRIMARY. It returns NONE for unequipped items or
	/// when no view matches.
	/// </summary>
	ItemSlotIndex			GetEquipedSlot(ItemData item)
	{
		if(item.IsEquiped() == false)
			return ItemSlotIndex.NONE;

		for(int i = 0; i < (int)ItemSlotIndex.CONSUMABLE5+1; ++i)
		{
			ItemData itemdata = slots[i].GetItemData();
			if(itemdata != null && itemdata.UniqueId == item.UniqueId)
			{
				return (ItemSlotIndex)i;
			}
		}
		
		return ItemSlotIndex.NONE;
	}
	
	
	void					OnInventorySlotClicked(GameObject source)
	{
		ItemData itemData = source.GetComponent<UIItem>().GetItemData();
		
		if(itemData != null)
		{
			if(itemData.IsEquiped())
			{
				// An equipped item that no slot view shows yields NONE, and then nothing happens
				// at all.
				ItemSlotIndex slot = GetEquipedSlot(itemData);
				
				if(slot != ItemSlotIndex.NONE)
				{
					selectedSlot = slot;
					
					UpdateUI();
					
					windowEquip.mode = UIWindowEquipItem.Mode.UNEQUIP;
					windowEquip.item = itemData;
					windowEquip.gameObject.SetActive(true);
				}
			}
			else
			{
				// The target slot is picked before the window opens so that the glow, and later
				// OnEquipClicked, use it.
				selectedSlot = FindEquipTarget(itemData);
				UpdateUI();				
				// 장착 가능 한 장비
				windowEquip.mode = UIWindowEquipItem.Mode.EQUIP;
				windowEquip.item = itemData;
				
				DS_ServerClient.ConsumeItemEquipType dummyslot;
				// Only the equip type is kept for the window; the consumable slot output is thrown
				// away here and worked out again in OnEquipClicked.
				DSUtil.SlotIndexToEquipType(selectedSlot, out windowEquip.equipTarget, out dummyslot);
				windowEquip.gameObject.SetActive(true);
			}
		}
	}
	
	void					OnDisabledInventorySlotClicked(GameObject source)
	{
		ItemData itemData = source.GetComponent<UIItem>().GetItemData();
		
		if(itemData != null)
		{
			// An item from a disabled inventory slot opens the window in NONE mode, which shows
			// the item without offering equip or unequip.
			windowEquip.mode = UIWindowEquipItem.Mode.NONE;
			windowEquip.item = itemData;
			windowEquip.gameObject.SetActive(true);
		}
	}
	
	void					OnEquipClicked(GameObject source)
	{
		ItemData itemData = source.GetComponent<UIItem>().GetItemData();
		
		if(itemData != null)
		{
			// 장비 장착
			windowEquip.gameObject.SetActive(false);
			
			ItemEquipType equipType;
			ConsumeItemEquipType dummyslot;
			// Relies on selectedSlot having been set by OnInventorySlotClicked; it converts that
			// one slot into both an equipment part and a consumable slot, and each branch uses
			// only the one it needs.
			DSUtil.SlotIndexToEquipType(selectedSlot, out equipType, out dummyslot);
			
			if(itemData.ItemCategory == ItemCategory.POTION)
			{
				ChangeUsableItemSlotPacket packet = new ChangeUsableItemSlotPacket();
				packet.ItemUniqueId = (int)itemData.UniqueId;
				packet.Slot = dummyslot;

				// Potion slot changes send this GameObject with the packet; OnAnsPacket handles
				// the matching result. The equip request below does not send it.
				GALRALIX.Server.Send(packet, this.gameObject);
				SetPage(1);
			}
			else
			{
				RequestEquipItemPacket packet = new RequestEquipItemPacket();
				packet.UniqueId = (int)itemData.UniqueId;
				packet.Part = equipType;

				GALRALIX.Server.Send(packet);
				SetPage(0);
			}
		}
	}
	
	void					OnAnsPacket(DS_Client_Network.Network.Session.RecvPacket ans)
	{
		switch( (PacketIdEnum)ans.ID )
		{
		case PacketIdEnum.SC_ChangeUsableItemSlotResultId:
			{
				ChangeUsableItemSlotResultPacket result = ans.PacketObject.ToObject<ChangeUsableItemSlotResultPacket>();
				if( result.ErrorCode == ContentsErrorCode.SUCCESS )
				{
					// A result UniqueId of 0 means the slot was emptied, matching the 0 sent by
					// the unequip paths; any other id places that item in the slot.
					if( result.ItemUniqueId == 0 ){
						PlayerData.Instance.DisarmEquipConsumeItemSolt( result.Slot );
					}
					else {
						PlayerData.Instance.SetEquipConsumeItem( result.ItemUniqueId, result.Slot );
					}
					PlayerData.Instance.SaveDataToFile(false);
					// After a success the selection moves to the first empty consumable slot, so
					// the next potion goes there. If every slot is full, the selection stays where
					// it is.
					selectedSlot = FindEmptyConsumableSlot();
					UpdateUI();
				}
				else
				{
					string strMsg = DSUtil.OuputShareErrorString(result.ErrorCode);
					GALRALIX.UI.ShowDialog( UIDialog.Type.OK, strMsg );
				}
			}
			break;
		default:
			// Any other packet id reaching this handler is shown to the user as a raw number in an
			// OK dialog.
			GALRALIX.UI.ShowDialog( UIDialog.Type.OK, string.Format("{0}", ans.ID) );
			break;
		}
	}
	
	ItemSlotIndex			FindEmptyConsumableSlot()
	{
		// Without player data there is nothing to check, so the current selection is kept.
		if( !PlayerData.Instance )
			return selectedSlot;

		ItemData slot1Item = PlayerData.Instance.GetEquipedConsumeItemInfo( ConsumeItemEquipType.SLOT_1 );
		ItemData slot2Item = PlayerData.Instance.GetEquipedConsumeItemInfo( ConsumeItemEquipType.SLOT_2 );
		ItemData slot3Item = PlayerData.Instance.GetEquipedConsumeItemInfo( ConsumeItemEquipType.SLOT_3 );
		ItemData slot4Item = PlayerData.Instance.GetEquipedConsumeItemInfo( ConsumeItemEquipType.SLOT_4 );
		ItemData slot5Item = PlayerData.Instance.GetEquipedConsumeItemInfo( ConsumeItemEquipType.SLOT_5 );
		
		// Checks slots 1 to 5 in order; for example, with slots 1 and 2 filled and 3 empty, the
		// result is CONSUMABLE3.
		if( slot1Item == null )
			return ItemSlotIndex.CONSUMABLE1;
		if( slot2Item == null )
			return ItemSlotIndex.CONSUMABLE2;
		if( slot3Item == null )
			return ItemSlotIndex.CONSUMABLE3;
		if( slot4Item == null )
			return ItemSlotIndex.CONSUMABLE4;
		if( slot5Item == null )
			return ItemSlotIndex.CONSUMABLE5;
		
		return selectedSlot;
	}
	
	void					OnUnEquipClicked(GameObject source)
	{
		ItemData itemData = source.GetComponent<UIItem>().GetItemData();
		
		if(itemData != null)
		{
			windowEquip.gameObject.SetActive(false);
			
			if(itemData.ItemCategory == ItemCategory.POTION)
			{
				ItemEquipType equipType;
				ConsumeItemEquipType slot;
				DSUtil.SlotIndexToEquipType(selectedSlot, out equipType, out slot);
							
				ChangeUsableItemSlotPacket packet = new ChangeUsableItemSlotPacket();
				// A UniqueId of 0 asks the server to empty the consumable slot derived from
				// selectedSlot.
				packet.ItemUniqueId = 0;
				packet.Slot = slot;
				
				GALRALIX.Server.Send(packet, this.gameObject);
				SetPage(1);
			}
			else
			{
				RequestEquipItemPacket packet = new RequestEquipItemPacket();
				// Non-potion items are unequipped from the part the item reports for itself, not
				// from selectedSlot, again with UniqueId 0.
				packet.Part = itemData.GetEquipedSlot();
				packet.UniqueId = 0;
				
				GALRALIX.Server.Send(packet);
				SetPage(0);
			}
		}
	}
	
	void					OnSellClicked(GameObject source)
	{
		ItemData itemData = source.GetComponent<UIItem>().GetItemData();

		if(itemData != null)
		{
			// Equipped items, in either the equipment or the consumable slots, are refused with an
			// error dialog and never reach the sell request.
			if(PlayerData.Instance.IsEquipConsumeItem((int)itemData.UniqueId) ||
				PlayerData.Instance.IsEquipItem((int)itemData.UniqueId) )
			{
				string msg = DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_SELL_EQUIPED_ITEM);
				GALRALIX.UI.ShowDialog( UIDialog.Type.OK, msg );
				return;
			}

			// Items above grade 0, and COLLECT items, need a confirmation dialog; everything else
			// sells at once.
			if((int)(itemData.ItemGrade) > 0 || // 일반 장비 제외
				itemData.ItemCategory == DS_ServerClient.ItemCategory.COLLECT // 초상화
				)
			{
				StartCoroutine( ConfirmSellItem(itemData) );
			}
			else
			{
				SellItem(itemData);
			}
		}
	}
	
	IEnumerator				ConfirmSellItem(ItemData item)
	{
		bool confirm = false;
		string msg = DSUtil.OutputString("STR_UI_COMMON_WINDOWSELLCONFIRM_CONTENT", StringTableType.UI);

		// Waits for the OK/CANCEL dialog; the callback writes the choice into confirm, and cancel
		// ends the coroutine without selling.
		yield return StartCoroutine( GALRALIX.UI.ShowDialogAndWait( UIDialog.Type.OK_CANCEL, msg, true, delegate(bool x){confirm = x;} ) );
		if( !confirm )
			yield break;
		
		SellItem(item);
	}
	
	void					SellItem(ItemData item)
	{
		SellItemPacket packet = new SellItemPacket();
		// Sends a list with a single id; the local data is not changed here.
		packet.ItemUniqueIdList = new List<int>();
		packet.ItemUniqueIdList.Add((int)item.UniqueId);
		
		GALRALIX.Server.Send(packet);
		
		windowEquip.gameObject.SetActive(false);
	}
	
	void					OnEquipSlotClicked(GameObject source)
	{
		// Matches the clicked object against the slot views in list order; a source that is not
		// one of the first eleven views keeps the old selection but still redraws.
		if(source == slots[0].gameObject)
			selectedSlot = ItemSlotIndex.PRIMARY;
		else if(source == slots[1].gameObject)
			selectedSlot = ItemSlotIndex.SECONDARY;
		else if(source == slots[2].gameObject)
			selectedSlot = ItemSlotIndex.UPPER;
		else if(source == slots[3].gameObject)
			selectedSlot = ItemSlotIndex.LOWER;
		else if(source == slots[4].gameObject)
			selectedSlot = ItemSlotIndex.ACC1;
		else if(source == slots[5].gameObject)
			selectedSlot = ItemSlotIndex.ACC2;
		else if(source == slots[6].gameObject)
			selectedSlot = ItemSlotIndex.CONSUMABLE1;
		else if(source == slots[7].gameObject)
			selectedSlot = ItemSlotIndex.CONSUMABLE2;
		else if(source == slots[8].gameObject)
			selectedSlot = ItemSlotIndex.CONSUMABLE3;
		else if(source == slots[9].gameObject)
			selectedSlot = ItemSlotIndex.CONSUMABLE4;
		else if(source == slots[10].gameObject)
			selectedSlot = ItemSlotIndex.CONSUMABLE5;

		UpdateUI();
	}
	
	void					OnEquipSlotDoubleClicked(GameObject source)
	{
		// Double clicks are matched by GameObject name instead of by reference, so slot views must
		// be named EquipSlot0 to EquipSlot10; an unknown name keeps the current selection.
		switch(source.name)
		{
		case "EquipSlot0":
			selectedSlot = ItemSlotIndex.PRIMARY;
			break;
		case "EquipSlot1":
			selectedSlot = ItemSlotIndex.SECONDARY;
			break;
		case "EquipSlot2":
			selectedSlot = ItemSlotIndex.UPPER;
			break;
		case "EquipSlot3":
			selectedSlot = ItemSlotIndex.LOWER;
			break;
		case "EquipSlot4":
			selectedSlot = ItemSlotIndex.ACC1;
			break;
		case "EquipSlot5":
			selectedSlot = ItemSlotIndex.ACC2;
			break;
		case "EquipSlot6":
			selectedSlot = ItemSlotIndex.CONSUMABLE1;
			break;
		case "EquipSlot7":
			selectedSlot = ItemSlotIndex.CONSUMABLE2;
			break;
		case "EquipSlot8":
			selectedSlot = ItemSlotIndex.CONSUMABLE3;
			break;
		case "EquipSlot9":
			selectedSlot = ItemSlotIndex.CONSUMABLE4;
			break;
		case "EquipSlot10":
			selectedSlot = ItemSlotIndex.CONSUMABLE5;
			break;
		}
		
		UpdateUI();
		
		// Double-clicking a filled slot unequips it right away, with no window and no page change,
		// using the same packets as OnUnEquipClicked.
		ItemData itemData = slots[(int)selectedSlot].GetItemData();
		
		if(itemData != null)
		{
			if(itemData.ItemCategory == ItemCategory.POTION)
			{
				ItemEquipType equipType;
				ConsumeItemEquipType slot;
				DSUtil.SlotIndexToEquipType(selectedSlot, out equipType, out slot);
				
				ChangeUsableItemSlotPacket packet = new ChangeUsableItemSlotPacket();
				packet.ItemUniqueId = 0;
				packet.Slot = slot;
				
				GALRALIX.Server.Send(packet, this.gameObject);
			}
			else
			{
				RequestEquipItemPacket packet = new RequestEquipItemPacket();
				packet.Part = itemData.GetEquipedSlot();
				packet.UniqueId = 0;
				
				GALRALIX.Server.Send(packet);
			}
		}
	}

	/// <summary>
	/// Chooses the slot an unequipped item would go into. Weapons that fit both hands keep a
	/// PRIMARY or SECONDARY selection, and go to PRIMARY in any other case. Chest and leggings have
	/// fixed slots. Accessories and consumables keep a selection already in their group, then take
	/// the first empty slot, then fall back to the first slot. Example: an accessory with ACC1
	/// filled, ACC2 empty and PRIMARY selected returns ACC2.
	/// </summary>
	ItemSlotIndex			FindEquipTarget(ItemData item)
	{
		bool isPrimary = PlayerData.Instance.IsEquipment(ItemEquipType.PRIMARY, item.ItemCategory, item.ItemEquipSlotType);
		bool isSecondary = PlayerData.Instance.IsEquipment(ItemEquipType.SECONDARY, item.ItemCategory, item.ItemEquipSlotType);
		
		if(isPrimary == true && isSecondary == false)
			return ItemSlotIndex.PRIMARY;
		if(isPrimary == false && isSecondary == true)
			return ItemSlotIndex.SECONDARY;
		if(isPrimary == true && isSecondary == true)
		{
			if(selectedSlot == ItemSlotIndex.PRIMARY)
				return ItemSlotIndex.PRIMARY;
			else if(selectedSlot == ItemSlotIndex.SECONDARY)
				return ItemSlotIndex.SECONDARY;
			else
				return ItemSlotIndex.PRIMARY;
		}

		bool isUpper = PlayerData.Instance.IsEquipment(ItemEquipType.CHEST, item.ItemCategory, item.ItemEquipSlotType);
		if(isUpper == true)
		{
			return ItemSlotIndex.UPPER;
		}
		
		bool isLower = PlayerData.Instance.IsEquipment(ItemEquipType.LEGGINGS, item.ItemCategory, item.ItemEquipSlotType);
		if(isLower == true)
		{
			return ItemSlotIndex.LOWER;
		}
		
		bool isAcc = PlayerData.Instance.IsEquipment(ItemEquipType.ACCESSORIES1, item.ItemCategory, item.ItemEquipSlotType);
		if(isAcc == true)
		{
			if(selectedSlot == ItemSlotIndex.ACC1 || selectedSlot == ItemSlotIndex.ACC2)
				return selectedSlot;
			else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.ACC1) == null)
				return ItemSlotIndex.ACC1;
			else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.ACC2) == null)
				return ItemSlotIndex.ACC2;
			else
				return ItemSlotIndex.ACC1;
		}

		// else consumable
		if(selectedSlot == ItemSlotIndex.CONSUMABLE1 ||
			selectedSlot == ItemSlotIndex.CONSUMABLE2 ||
			selectedSlot == ItemSlotIndex.CONSUMABLE3 ||
			selectedSlot == ItemSlotIndex.CONSUMABLE4 ||
			selectedSlot == ItemSlotIndex.CONSUMABLE5)
			return selectedSlot;
		else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.CONSUMABLE1) == null)
			return ItemSlotIndex.CONSUMABLE1;
		else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.CONSUMABLE2) == null)
			return ItemSlotIndex.CONSUMABLE2;
		else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.CONSUMABLE3) == null)
			return ItemSlotIndex.CONSUMABLE3;
		else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.CONSUMABLE4) == null)
			return ItemSlotIndex.CONSUMABLE4;
		else if(PlayerData.Instance.GetEquipedItem(ItemSlotIndex.CONSUMABLE5) == null)
			return ItemSlotIndex.CONSUMABLE5;
		else
			return ItemSlotIndex.CONSUMABLE1;
	}
	
	void					OnUserDataChanged(UserData data)
	{
		// Any change to user data triggers a full redraw.
		UpdateUI();
	}
}
