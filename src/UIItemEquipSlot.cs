/*
 * Adapts one equipment slot to the item icon: it creates its icon child when first needed,
 * forwards item data to it, and sets the picture and caption that show while the slot is empty,
 * based on the slot's ItemSlotIndex.
 */
using UnityEngine;

public class UIItemEquipSlot : UIItem
{
	public GameObject		iconSlotPrefab;
	public UIAtlas			heroAtlas;
	
	UIIconSlot				iconSlot;
	ItemData				data;

	/// <summary>
	/// The one-argument form always shows the empty-slot caption.
	/// </summary>
	public void				SetItemSlotIndex(ItemSlotIndex si)
	{
		SetItemSlotIndex(si, true);
	}

	public void				SetItemSlotIndex(ItemSlotIndex si, bool showtext)
	{
		// ACC1 and ACC2 share one icon and caption, and so do all five consumable slots. A value
		// with no case leaves the name empty, which SetEmptyImage ignores.
		string emptyIconName = string.Empty;
		switch(si)
		{
		case ItemSlotIndex.PRIMARY:
			emptyIconName = "equip_MainWeapon_001";
            break;
		case ItemSlotIndex.SECONDARY:
			emptyIconName = "equip_SubWeapon_001";
            break;
		case ItemSlotIndex.UPPER:
			emptyIconName = "equip_shirt_001";
            break;
		case ItemSlotIndex.LOWER:
			emptyIconName = "equip_pants_001";
            break;
		case ItemSlotIndex.ACC1:
			emptyIconName = "equip_accessory_001";
            break;
		case ItemSlotIndex.ACC2:
			emptyIconName = "equip_accessory_001";
            break;
		case ItemSlotIndex.CONSUMABLE1:
			emptyIconName = "equip_item_001";
            break;
		case ItemSlotIndex.CONSUMABLE2:
			emptyIconName = "equip_item_001";
            break;
		case ItemSlotIndex.CONSUMABLE3:
			emptyIconName = "equip_item_001";
            break;
		case ItemSlotIndex.CONSUMABLE4:
			emptyIconName = "equip_item_001";
            break;
		case ItemSlotIndex.CONSUMABLE5:
			emptyIconName = "equip_item_001";
            break;
		}
		
		GetIconSlot().GetItemIcon().SetEmptyImage(emptyIconName);
		if(showtext)
		{
			switch(si)
			{
			case ItemSlotIndex.PRIMARY:
				// The same variable now holds a string-table key for the caption instead of an
				// icon name.
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT1";
	            break;
			case ItemSlotIndex.SECONDARY:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT2";
	            break;
			case ItemSlotIndex.UPPER:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT3";
	            break;
			case ItemSlotIndex.LOWER:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT4";
	            break;
			case ItemSlotIndex.ACC1:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT5";
	            break;
			case ItemSlotIndex.ACC2:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT5";
	            break;
			case ItemSlotIndex.CONSUMABLE1:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT6";
	            break;
			case ItemSlotIndex.CONSUMABLE2:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT6";
	            break;
			case ItemSlotIndex.CONSUMABLE3:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT6";
	            break;
			case ItemSlotIndex.CONSUMABLE4:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT6";
	            break;
			case ItemSlotIndex.CONSUMABLE5:
				emptyIconName = "STR_UI_ITEM_EMPTYSLOT6";
	            break;
			}
			GetIconSlot().GetItemIcon().SetEmptyText(emptyIconName);
		}
		else
		{
			// With showtext false the caption is cleared, so an empty slot shows only its icon.
			GetIconSlot().GetItemIcon().SetEmptyText(string.Empty);
		}
	}
	
	public override ItemData GetItemData()
	{
		return data;
	}
	
	public override void	SetItemData(ItemData _data, bool bDisableMaxCount = false)
	{
		data = _data;
		// Stores the item locally as well, so GetItemData answers without asking the icon.
		GetIconSlot().SetItemData(data, bDisableMaxCount);
	}
	
	public UIIconSlot		GetIconSlot()
	{
		// Creates the icon on first use as a child with a reset local transform; every accessor
		// goes through here, so the first call of any of them creates it.
		if(iconSlot == null)
		{
			GameObject obj = Instantiate(iconSlotPrefab) as GameObject;
			obj.transform.parent = transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			
			iconSlot = obj.GetComponent<UIIconSlot>();
		}
		return iconSlot;
	}
}
