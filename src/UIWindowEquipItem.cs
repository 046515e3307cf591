/*
 * Item detail popup for equipping, unequipping or selling. Each time it is enabled, UpdateUI sets
 * the buttons from mode and the item, and finds the item currently worn in the relevant slot to
 * show beside it. For non-potions it also writes the stat difference the action would make into
 * PlayerInfo.statAdd and sets the dirty flag. OnDisable clears that difference again. item, mode
 * and equipTarget are read on enable, so they must be set before the window is activated.
 */
using GALRALIX;
using DS_ServerClient;
using UnityEngine;

public class UIWindowEquipItem : MonoBehaviour
{
	
	public UIButton buttonSell;
	
	public UIButton buttonEquip;
	
	public UIButton buttonUnEquip;
	
	public UIItemBar itemUI;
	
	public UIItemBar itemBarEquiped;
	
	public GameObject windowEquiped;
	
	public GameObject windowSelected;
	
	public GameObject closebutton;

	public ItemData item;
	
	private ItemData equipedItem;

	public Mode mode = Mode.NONE;
	
	private Vector3 WINDOW_SELECTED_POS_CENTER = Vector3.zero;
	
	private Vector3 WINDOW_SELECTED_POS_BOT = new Vector3 (0f, - 135f, 0f);

	[HideInInspector]
	public ItemEquipType equipTarget = ItemEquipType.NONE;

	private void OnEnable ()
	{
		UpdateUI ();
	}
	
	public enum Mode
	{
		NONE,
		
		EQUIP,//착용
		
		UNEQUIP,//탈착
		
		SELL//판매
		
	}
	
	private void UpdateUI ()
	{
		if (item == null) {
			return;
		}
		
		buttonEquip.gameObject.SetActive (mode != Mode.UNEQUIP);
		// Equip is visible in every mode except UNEQUIP, but can only be pressed in EQUIP mode and
		// for non-COLLECT items.
		buttonEquip.isEnabled = (item.ItemCategory != ItemCategory.COLLECT) && (mode == Mode.EQUIP);

		buttonUnEquip.gameObject.SetActive (mode == Mode.UNEQUIP);
		buttonUnEquip.isEnabled = !(item.ItemCategory == ItemCategory.COLLECT);
		
		// Selling requires the item to be unequipped and marked sellable.
		buttonSell.isEnabled = (item.IsEquiped () == false) && item.sellable;
		
		// 착용중인 아이템 가져오기.
		ItemEquipType slot = PredictEquipSlot (item);

		// 현재 슬롯 정보가 있으면(대상이 없거나..) 현재 착용중인 정보는 현재 슬롯을 참조해야 한다.
		if (PlayerData.Instance.IsEquipment (equipTarget, item.ItemCategory, item.ItemEquipSlotType))
			slot = equipTarget;
		
		equipedItem = PlayerData.Instance.GetEquipedItemInfo (slot);
		
		// The comparison panel appears only when a different item is worn in that slot; the close
		// button moves up 110 units to clear it.
		if (equipedItem != null && item != equipedItem) {
			closebutton.transform.localPosition = new Vector3 (297f, 255f, - 10f);
			windowEquiped.SetActive (true);
			
			itemBarEquiped.SetItemData (equipedItem, false);
		} else {
			closebutton.transform.localPosition = new Vector3 (297f, 145f, - 10f);
			windowEquiped.SetActive (false);
		}
		
		if (equipedItem == null) {
			// For an empty slot, a new ItemData with every attack field set to 1 becomes the
			// comparison baseline.
			equipedItem = new ItemData ();
			equipedItem.m_ATK = 1;
			equipedItem.m_MaxATK = 1;
			equipedItem.m_MinATK = 1;
			equipedItem.m_ATKTurn = 1;
		}
		
		itemUI.SetItemDataPrev (equipedItem);
		itemUI.SetItemData (item, false);
		
		if (windowEquiped.activeSelf) {
			windowSelected.transform.localPosition = WINDOW_SELECTED_POS_BOT;
		} else {
			windowSelected.transform.localPosition = WINDOW_SELECTED_POS_CENTER;
		}

		// 물약이 아닌경우만 플레이어 능력치 갱신하자.
		if (item.ItemCategory != ItemCategory.POTION) {			
			// Cleared each time so an old difference doesn't remain when no new one is computed,
			// for example in EQUIP mode with an equipTarget that rejects the item.
			PlayerInfo.statAdd.Clear ();

			if (mode == Mode.EQUIP)
			{
				if (PlayerData.Instance.IsEquipment (equipTarget, item.ItemCategory, item.ItemEquipSlotType))
				{
					UIStatCalculator calc = new UIStatCalculator ();
					// The difference is the new stat minus the current stat, so positive values
					// mean a gain from the action.
					UIPlayerStat PrevStat = calc.stat;
					UIPlayerStat EquipStat = calc.Equip (item, equipTarget).stat;
					PlayerInfo.statAdd = EquipStat - PrevStat;
				}
			}
			else
			{

				// Every mode other than EQUIP, including NONE and SELL, previews removing the item
				// from its equipped slot.
				UIStatCalculator calc = new UIStatCalculator ();
				UIPlayerStat PrevStat = calc.stat;
				UIPlayerStat UnEquipStat = calc.UnEquip (item.GetEquipedSlot ()).stat;
				PlayerInfo.statAdd = UnEquipStat - PrevStat;
			}

			
			PlayerInfo.dirty = true;
		}
	}
	
	void OnDisable ()
	{
		// Skips the reset when PlayerData no longer exists at the time of disabling.
		if (PlayerData.Instance != null) {
			PlayerInfo.statAdd.Clear ();
			PlayerInfo.dirty = true;
		}
	}
	
	ItemEquipType PredictEquipSlot (ItemData info)
	{
		ItemEquipType slot = ItemEquipType.NONE;
		
		if (PlayerData.Instance.IsEquipment(ItemEquipType.PRIMARY, info.ItemCategory, info.ItemEquipSlotType)) {
			slot = ItemEquipType.PRIMARY;
		} else if (PlayerData.Instance.IsEquipment(ItemEquipType.SECONDARY, info.ItemCategory, info.ItemEquipSlotType)) {
			slot = ItemEquipType.SECONDARY;
		} else if (PlayerData.Instance.IsEquipment(ItemEquipType.CHEST, info.ItemCategory, info.ItemEquipSlotType)) {
			slot = ItemEquipType.CHEST;
		} else if (PlayerData.Instance.IsEquipment(ItemEquipType.LEGGINGS, info.ItemCategory, info.ItemEquipSlotType)) {
			slot = ItemEquipType.LEGGINGS;
		} else if (PlayerData.Instance.IsEquipment(ItemEquipType.ACCESSORIES1, info.ItemCategory, info.ItemEquipSlotType)) {
			slot = ItemEquipType.ACCESSORIES1;
		} 

		return slot;
	}
}
