/*
 * Drives the equipment screen: eleven slot widgets mirror the player's equipped items, and the
 * primary weapon's skill icon, name and description appear beside them. Clicking a slot records it
 * in the static selectedSlot, sets UIItemSelect's static filter, slot and dirty flag, and pushes
 * the Item_Select page. Clicking an unequip button sends a request with item id 0. OnAnsPacket
 * applies each successful result to PlayerData, saves it and redraws through UpdateUI. The slot
 * list positions, the ItemSlotIndex cast in Awake and the (int)selectedSlot lookups all rely on
 * list position i being slot index i.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using static DS_Client_Network.Network.Session;

public class UIItemEquip : MonoBehaviour {
	public GameObject m_mainskillroot;
	public GameObject m_mainskillempty;
	public UITexture m_mainskillicon;
	public UILabel m_mainskilldesc;
	public UILabel m_mainskillname;
	public UILabel m_emptyskillname;

	// 현재 플레이어가 장착하고 있는 아이템 슬롯 - 클릭시 바로 아이템 선택창으로 넘어감
	public List<UIItemEquipSlot> slots = new List<UIItemEquipSlot>();	
	// 해제 버튼 (컨텍스트 매뉴)
	public List<GameObject> unequip = new List<GameObject>();

    // 현재 선택된 슬롯
    public static ItemSlotIndex selectedSlot = ItemSlotIndex.PRIMARY;
	
	/// <summary>
	/// Requires at least eleven entries in slots. Each widget is given the ItemSlotIndex equal to
	/// its list position.
	/// </summary>
	private void Awake()
	{
		for(int i = 0; i < 11; ++i)
		{
			slots[i].SetItemSlotIndex( ( ItemSlotIndex )i );
		}
	}

	void OnEnable()
	{
		// Reset so that each opening of the screen starts from the primary slot.
		selectedSlot = ItemSlotIndex.PRIMARY;

		UpdateUI();
	}

	void UpdateUI()
	{
		// Nothing is drawn until the player data and its inventory exist.
		if (PlayerData.Instance == null || PlayerData.Instance.ItemInventory == null)
			return;
		
		//장착 무기의 상태에 따른 슬롯 비활성/활성
		for (int i=0; i<11; ++i) {
			slots[i].SetItemData( PlayerData.Instance.GetEquipedItem( i ), false );
		}

		ItemData primary = PlayerData.Instance.GetEquipedItem(ItemSlotIndex.PRIMARY);

		// A two-handed primary fills the secondary slot too: slots[1] shows the same item and is
		// disabled, which makes OnEquipSlotClicked ignore clicks on it.
		if (primary != null && primary.ItemCategory == ItemCategory.TWOHAND) {
			// (UI : ITEM 표시)
			slots[1].SetItemData( primary,false );
			slots[1].GetIconSlot().SetDisable( true );
		}
		else 
		{
            slots[1].GetIconSlot().SetDisable(false);
		}

		// The skill panel follows the primary item's table data. With no primary, the empty panel
		// and its placeholder text show instead.
		if ( primary != null )
		{
			m_mainskillroot.SetActive( true );
			m_mainskillempty.SetActive( false );
			m_mainskillicon.mainTexture = ResourceMgr.Instance.LoadData(primary.m_tabledata.SKILL_ICON, ResourceType.FXICON) as Texture;
			m_mainskillname.text = DSUtil.OutputString(primary.m_tabledata.SKILL_NAME, StringTableType.ITEM);
			m_mainskilldesc.text = DSUtil.OutputString(primary.m_tabledata.SKILL_DESC, StringTableType.ITEM);
		}
		else
		{
			m_mainskillroot.SetActive( false );
			m_mainskillempty.SetActive( true );
			m_mainskillicon.mainTexture = null;
			m_emptyskillname.text = DSUtil.OutputString("STR_ITEM_SKILL_DESC_NONE", StringTableType.ITEM);
		}
	}
	
	private void OnEquipSlotClicked( GameObject source )
	{
		// A source that matches no slot leaves selectedSlot at its previous value.
		if( source == slots[0].gameObject ) selectedSlot = ItemSlotIndex.PRIMARY;
		else if( source == slots[1].gameObject ) selectedSlot = ItemSlotIndex.SECONDARY;
		else if( source == slots[2].gameObject ) selectedSlot = ItemSlotIndex.UPPER;
		else if( source == slots[3].gameObject ) selectedSlot = ItemSlotIndex.LOWER;
		else if( source == slots[4].gameObject ) selectedSlot = ItemSlotIndex.ACC1;
		else if( source == slots[5].gameObject ) selectedSlot = ItemSlotIndex.ACC2;
		else if( source == slots[6].gameObject ) selectedSlot = ItemSlotIndex.CONSUMABLE1;
		else if( source == slots[7].gameObject ) selectedSlot = ItemSlotIndex.CONSUMABLE2;
		else if( source == slots[8].gameObject ) selectedSlot = ItemSlotIndex.CONSUMABLE3;
		else if( source == slots[9].gameObject ) selectedSlot = ItemSlotIndex.CONSUMABLE4;
		else if( source == slots[10].gameObject ) selectedSlot = ItemSlotIndex.CONSUMABLE5;

		// Disabled slots, such as the secondary slot under a two-handed weapon, open nothing.
		if ( slots[(int)selectedSlot].GetIconSlot().GetDisable() )
			return;

		UIItemSelect.m_filter = ItemSelectMode.EQUIP;
		UIItemSelect.m_equipslot = selectedSlot;
		UIItemSelect.m_dirty = true;
		GALRALIX.UI.PushPage( "Item_Select" );
	}

    private void OnUnequipSlotClicked(GameObject source) {
        if (source == unequip[0].gameObject) selectedSlot = ItemSlotIndex.PRIMARY;
        else if (source == unequip[1].gameObject) selectedSlot = ItemSlotIndex.SECONDARY;
        else if (source == unequip[2].gameObject) selectedSlot = ItemSlotIndex.UPPER;
        else if (source == unequip[3].gameObject) selectedSlot = ItemSlotIndex.LOWER;
        else if (source == unequip[4].gameObject) selectedSlot = ItemSlotIndex.ACC1;
        else if (source == unequip[5].gameObject) selectedSlot = ItemSlotIndex.ACC2;
		else if (source == unequip[6].gameObject) selectedSlot = ItemSlotIndex.CONSUMABLE1;
		else if (source == unequip[7].gameObject) selectedSlot = ItemSlotIndex.CONSUMABLE2;
		else if (source == unequip[8].gameObject) selectedSlot = ItemSlotIndex.CONSUMABLE3;
		else if (source == unequip[9].gameObject) selectedSlot = ItemSlotIndex.CONSUMABLE4;
		else if (source == unequip[10].gameObject) selectedSlot = ItemSlotIndex.CONSUMABLE5;

        // 서버에게 장착 해제 요청
        ItemData itemData = slots[(int)selectedSlot].GetItemData();
		// An empty slot sends nothing. Potions go through the usable-slot packet, with the consume
		// slot derived from selectedSlot. Other items go through the equip packet for the part the
		// item occupies. In both packets an id of 0 is what the result handler treats as removal.
		if ( itemData != null )
		{
			if( itemData.ItemCategory == ItemCategory.POTION )
			{
				ItemEquipType equipType;
				ConsumeItemEquipType consumeSlot;
				DSUtil.SlotIndexToEquipType( selectedSlot, out equipType, out consumeSlot );

				ChangeUsableItemSlotPacket packet = new ChangeUsableItemSlotPacket();
				packet.ItemUniqueId = 0;
				packet.Slot = consumeSlot;
				GALRALIX.Server.Send(packet, gameObject);
			}
			else
			{
				RequestEquipItemPacket packet = new RequestEquipItemPacket();
				packet.Part = itemData.GetEquipedSlot();
				packet.UniqueId = 0;
				GALRALIX.Server.Send(packet, gameObject);
			}
		}
	}
	

	/// <summary>
	/// Both result types apply the change locally only on SUCCESS, then save and redraw. Failures
	/// show the shared error message.
	/// </summary>
	void OnAnsPacket(RecvPacket ans)
	{
		switch( ans.ID )
		{
		case (int)PacketIdEnum.SC_ChangeUsableItemSlotResultId:
			ChangeUsableItemSlotResultPacket oChangeUsableItemResultPacket = ans.PacketObject.ToObject<ChangeUsableItemSlotResultPacket>();
			if( oChangeUsableItemResultPacket.ErrorCode == ContentsErrorCode.SUCCESS )
			{
				// An id of 0 empties the consume slot; any other id places that item there.
				if( oChangeUsableItemResultPacket.ItemUniqueId == 0 )
				{
					PlayerData.Instance.DisarmEquipConsumeItemSolt( oChangeUsableItemResultPacket.Slot );
				}
				else
				{
					PlayerData.Instance.SetEquipConsumeItem( oChangeUsableItemResultPacket.ItemUniqueId, oChangeUsableItemResultPacket.Slot );
				}
				
				PlayerData.Instance.SaveDataToFile();
				UpdateUI();
			}
			else
			{
				DSUtil.ShowShareErrorMessage( oChangeUsableItemResultPacket.ErrorCode );
			}
			break;

		case (int)PacketIdEnum.SC_EquipItemResultId:
			EquipItemResultPacket packet = ans.PacketObject.ToObject<EquipItemResultPacket>();
			if (packet.ErrorCode == ContentsErrorCode.SUCCESS)
			{
				if (packet.NewEquipItemUniqueId == 0)
				{
					PlayerData.Instance.DisarmEquipItem( packet.EquipType );
				}
				else
				{
					// Equipping a two-handed weapon as primary first clears the secondary slot.
					// primaryItem is read before SetEquipItem, so it is the item previously in
					// primary. A SUB-type item coming in removes a primary of type BOTH.
					ItemData newEquipItem = PlayerData.Instance.GetItem( packet.NewEquipItemUniqueId );

					// 무기 (TWO HAND 보조 슬롯 장비) 착용 로직
					if ( packet.EquipType == ItemEquipType.PRIMARY ) {
						if ( newEquipItem.ItemCategory == ItemCategory.TWOHAND ) {
							PlayerData.Instance.DisarmEquipItem( ItemEquipType.SECONDARY );
						}
					}

					ItemData primaryItem = PlayerData.Instance.EquipItem[ (int)ItemEquipType.PRIMARY ];

					if (newEquipItem.ItemEquipSlotType == ItemEquipSlotType.SUB) 
					{
						if( primaryItem != null && primaryItem.ItemEquipSlotType == ItemEquipSlotType.BOTH )
						{
							PlayerData.Instance.DisarmEquipItem( ItemEquipType.PRIMARY );
						}
					}

					PlayerData.Instance.SetEquipItem( packet.NewEquipItemUniqueId, packet.EquipType );
				}
				
				PlayerData.Instance.SaveDataToFile();
				UpdateUI();
			}
			else
			{
				DSUtil.ShowShareErrorMessage( packet.ErrorCode );
			}
			break;
		// Any other packet id opens an OK dialog.
		default:
			GALRALIX.UI.ShowDialog( UIDialog.Type.OK, string.Format("{0}", string.Empty), true, null );
			break;
		}
	}
}
