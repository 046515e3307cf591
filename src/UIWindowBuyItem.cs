/*
 * Buy-and-equip flow for rubit-priced shop items. SetItemData predicts the slot the item would
 * occupy and shows the currently equipped item beside it, moving the buy window down while that
 * comparison panel is open. OnBuyClicked checks inventory space and sends a BuyItemPacket. On
 * success, the result handler takes the last inventory entry as the purchased item, closes the buy
 * windows and, for gear that beats what is worn, opens the equip window. OnEquipClicked sends
 * either a consumable-slot request or an equipment request, and OnAnsPacket applies the
 * consumable-slot reply and closes the window.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;


public class UIWindowBuyItem : MonoBehaviour
{
	
	public GameObject windowBuy;
	
	public GameObject windowBuyBG;
	
	public GameObject windowBuyCloseButton;
	
	public GameObject windowEquiped;
	
	public GameObject windowEquip;
	
	public UIItemBar itemBar;
	
	public UIItemBar itemBarEquiped;
	
	private ItemData item;
	
	private ItemData equipedItem;
	
	/// <summary>
	/// Starts as the shop entry's UniqueId and is replaced by the bought item's id in
	/// OnBuyConfirmed; the equip requests send this value.
	/// </summary>
	private int UniqueIdtoEquip;

	/// <summary>
	/// Static and exposed through IsBuyRubitCall; it is reset to false every time a window is
	/// enabled.
	/// </summary>
	private static bool m_isBuyRubitCall = false;
	
	// Buy Mode
	private Vector3 WINDOW_BUY_POS_CENTER = Vector3.zero;
	
	/// <summary>
	/// When the equipped-item panel is shown, the buy window moves 160 units down and its
	/// background moves 160 units up.
	/// </summary>
	private Vector3 WINDOW_BUY_POS_BOT = new Vector3 (0f, - 160f, 0f);
	
	private Vector3 WINDOW_BUYBG_POS_BOT = new Vector3 (0f, 160f, 0f);

	public static bool IsBuyRubitCall
	{
		get
		{
			return m_isBuyRubitCall;
		}
		set
		{
			m_isBuyRubitCall = value;
		}
	}

	private void OnEnable ()
	{
		IsBuyRubitCall = false;

		windowBuy.SetActive (true);
		windowEquip.SetActive (false);
		// The close button is shown only while the equipped-item panel is hidden.
		windowBuyCloseButton.SetActive (!windowEquiped.activeSelf);
		UpdateWindowPos ();
	}

	// 팝업 열린 상황에 따른 위치 처리
	void UpdateWindowPos ()
	{
		if (windowEquiped.activeSelf) {
			windowBuy.transform.localPosition = WINDOW_BUY_POS_BOT;
			windowBuyBG.transform.localPosition = WINDOW_BUYBG_POS_BOT;
		} else {
			windowBuy.transform.localPosition = WINDOW_BUY_POS_CENTER;
			windowBuyBG.transform.localPosition = WINDOW_BUY_POS_CENTER;
		}
	}
	
	public void SetItemData (ItemData _item, bool bDisableMaxCount)
	{
		item = _item;
		UniqueIdtoEquip = (int)item.UniqueId;

		windowBuy.SetActive (true);
		
		ItemEquipType slot = PredictEquipSlot (item);
		// A null result, meaning an empty slot or NONE from PredictEquipSlot, gives the
		// single-window layout.
		equipedItem = PlayerData.Instance.GetEquipedItemInfo (slot);
		
		if (equipedItem != null) {
			// Lets child widgets switch their comparison display to the equipped item, or clear
			// it; no receiver is required.
			windowBuy.BroadcastMessage ("ItemPrevInfoChanged", equipedItem, SendMessageOptions.DontRequireReceiver);
		} else {
			windowBuy.BroadcastMessage ("ItemPrevInfoReset", SendMessageOptions.DontRequireReceiver);
		}
		
		if (equipedItem != null) {
			windowEquiped.SetActive (true);
			UpdateWindowPos ();
			
			windowBuyCloseButton.SetActive (!windowEquiped.activeSelf);
			
			itemBarEquiped.SetItemData (equipedItem, bDisableMaxCount);
			itemBarEquiped.rubitOnBuyRoot.SetActive (false);
			itemBarEquiped.rubitOnSaleRoot.SetActive (false);
		} else {
			windowEquiped.SetActive (false);
			UpdateWindowPos ();
			windowBuyCloseButton.SetActive (!windowEquiped.activeSelf);
		}
		
		// The previous item is set before the new one so the bar can compare against it; it is
		// null when nothing is equipped.
		itemBar.SetItemDataPrev (equipedItem);
		itemBar.SetItemData (item, bDisableMaxCount);
		itemBar.rubitOnBuyRoot.SetActive (true);
		itemBar.rubitOnSaleRoot.SetActive (false);	
	}
	
	private void OnBuyClicked (GameObject source)
	{
		if (item == null) {
			return;
		}
		
		// Stops without sending anything when ItemInventoryExpansionFromTake returns false.
		if (!PlayerData.Instance.ItemInventoryExpansionFromTake (item)) {
			return;
		}
		
		var packet = new BuyItemPacket ();
		packet.TableId = (int)item.TableID;
		packet.Amount = (int)item.Amount;
		
		StartCoroutine (Server.SendAndWait(packet, (JObject AnserString) => 
		                                   {
			BuyItemResultHandler (AnserString);
		}));
		
	}
	
	public void BuyItemResultHandler (JObject p_Packet)
	{
		var Result = p_Packet.ToObject<BuyItemResultPacket>();
		
		if (Result.ErrorCode != ContentsErrorCode.SUCCESS) {
			string ErrorMessage = DSUtil.OuputShareErrorString(ContentsErrorCode.NOT_ENOUGH_RUBIT);
			UI.ShowDialog(UIDialog.Type.OK, ErrorMessage, true, null);

			return;
		}
		
		SoundMgr.Instance.PlayGUISound ("SE10_Buy_Gold");
		var inventory = PlayerData.Instance.ItemInventory;
		if (inventory.Count == 0)
			return;
		
		// Treats the last inventory entry as the item just bought, so the purchase must already be
		// at the end of ItemInventory when the reply is handled.
		ItemData itemData = inventory [inventory.Count - 1];
		OnBuyConfirmed((int)itemData.UniqueId);	
	}

	private int GetGradePoint (ItemData info)
	{
		// UNIQUE is raised by one and LEGEND lowered by one, so when the two are adjacent in the
		// enum their order is reversed; every other grade keeps its integer value.
		int point = (int)info.ItemGrade;
		
		// UNIQUE는 LEGEND보다 등급이 높다.
		if (info.ItemGrade == ItemGrade.UNIQUE) {
			point++;
		}
		
		// LEGEND는 UNIQUE보다 등급이 낮다.
		if (info.ItemGrade == ItemGrade.LEGEND) {
			point--;
		}
		
		return point;
	}

	/// <summary>
	/// Decides whether to offer equipping after a purchase: never for potions, always when the slot
	/// is empty, otherwise only when the new item needs a higher level, or the same level with a
	/// higher grade point. A new item needing level 12 against an equipped one needing level 10
	/// returns true whatever the grades are.
	/// </summary>
	bool IsEquipPopupOpen()
	{
		// 포션은 착용 팝업 노출 안함.
		if(item.ItemCategory == ItemCategory.POTION)
			return false;

		if(equipedItem == null)
		{
			return true;
		}
		
		// 구매아이템이 더좋은 경우.

		// 1) 아이템 레벨로 비교
		if(item.m_RequestLevel > equipedItem.m_RequestLevel)
		{
			return true;
		}
		// 2) 레밸이 같을때 등급으로 비교.
		else if(item.m_RequestLevel == equipedItem.m_RequestLevel && GetGradePoint(item) > GetGradePoint(equipedItem))
		{
			return true;
		}
		return false;
	}
	
	
	private void OnBuyConfirmed(int itemID)
	{
		UniqueIdtoEquip = itemID;
		ItemData itemdata = PlayerData.Instance.GetItem(itemID);
		
		// Categories ordered below POTION count as equipment and may open the equip window; all
		// others just close the buy windows.
		if (itemdata.ItemCategory < ItemCategory.POTION) {
			EndBuyConfirmed ();

			if(IsEquipPopupOpen())
			{
				windowEquip.SetActive (true);		
			}
		}
		else
		{
			EndBuyConfirmed ();
		}
	}
	
	private void EndBuyConfirmed ()
	{
		windowBuy.SetActive (false);
		windowEquiped.SetActive (false);
		UpdateWindowPos ();
		windowBuyCloseButton.SetActive (!windowEquiped.activeSelf);
	}
	
	private void OnEquipClicked (GameObject source)
	{
		if (item != null) {
			if (item.ItemCategory == ItemCategory.POTION) {
				 
				// Picks the first empty slot among the five consumable slots, checked in order; if
				// all five are filled it stays on SLOT_1.
				ConsumeItemEquipType slot = ConsumeItemEquipType.SLOT_1;
				if(PlayerData.Instance.EquipConsumeItem[0] == null)
				{
					slot = ConsumeItemEquipType.SLOT_1;
				}
				else if(PlayerData.Instance.EquipConsumeItem[1] == null)
				{
					slot = ConsumeItemEquipType.SLOT_2;
				}
				else if(PlayerData.Instance.EquipConsumeItem[2] == null)
				{
					slot = ConsumeItemEquipType.SLOT_3;
				}
				else if(PlayerData.Instance.EquipConsumeItem[3] == null)
				{
					slot = ConsumeItemEquipType.SLOT_4;
				}
				else if(PlayerData.Instance.EquipConsumeItem[4] == null)
				{
					slot = ConsumeItemEquipType.SLOT_5;
				}
				
				Server.Send(new ChangeUsableItemSlotPacket() {
					ItemUniqueId = UniqueIdtoEquip, Slot = slot
				}, gameObject);
				
				
			} else {
				// Uses the same slot prediction as SetItemData, so NONE is sent if no slot
				// matched.
				ItemEquipType slot = PredictEquipSlot (item);
				
				Server.Send(new RequestEquipItemPacket() {
					UniqueId = UniqueIdtoEquip, Part = slot
				});
			}
		}
	}
	
	/// <summary>
	/// Checks PRIMARY, SECONDARY, CHEST, LEGGINGS and ACCESSORIES1 in that order and returns the
	/// first one that accepts the item's category and slot type, or NONE if none does.
	/// </summary>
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
	
	private void OnAnsPacket (DS_Client_Network.Network.Session.RecvPacket ans)
	{
		switch (ans.ID) {
			case (int)PacketIdEnum.SC_ChangeUsableItemSlotResultId:
			var slotResult = ans.PacketObject.ToObject<ChangeUsableItemSlotResultPacket> ();
			
			// On success the slot is recorded locally and saved to file; on failure the error is
			// shown. The window closes in both cases.
			if (slotResult.ErrorCode == ContentsErrorCode.SUCCESS) {
				PlayerData.Instance.SetEquipConsumeItem (slotResult.ItemUniqueId, slotResult.Slot);
				PlayerData.Instance.SaveDataToFile (false);
			} else {
				UI.ShowDialog (UIDialog.Type.OK, DSUtil.OuputShareErrorString (slotResult.ErrorCode), true, null);
			}
				gameObject.SetActive(false);
				
				
				break;
			default:
			UI.ShowDialog (UIDialog.Type.OK, string.Format ("{0}"), true, null);
				break;
		}
	}
}
