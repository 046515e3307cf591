/*
 * Runs an item-picking page in one of two modes, set through static fields: choosing an inventory
 * item to equip into a slot, or choosing items to sell. OnEnable lays out labels and panels for
 * the mode and, when the static dirty flag is set, rebuilds the static Items list in a coroutine
 * by filtering the player's inventory through CheckSlot and sorting it. Slot clicks either act at
 * once while skip-info is on, or open a detail window for one item. Equip and sell actions send
 * packets to the server, and OnAnsPacket applies each result to PlayerData, saves it, and then
 * pops the page or rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_Client_Network;

public class UIItemSelect : MonoBehaviour
{
	public UILabel m_title;

	public GameObject m_sell;
	public UIButton m_sellbutton;
	public UILabel m_inven;
	public UILabel m_price;

	public UIScrollView m_scrollview;
	public UIRecyclingContent ItemBundleRoot;

	public UILabel m_skipinfotext;
	public UISprite m_skipinfobut;
	
	public GameObject m_itemwindow;

	public GameObject m_normalroot;
	public UIButton m_buttonsell1;
	public UIButton m_goequip;
	public UIButton m_gorefine;

	public GameObject m_equiproot;

	public GameObject m_useroot;
	public UIButton m_buttonsell2;

	public GameObject m_selecteditemwindow;
	public UIItemBar m_selecteditembar;
	public GameObject m_equippeditemwindow;
	public UIItemBar m_equippeditembar;

	public GameObject m_closebutton;

	public UISprite m_buttonfavorite;

	/// <summary>
	/// The item shown in the detail window and acted on by the single-item equip, sell, use,
	/// favorite and refine handlers; null when no detail window has been opened or after cancel.
	/// </summary>
	[System.NonSerialized]
	public ItemData m_selecteditem = null;

	/// <summary>
	/// Static, so every instance shares them and they keep their values across disable and enable;
	/// OnEnable and CheckSlot read them to pick the layout and decide which items qualify.
	/// </summary>
	public static ItemSelectMode m_filter;
	public static ItemSlotIndex m_equipslot = ItemSlotIndex.PRIMARY;

	/// <summary>
	/// Items ticked for multi-sell while skip-info is on; UpdateSellUI sums their sale prices and
	/// SellAllCoroutine turns them into one sell packet.
	/// </summary>
	public static List<ItemData> m_selecteditemlist = new List<ItemData>();
	/// <summary>
	/// Filtered and sorted copy of the inventory, filled only by UpdateUICoroutine.
	/// </summary>
	public static List<ItemData> Items = new List<ItemData>();
	/// <summary>
	/// When true, the next OnEnable drops the selection and rebuilds Items; it is reset to false
	/// there, so later enables keep the previous list unless something sets it again.
	/// </summary>
	public static bool m_dirty = true;

	void Awake()
	{
		// Creates the sort window as a child of this page once, when the object first wakes.
		UIItemSortWindow.Create(transform, 0, 300f);
	}

	void OnEnable()
	{
		// Updating the checkbox also runs UpdateSellUI, so in sell mode the sell bar follows the
		// skip-info state before anything else is set.
		UpdateSkipInfoButton();
	
		m_itemwindow.SetActive(false);
		m_equippeditemwindow.SetActive(false);

		// Equip mode hides the sell bar, and the inventory label shows a prompt chosen by slot
		// instead of an item count.
		if (m_filter == ItemSelectMode.EQUIP)
		{
			m_sell.SetActive(false);
			m_equiproot.SetActive(true);
			m_normalroot.SetActive(false);
			m_useroot.SetActive(false);

			m_title.text = DSUtil.OutputString("STR_UI_ITEM_EQUIP_TITLE", StringTableType.UI);

			if (m_filter == ItemSelectMode.EQUIP)
			{
				if (m_equipslot == ItemSlotIndex.PRIMARY)
				{
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT1", StringTableType.UI);
				}
				else if (m_equipslot == ItemSlotIndex.SECONDARY)
				{
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT2", StringTableType.UI);
				}
				else if (m_equipslot == ItemSlotIndex.UPPER)
				{
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT3", StringTableType.UI);
				}
				else if (m_equipslot == ItemSlotIndex.LOWER)
				{
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT4", StringTableType.UI);
				}
				else if (m_equipslot == ItemSlotIndex.ACC1)
				{
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT5", StringTableType.UI);
				}
				else if (m_equipslot == ItemSlotIndex.ACC2)
				{
					// Both accessory slots share the fifth prompt.
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT5", StringTableType.UI);
				}
				else
				{
					// Every slot value not matched above gets the sixth prompt.
					m_inven.text = DSUtil.OutputString("STR_UI_ITEM_SELECT6", StringTableType.UI);
				}
			}

			m_skipinfotext.text = DSUtil.OutputString("STR_UI_ITEM_EQUIP_SKIPINFO", StringTableType.UI);
		}
		else if (m_filter == ItemSelectMode.SELL)
		{
			// The sell button starts disabled; UpdateSellUI below enables it again if the kept
			// selection list is not empty.
			m_sellbutton.isEnabled = false;

			m_equiproot.SetActive(false);
			m_normalroot.SetActive(false);
			m_useroot.SetActive(false);

			m_title.text = DSUtil.OutputString("STR_UI_ITEM_INVENTORY_TITLE", StringTableType.UI);
			m_skipinfotext.text = DSUtil.OutputString("STR_UI_ITEM_SELL_MULTI", StringTableType.UI);
		}

		// Any rebuild still running is stopped first, so two passes never fill the shared Items
		// list at the same time.
		if (m_dirty)
		{
			m_selecteditem = null;
			m_selecteditemlist.Clear();

			StopAllCoroutines();
			StartCoroutine(UpdateUICoroutine());

			m_dirty = false;
		}

		// These run whether or not a rebuild started, so count, price and highlights match the
		// current selection.
		UpdateSellUI();
		UpdateSelectUI();
	}

	void OnDisable()
	{
		PlayerData.Instance.MarkAllItemShown();
	}

	/// <summary>
	/// Acts only in sell mode. The bar is shown only with skip-info on. The count is wrapped in
	/// NGUI colour tags when the inventory is over its limit, so 52 items with a maximum of 50
	/// shows the prefix, a red 52, then /50. Price is the sum of GetRubitSale over the selected
	/// list, and the sell button is enabled only while at least one item is selected.
	/// </summary>
	void UpdateSellUI()
	{
		if(m_filter == ItemSelectMode.SELL)
		{
			m_sell.SetActive(GALRALIX.UI.IsSkipInfo);

			string typestring;
			if (PlayerData.Instance.ItemInventory.Count > PlayerData.Instance.MaxItemInventory)
			{
				typestring = DSUtil.OutputString("STR_UI_ITEM_INVEN", StringTableType.UI) + "[ff0000]" + PlayerData.Instance.ItemInventory.Count.ToString() + "[-]";
			}
			else
			{
				typestring = DSUtil.OutputString("STR_UI_ITEM_INVEN", StringTableType.UI) + PlayerData.Instance.ItemInventory.Count.ToString();
			}
			typestring = typestring + "/" + PlayerData.Instance.MaxItemInventory.ToString();
			m_inven.text = typestring;

			int totalPrice = 0;
			foreach (ItemData item in m_selecteditemlist)
			{
				totalPrice += item.GetRubitSale();
			}
			UILabelFormat.Format(m_price, totalPrice);

			m_sellbutton.isEnabled = m_selecteditemlist.Count > 0;
		}
	}

	/// <summary>
	/// Stops early when there is no inventory or the page is inactive. Null entries and items
	/// rejected by CheckSlot are skipped, and the rest are sorted with DSUtil.CompareItem. One
	/// frame passes before the scroll position is reset and the content reordered; then the
	/// tutorial is notified and scrolling stays locked while a tutorial is running.
	/// </summary>
	IEnumerator UpdateUICoroutine()
	{
		if (PlayerData.Instance == null ||
		    PlayerData.Instance.ItemInventory == null)
		{
			yield break;
		}

		if (!gameObject.activeInHierarchy || !enabled)
		{
			yield break;
		}

		Items.Clear();

		foreach (ItemData cur in PlayerData.Instance.ItemInventory)
		{
			if (cur == null)
			{
				continue;
			}

			if (!CheckSlot(cur))
			{
				continue;
			}

			Items.Add(cur);
		}

		Items.Sort(DSUtil.CompareItem);
		yield return null;
		m_scrollview.ResetPosition();
		ItemBundleRoot.SortAlphabetically();

		// tutorial
		UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitItemUpdate);
		if (m_scrollview != null)
			m_scrollview.enabled = !UISystemPage.Instance.m_tutorial.IsRunning;
	}

	/// <summary>
	/// Equip mode rejects items that are already equipped. For a slot strictly between NONE and
	/// MAX_NUM, the slot is mapped to an equip type and PlayerData decides whether the item fits;
	/// for POTION1 and later, only potions pass. Sell mode passes any item marked sellable. Every
	/// other case returns false.
	/// </summary>
	bool CheckSlot(ItemData item)
	{
		if (m_filter == ItemSelectMode.EQUIP)
		{
			if (item.IsEquiped())
			{
				return false;
			}

			if (m_equipslot > ItemSlotIndex.NONE && m_equipslot < ItemSlotIndex.MAX_NUM)
			{
				ItemEquipType equiptype;
				ConsumeItemEquipType consumetype;

				DSUtil.SlotIndexToEquipType(m_equipslot, out equiptype, out consumetype);

				return PlayerData.Instance.IsEquipment(equiptype, item.ItemCategory, item.ItemEquipSlotType);
			}
			else if (m_equipslot >= ItemSlotIndex.POTION1)
			{
				return item.ItemCategory == ItemCategory.POTION;
			}
		}
		else if (m_filter == ItemSelectMode.SELL)
		{
			if (item.sellable == false)
			{
				return false;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Uses the rare-item confirmation text if any selected item is above COMMON grade, and waits
	/// for the yes/no answer. On no, the selection is cleared only when m_selecteditem is set. On
	/// yes, the button is disabled, every selected unique id goes into one packet, the list is
	/// cleared and the packet is sent; the SC_SellItemResultId case of OnAnsPacket handles the
	/// reply.
	/// </summary>
	IEnumerator SellAllCoroutine()
	{
		bool result = false;
		bool rare = false;
		foreach (ItemData item in m_selecteditemlist)
		{
			if (item.ItemGrade > ItemGrade.COMMON)
			{
				rare = true;
				break;
			}
		}

		string str = DSUtil.OutputString(rare ? "STR_UI_COMMON_WINDOWSELLCONFIRM_RAREITEM" : "STR_UI_COMMON_WINDOWSELLCONFIRM_CONTENT", StringTableType.UI);
		// The lambda copies the dialog answer into result, and the yield waits until the dialog
		// coroutine ends.
		yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.YES_NO, str, true, (x) => result = x));

		if (result == false)
		{
			if (m_selecteditem != null)
			{
				m_selecteditem = null;
				m_selecteditemlist.Clear();
			}

			yield break;
		}

		m_sellbutton.isEnabled = false;

		SellItemPacket SellItemPacket = new SellItemPacket();
		SellItemPacket.ItemUniqueIdList = new List<int>();
		foreach (ItemData item in m_selecteditemlist)
		{
			SellItemPacket.ItemUniqueIdList.Add((int)item.UniqueId);
		}

		m_selecteditemlist.Clear();
		GALRALIX.Server.Send(SellItemPacket, this.gameObject);
	}

	/// <summary>
	/// With nothing selected, no dialog opens and no packet is sent.
	/// </summary>
	void OnClickSellAll()
	{
		if (m_selecteditemlist.Count == 0)
			return;

		StartCoroutine(SellAllCoroutine());
	}

	/// <summary>
	/// Maps the current slot to both an equip type and a consumable slot. A potion is sent through
	/// the usable-slot packet, and any other item through the equip request. Null input sends
	/// nothing, and nothing changes locally until OnAnsPacket gets the result.
	/// </summary>
	void EquipItem(ItemData itemdata)
	{
		if (itemdata != null)
		{
			ItemEquipType equiptype;
			ConsumeItemEquipType consumetype;

			DSUtil.SlotIndexToEquipType(m_equipslot, out equiptype, out consumetype);

			if (itemdata.ItemCategory == ItemCategory.POTION)
			{
				ChangeUsableItemSlotPacket sendpacket = new ChangeUsableItemSlotPacket();
				sendpacket.ItemUniqueId = (int)itemdata.UniqueId;
				sendpacket.Slot = consumetype;
				GALRALIX.Server.Send(sendpacket, this.gameObject);
			}
			else
			{
				RequestEquipItemPacket sendpacket = new RequestEquipItemPacket();
				sendpacket.UniqueId = (int)itemdata.UniqueId;
				sendpacket.Part = equiptype;
				GALRALIX.Server.Send(sendpacket, this.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Does nothing when no item is selected. EQUIP mode compares the selected item against the one
	/// already in m_equipslot and shows that one in a second window when present. SELL mode gives
	/// CHANGE_FACE items the use panel and all others the normal panel. Refine is enabled only when
	/// the maximum level is above 1 and not yet reached: 3 of 5 is enabled, 5 of 5 is not.
	/// </summary>
	void ShowItemWindow(UIWindowEquipItem.Mode mode)
	{
		if (m_selecteditem == null)
		{
			return;
		}

		m_itemwindow.SetActive(true);

		if (mode == UIWindowEquipItem.Mode.EQUIP)
		{
			m_equiproot.SetActive(true);
			m_normalroot.SetActive(false);
			m_useroot.SetActive(false);

			ItemData equipeditem = PlayerData.Instance.GetEquipedItem(m_equipslot);
			m_selecteditembar.SetItemDataPrev(equipeditem);
			m_selecteditembar.SetItemData(m_selecteditem, false);

			if (equipeditem != null)
			{
				m_equippeditemwindow.SetActive(true);
				m_equippeditembar.SetItemData(equipeditem, false);
				m_equippeditembar.rubitOnBuyRoot.SetActive(false);
				m_equippeditembar.rubitOnSaleRoot.SetActive(false);
			}
			else
			{
				m_equippeditemwindow.SetActive(false);
			}
		}
		else if (mode == UIWindowEquipItem.Mode.SELL)
		{
			m_equiproot.SetActive(false);

			if (m_selecteditem.ItemCategory != ItemCategory.CHANGE_FACE)
			{
				m_equiproot.SetActive(false);
				m_normalroot.SetActive(true);
				m_useroot.SetActive(false);

				m_equippeditemwindow.SetActive(false);
				m_goequip.isEnabled = m_selecteditem.IsEquippable();
				m_gorefine.isEnabled = m_selecteditem.MaxRefineLevel > 1 && m_selecteditem.RefineLevel < m_selecteditem.MaxRefineLevel;
			}
			else
			{
				m_equiproot.SetActive(false);
				m_normalroot.SetActive(false);
				m_useroot.SetActive(true);
			}

			UpdateSellButton();

			m_selecteditembar.SetItemDataPrev(null);
			m_selecteditembar.SetItemData(m_selecteditem, false);
		}

		// While the equipped-item window is visible, the close button is hidden and the selected
		// window moves down 140 units; otherwise it stays at 0.
		m_closebutton.SetActive(!m_equippeditemwindow.activeSelf);

		m_selecteditemwindow.transform.localPosition = new Vector3(
			0,
			m_equippeditemwindow.activeSelf ? -140f : 0,
			0);

		UpdateFavorite();
	}

	/// <summary>
	/// Both sell buttons use the same rule: enabled only when the item is neither locked as a
	/// favorite nor equipped.
	/// </summary>
	void UpdateSellButton()
	{
		if (m_selecteditem == null)
			return;

		m_buttonsell1.isEnabled = !PlayerData.Instance.CheckLock(m_selecteditem) && !m_selecteditem.IsEquiped();
		m_buttonsell2.isEnabled = !PlayerData.Instance.CheckLock(m_selecteditem) && !m_selecteditem.IsEquiped();
	}

	/// <summary>
	/// Objects without UIItemInventorySlot are ignored. With skip-info on, equip mode equips at
	/// once, and sell mode toggles the item in the multi-sell list only if it is neither locked nor
	/// equipped. With skip-info off, the item becomes m_selecteditem and the detail window opens in
	/// the matching mode.
	/// </summary>
	void OnInventorySlotClicked(GameObject source)
	{
		UIItemInventorySlot script = source.GetComponent<UIItemInventorySlot> ();
		if (script == null)
		{
			return;
		}

		ItemData idata = script.GetItemData();

		if (m_filter == ItemSelectMode.EQUIP)
		{
			if(GALRALIX.UI.IsSkipInfo)
			{
				EquipItem(idata);
			}
			else
			{
				m_selecteditem = idata;
				ShowItemWindow(UIWindowEquipItem.Mode.EQUIP);
			}
		}
		else if (m_filter == ItemSelectMode.SELL)
		{
			if(GALRALIX.UI.IsSkipInfo)
			{
				if (PlayerData.Instance.CheckLock(idata) == false && PlayerData.Instance.IsEquipItem((int)(idata.UniqueId)) == false)
				{
					if(m_selecteditemlist.Contains(idata))
					{
						m_selecteditemlist.Remove(idata);
					}
					else
					{
						m_selecteditemlist.Add(idata);
					}

					UpdateSellUI();
					UpdateSelectUI();
				}
			}
			else
			{
				m_selecteditem = idata;
				ShowItemWindow(UIWindowEquipItem.Mode.SELL);
			}
		}
	}
	
	void OnAnsPacket(DS_Client_Network.Network.Session.RecvPacket ans)
	{
		switch (ans.ID)
		{
		case (int)PacketIdEnum.SC_ChangeUsableItemSlotResultId:
			{
				// A zero unique id means the consumable slot was emptied rather than filled.
				DS_ServerClient.SCPacket.ChangeUsableItemSlotResultPacket packet = ans.PacketObject.ToObject<DS_ServerClient.SCPacket.ChangeUsableItemSlotResultPacket>();

				if(packet.ErrorCode == DS_ServerClient.ContentsErrorCode.SUCCESS)
				{
					if(packet.ItemUniqueId == 0)
					{
						PlayerData.Instance.DisarmEquipConsumeItemSolt(packet.Slot);
					}
					else
					{
						PlayerData.Instance.SetEquipConsumeItem(packet.ItemUniqueId, packet.Slot);
					}

					PlayerData.Instance.SaveDataToFile(false);
					GALRALIX.UI.PopPage();
				}
				else
				{
					DSUtil.ShowShareErrorMessage(packet.ErrorCode);
				}
			}
			break;
		case (int)PacketIdEnum.SC_EquipItemResultId:
			{
				DS_ServerClient.SCPacket.EquipItemResultPacket packet = ans.PacketObject.ToObject<DS_ServerClient.SCPacket.EquipItemResultPacket>();

				if(packet.ErrorCode == DS_ServerClient.ContentsErrorCode.SUCCESS)
				{
					if(packet.NewEquipItemUniqueId == 0)
					{
						PlayerData.Instance.DisarmEquipItem(packet.EquipType);
					}
					else
					{
						// A TWOHAND item equipped to PRIMARY also empties SECONDARY. A SUB item
						// empties PRIMARY when the item at index 0 of EquipItem has a BOTH slot
						// type. Only then is the new item set.
						ItemData olditem = PlayerData.Instance.GetItem(packet.NewEquipItemUniqueId);
						if(packet.EquipType == DS_ServerClient.ItemEquipType.PRIMARY && olditem.ItemCategory == DS_ServerClient.ItemCategory.TWOHAND)
						{
							PlayerData.Instance.DisarmEquipItem(DS_ServerClient.ItemEquipType.SECONDARY);
						}
						ItemData primaryitem = PlayerData.Instance.EquipItem[0];
						if(olditem.ItemEquipSlotType == DS_ServerClient.ItemEquipSlotType.SUB
						   && primaryitem != null && primaryitem.ItemEquipSlotType == DS_ServerClient.ItemEquipSlotType.BOTH)
						{
							PlayerData.Instance.DisarmEquipItem(DS_ServerClient.ItemEquipType.PRIMARY);
						}

						PlayerData.Instance.SetEquipItem(packet.NewEquipItemUniqueId, packet.EquipType, false);
					}

					PlayerData.Instance.SaveDataToFile(false);
					GALRALIX.UI.PopPage();
				}
				else
				{
					DSUtil.ShowShareErrorMessage(packet.ErrorCode);
				}
			}
			break;
		case (int)PacketIdEnum.SC_SellItemResultId:
			{
				// The sound, the clearing of the selection and the rebuild from the current
				// inventory all run whether the sale succeeded or failed.
				DS_ServerClient.SCPacket.SellItemResultPacket SellItemAns = ans.PacketObject.ToObject<DS_ServerClient.SCPacket.SellItemResultPacket>();
				if (SellItemAns.ErrorCode != DS_ServerClient.ContentsErrorCode.SUCCESS)
				{
					DSUtil.ShowShareErrorMessage(SellItemAns.ErrorCode);
				}

				SoundMgr.Instance.PlayGUISound("SE10_Buy_Gold");

				m_selecteditemlist.Clear();
				StopAllCoroutines();
				StartCoroutine(UpdateUICoroutine());
				UpdateSellUI();
				UpdateSelectUI();
			}
			break;
		default:
			// Any other packet id is shown as a number in an OK dialog.
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, string.Format("{0}", ans.ID), true);
			break;
		}
	}

	/// <summary>
	/// Rebuilds the list and refreshes both bars after a sort change; the ordering itself comes
	/// from DSUtil.CompareItem inside the rebuild.
	/// </summary>
	void OnSortChanged(ItemSortType sorttype)
	{
		StopAllCoroutines();
		StartCoroutine(UpdateUICoroutine());
		UpdateSellUI();
		UpdateSelectUI();
		ItemBundleRoot.SortAlphabetically();
	}

	void UpdateSkipInfoButton()
	{
		if(GALRALIX.UI.IsSkipInfo)
		{
			m_skipinfobut.spriteName = "img_checkbox_full_001";
		}
		else
		{
			m_skipinfobut.spriteName = "img_checkbox_empty_001";
		}

		UpdateSellUI();
	}

	void UpdateSelectUI()
	{
		ItemBundleRoot.ResetChild();
	}

	void OnClickSkipInfo()
	{
		// Toggling the mode first drops any multi-sell picks, so ticked items are not carried
		// over.
		m_selecteditemlist.Clear();

		GALRALIX.UI.m_skipinfo = !GALRALIX.UI.m_skipinfo;
		UpdateSkipInfoButton();
		UpdateSelectUI();
	}

	void OnClickEquip()
	{
		if(m_selecteditem == null)
		{
			return;
		}

		m_itemwindow.SetActive(false);

		EquipItem(m_selecteditem);
	}

	/// <summary>
	/// Routes a single sale through the multi-sell path with a one-item list, so it gets the same
	/// confirmation and packet.
	/// </summary>
	void OnClickSell()
	{
		if(m_selecteditem == null)
		{
			return;
		}

		m_itemwindow.SetActive(false);

		m_selecteditemlist.Clear();
		m_selecteditemlist.Add(m_selecteditem);

		OnClickSellAll();
	}

	/// <summary>
	/// Only CHANGE_FACE items have a use action; the mode and item id go through
	/// UIChangeCharacter's static fields before its page is pushed.
	/// </summary>
	void OnClickUse()
	{
		if(m_selecteditem == null)
		{
			return;
		}

		if(m_selecteditem.ItemCategory == ItemCategory.CHANGE_FACE)
		{
			UIChangeCharacter.m_mode = UIChangeCharacter.Mode.Change;
			UIChangeCharacter.m_itemid = (int)m_selecteditem.UniqueId;
			
			GALRALIX.UI.PushPage("Common_ChangeCharacter");
		}
	}

	void OnClickCrash()
	{
	}

	void OnClickCancel()
	{
		m_itemwindow.SetActive(false);
		m_selecteditem = null;
		UpdateSelectUI();
	}

	/// <summary>
	/// Shows the lock state of m_selecteditem on the favorite checkbox and refreshes the favorite
	/// icon on the selected bar.
	/// </summary>
	void UpdateFavorite()
	{
		if (PlayerData.Instance.CheckLock(m_selecteditem))
		{
			m_buttonfavorite.spriteName = "img_checkbox_full_001";
		}
		else
		{
			m_buttonfavorite.spriteName = "img_checkbox_empty_001";
		}

		m_selecteditembar.itemIcon.UpdateFavoriteIcon();
	}

	/// <summary>
	/// Toggles the lock, saves favorites, and in sell mode rechecks the sell buttons, since they
	/// depend on the lock.
	/// </summary>
	void OnClickFavorite()
	{
		if (m_selecteditem == null)
		{
			return;
		}

		if (PlayerData.Instance.CheckLock(m_selecteditem))
		{
			PlayerData.Instance.RemoveLock(m_selecteditem);
		}
		else
		{
			PlayerData.Instance.AddLock(m_selecteditem);
		}

		PlayerData.Instance.SaveFavoriteData();

		if (m_filter == ItemSelectMode.SELL)
		{
			UpdateSellButton();
		}

		UpdateSelectUI();
		UpdateFavorite();
	}

	void OnClickGoEquip()
	{
		GALRALIX.UI.PopPage();
		GALRALIX.UI.PushPage("Item_Equip");
	}

	/// <summary>
	/// The selected item is passed through UIItemRefine's static field, and the inventory panel is
	/// told to reset its position before the refine page opens.
	/// </summary>
	void OnClickGoRefine()
	{
		GALRALIX.UI.PopPage();
		UIItemRefine.m_reserveditem = m_selecteditem;

		UIItemInventoryPanel.resetPos = true;
		GALRALIX.UI.PushPage("ItemRefine");
	}
}
