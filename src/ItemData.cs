/*
 * Builds and holds one inventory item from the item table. A factory finds the table row by table
 * id or name, LoadXmlData copies the row's fixed fields, and UpdateItemInfo recomputes the summed
 * stat bonuses from base stats plus refine stats scaled by refine level. Both steps look up the
 * row by Name, so Name must be set before either one runs. LoadData and SaveData move six fields
 * through a comma-separated text form. Price, exp and level values come from the shared config and
 * refine tables, and equip queries read the slot lists in PlayerData.Instance.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using DS_ServerClient;
using ItemStateType = DS_ServerClient.UserStat;

/// <summary>
/// One stat slot that pairs a stat kind with its value; the kind NONE marks the slot as empty.
/// </summary>
public struct ItemStateData
{
	public ItemStateType StateType;
	public DSInt Value;
}

public class ItemData
{
	/// <summary>
	/// Number of stat slots. The constructor creates this many slots, and LoadXmlData reads this
	/// many entries from the row's STAT_NAME and STAT_BASE arrays.
	/// </summary>
	public const int MAX_STATE_VALUE = 5;

	private DSInt m_UniqueId = 0;
	private string m_Name = "Empty";
	private DSInt m_PriceGold = -1;
	private string m_IconName = "Empty";

	private ItemGrade m_ItemGrade;
	private ItemCategory m_ItemCatagory = ItemCategory.ONEHAND;

	private bool m_IsNew;
	
	public DSInt m_RequestLevel = 0;

	public DSInt m_DoubleATKRate = 0;
	
	private DSBool m_AreaATK = false;
	
	private string m_ProcSkillName = string.Empty;
	public DSInt m_ProcSkillRate = 0;
	
	public DSInt m_GuardAbsorbRate = 0;

	public DSInt m_ATKTurn = 0;
	public DSInt m_MinATK = 0;
	public DSInt m_MaxATK = 0;
	public DSInt m_ATK = 0;
	public DSInt m_ACC = 0;
	public DSInt m_Evade = 0;
	public DSInt m_DEF = 0;
	public DSInt m_BLK = 0;
	public DSInt m_DR = 0;
	public DSInt m_HP = 0;
	public DSInt m_DEFRate = 0;

	public DSInt m_guardbreak = 0;

	public Item_Data m_tabledata;

	// For for Skill
	public PetClass m_class { get; set; }

	/// <summary>
	/// The constructor argument only sets capacity; the slots themselves are added by the
	/// constructor.
	/// </summary>
	private List<ItemStateData> m_StateList = new List<ItemStateData>(MAX_STATE_VALUE);

	public bool sellable = true;

	public ItemData()
	{
		// The constructor adds exactly five empty slots so that LoadXmlData can assign
		// m_StateList[i] by index. Assigning to an index that does not exist yet would throw.
		ItemStateData StateData;
		StateData.StateType = ItemStateType.NONE;
		StateData.Value = 0;
		m_StateList.Add( StateData );
		m_StateList.Add( StateData );
		m_StateList.Add( StateData );
		m_StateList.Add( StateData );
		m_StateList.Add( StateData );
	}
	
	public static ItemData CreateItem( SharedItemData sid )
	{
		// A null shared record gives a null item rather than an exception.
		if ( sid == null )
		{
			return null;
		}

		return CreateItem( sid.TableId, sid.ItemUniqueId, sid.Level, sid.Exp, sid.Amount );
	}

	public static ItemData CreateItem( int p_ItemId, int p_UniquiID, int p_Level, int p_EXP, int p_Amount )
	{
		// Finds the row by a linear scan over every row and matching ID. If no row matches, it
		// returns null. p_Level is passed on as the refine level.
		foreach( KeyValuePair< string, Item_Data > data in DSTableDB.Item.rowsByNAME )
		{
			if ( data.Value.ID == p_ItemId )
			{
				return CreateItem(data.Value.NAME, p_UniquiID, p_Level, p_EXP, p_Amount);
			}
		}
		return null;
	}
	
	public static ItemData CreateItem( string p_ItemName, int p_UniquiID, int p_RefineLevel, int p_EXP, int p_Amount )
	{
		// Name must be set before LoadXmlData, because that method and UpdateItemInfo both look up
		// the table row by Name.
		ItemData Item = new ItemData();
		Item.UniqueId = p_UniquiID;
		Item.RefineLevel = p_RefineLevel;
		Item.EXP = p_EXP;
		Item.Amount = p_Amount;
		Item.Name = p_ItemName;
		
		Item.LoadXmlData();
		
		Item.UpdateItemInfo();
		
		return Item;
	}
	
	public void LoadXmlData()
	{
		// Caches the row in m_tabledata; GetFeedExp and GetExpectedLevel read it later. bool.Parse
		// throws unless AREA_ATK reads as true or false.
		Item_Data data = m_tabledata = DSTableDB.Item.rowsByNAME[Name];
		
		TableID = data.ID;
		AreaATK = (DSBool)bool.Parse(data.AREA_ATK);
		m_MinATK = data.ATK_MIN;
		m_MaxATK = data.ATK_MAX;
		m_ATKTurn = (byte)data.ATK_TURN;
		m_guardbreak = data.GUARD_BREAK_RATE;
		ProcSkillName = data.PROC_SKILL;
		m_ProcSkillRate = data.PROC_SKILL_RATE;
		m_DoubleATKRate = data.DOUBLE_ATK_RATE;
		DualWieldRate = data.DUAL_WIELD_RATE;
		IconName = data.ICON_MALE;
		ItemCategory = DSUtil.ParseEnum<ItemCategory>(data.CATEGORY);
		ItemEquipSlotType = DSUtil.ParseEnum<ItemEquipSlotType>(data.EQUIP_SLOT);
		ItemGrade = DSUtil.ParseEnum<ItemGrade>(data.GRADE);
		Name = data.NAME;
		m_PriceGold = data.PRICE_GOLD;
		MaxStack = data.MAX_STACK;
		MaxRefineLevel = data.MAX_REFINE;
		m_RequestLevel = data.REQUIRE_LEVEL;
		m_class = DSUtil.Str2Class( data.CLASS );
		SwingFX = data.SWING_FX;
		UseSkillName = data.USE_SKILL_NAME;
		UseCoolID = data.USE_COOL_ID;
		UseCoolTurn = data.USE_COOL_TURN;

		for ( int i = 0; i < MAX_STATE_VALUE; i++ )
		{
			// A slot whose table name is the text of NONE keeps its current value, which on a new
			// item is the empty slot.
			if ( data.STAT_NAME[i] != ItemStateType.NONE.ToString() )
			{
				ItemStateData stateData;
				stateData.StateType = DSUtil.ParseEnum<ItemStateType>(data.STAT_NAME[i]);
				stateData.Value = data.STAT_BASE[i];
				m_StateList[ i ] = stateData;
			}
		}

		// The check is case-sensitive, so only the exact text TRUE makes the item unsellable.
		sellable = (data.NO_SELL != "TRUE");
	}
	
	public int GetRubitBuy()
	{
		// Unit gold price times stack size, for example 50 × 3 = 150.
		return m_PriceGold * Amount;
	}
	
	public int GetRubitSale()
	{
		int Level = RefineLevel < 1 ? 1 : RefineLevel;
		int SellRate = (int)DSTableDB.SharedConfig.rowsByNAME["ITEM_SELL_RATE"].INTVALUE;
		int RefineWeight = (int)DSTableDB.SharedConfig.rowsByNAME["ITEM_SELL_REFINE_WEIGHT"].INTVALUE;
		// The integer division by 100 happens before the refine factor. Example: price 200,
		// SellRate 30, RefineWeight 10, RefineLevel 3 gives 200*30/100 = 60, then 60 × (1 +
		// 2*10/100.0) = 72.
		int RubySale = (int)(m_PriceGold * SellRate / 100 * (1.0 + (Level - 1) * RefineWeight / 100.0));
		
		// Each unit sells for at least 1 before the result is multiplied by Amount.
		return Mathf.Max( 1, RubySale ) * Amount;
	}

	public int GetMaxExp()
	{
		int maxExp = 1;
		// Gives 0 unless both the required level and the refine level are positive. Otherwise it
		// takes the grade's REQ_EXP at the combined level and applies REQUIRE_XP_REV as a
		// percentage, so 1000 at 80 becomes 800.
		if ( m_RequestLevel > 0 && RefineLevel > 0 )
		{
			maxExp = DSTableDB.Item_Refine.rowsByLEVEL[level].REQ_EXP[(int)m_ItemGrade];
			maxExp = (int)(maxExp * DSTableDB.Item.rowsByNAME[Name].REQUIRE_XP_REV * 0.01f);
		}
		else
		{
			maxExp = 0;
		}
		
		return maxExp;
	}
	
	public bool IsEquippable()
	{
		// True for weapon, shield, armor, ACC and POTION categories; any other category returns
		// false.
		switch ( m_ItemCatagory )
		{
		case ItemCategory.DAGGER:
		case ItemCategory.ONEHAND:
		case ItemCategory.TWOHAND:
		case ItemCategory.SHIELD:
		case ItemCategory.CHEST:
		case ItemCategory.LEG:
		case ItemCategory.ACC:
		case ItemCategory.POTION:
			return true;
		}
		return false;
	}
	
	public bool IsEquiped()
	{
		bool isEquiped = false;
		// Gear is checked against the player's equipment by unique id and potions against the
		// consumable slots. Any other category counts as not equipped.
		switch ( m_ItemCatagory )
		{
		case ItemCategory.DAGGER:
		case ItemCategory.ONEHAND:
		case ItemCategory.TWOHAND:
		case ItemCategory.SHIELD:
		case ItemCategory.CHEST:
		case ItemCategory.LEG:
		case ItemCategory.ACC:
			isEquiped = PlayerData.Instance.IsEquipItem( (int)m_UniqueId );
			break;
		case ItemCategory.POTION:
			isEquiped = PlayerData.Instance.IsEquipConsumeItem( (int)m_UniqueId );
			break;
		default:
			isEquiped = false;
			break;
		}
		return isEquiped;
	}

	// 현재 Item 정보를 토대로 새로운 아이템을 만든다.
	public ItemData Clone()
	{
		// A unique id of 0 keeps the copy from matching the original in lookups by unique id.
		// IsNew is not copied, so it stays false.
		ItemData Item = new ItemData();
		Item.UniqueId = 0;
		Item.RefineLevel = RefineLevel;
		Item.EXP = EXP;
		Item.Amount = Amount;
		Item.Name = Name;
	
		Item.LoadXmlData();
		
		Item.UpdateItemInfo();
		
		return Item;
	}

	public void ChangeLevel( int lv )
	{
		// Setting the refine level first lets UpdateItemInfo apply the refine stat bonus for the
		// new level.
		RefineLevel = lv;
		LoadXmlData();
		UpdateItemInfo();
	}

	public DSInt level
	{
		get
		{
			// An unrefined item uses its required level. Otherwise each refine step past the first
			// adds one, so required level 10 at refine 3 gives 12. This value is the key used for
			// Item_Refine rows.
			return RefineLevel == 0 ?
				m_RequestLevel : m_RequestLevel + RefineLevel - 1;
		}
	}

	public DSInt maxlevel
	{
		get
		{
			// The same formula using MaxRefineLevel, for example 10 + 5 − 1 = 14; GetExpectedLevel
			// never goes past it.
			return RefineLevel == 0 ?
				m_RequestLevel : m_RequestLevel + MaxRefineLevel - 1;
		}
	}
	
	public ConsumeItemEquipType GetEquipedSlotConsume()
	{
		ConsumeItemEquipType equipType = ConsumeItemEquipType.NONE;
		if ( IsEquiped() )
		{
			int i = 0;
			// The slot index is the item's position in the list. Null entries still advance i so
			// that positions stay aligned with the slot enum. The result is NONE when the item is
			// not equipped or is not found.
			foreach ( ItemData Item in PlayerData.Instance.EquipConsumeItem )
			{
				if ( Item == null )
				{
					i++;
					continue;
				}
				
				if ( Item.UniqueId == m_UniqueId )
				{
					equipType = (ConsumeItemEquipType)i;
					break;
				}
				i++;
			}
		}
		
		return equipType;
	}

	public ItemEquipType GetEquipedSlot()
	{
		ItemEquipType equipType = ItemEquipType.NONE;
		if ( IsEquiped() )
		{
			int i = 0;
			// Same positional search as the consumable version, over the equipment list.
			foreach ( ItemData Item in PlayerData.Instance.EquipItem )
			{
				if ( Item == null )
				{
					i++;
					continue;
				}
				
				if ( Item.UniqueId == m_UniqueId )
				{
					equipType = (ItemEquipType)i;
					break;
				}
				i++;
			}
		}
		else
		{
			equipType = ItemEquipType.NONE;
		}
		
		return equipType;
	}
	
	public bool LoadData( ref string[] p_LoadData, ref int p_StringIndex )
	{
		// Reads six fields in SaveData's order, starting at the shared cursor. Each read advances
		// the cursor, so several items can be read one after another from one split array. If the
		// array runs out first it returns false, leaving the item partly filled. A malformed
		// number or bool throws.
		int Length = p_LoadData.Length;
		if ( p_StringIndex >= Length )
			return false;
		
		m_UniqueId = int.Parse( p_LoadData[p_StringIndex++] );
		
		if ( p_StringIndex >= Length )
			return false;
		
		m_Name = p_LoadData[p_StringIndex++];
		
		if ( p_StringIndex >= Length )
			return false;
		
		m_IsNew = bool.Parse( p_LoadData[p_StringIndex++] );
		
		if ( p_StringIndex >= Length )
			return false;
		
		RefineLevel = int.Parse( p_LoadData[p_StringIndex++] );
		
		if ( p_StringIndex >= Length )
			return false;
		
		EXP = int.Parse( p_LoadData[p_StringIndex++] );
		
		if ( p_StringIndex >= Length )
			return false;
		
		Amount = int.Parse( p_LoadData[p_StringIndex++] );
		
		LoadXmlData();
		
		UpdateItemInfo();
		
		return true;
	}
	
	public void SaveData( ref System.Text.StringBuilder p_SaveData )
	{
		// Writes six fields, each followed by a comma, in the order LoadData reads them back.
		p_SaveData.Append( string.Format( "{0},", m_UniqueId.ToString() ) );
		p_SaveData.Append( string.Format( "{0},", m_Name.ToString() ) );
		p_SaveData.Append( string.Format( "{0},", m_IsNew.ToString() ) );
		p_SaveData.Append( string.Format( "{0},", RefineLevel.ToString() ) );
		p_SaveData.Append( string.Format( "{0},", EXP.ToString() ) );
		p_SaveData.Append( string.Format( "{0},", Amount.ToString() ) );
	}
	
	public DSInt UniqueId
	{
		get
		{
			return m_UniqueId;
		}
		set
		{
			m_UniqueId = value;
		}
	}
	
	public DSInt TableID { get; set; }
	
	public string Name
	{
		get
		{
			return m_Name;
		}
		set
		{
			m_Name = value;
		}
	}
	
	public string StringName
	{
		get
		{
			// Display text comes from the row's STRING_NAME through the item string table, not
			// from m_Name.
			return DSUtil.OutputString(DSTableDB.Item.rowsByNAME[m_Name].STRING_NAME, StringTableType.ITEM);
		}
	}
	
	public string IconName
	{
		get
		{
			return m_IconName;
		}
		set
		{
			m_IconName = value;
		}
	}
	
	public ItemGrade ItemGrade
	{
		get
		{
			return m_ItemGrade;
		}
		set
		{
			m_ItemGrade = value;
		}
	}
	
	public ItemCategory ItemCategory
	{
		get
		{
			return m_ItemCatagory;
		}
		set
		{
			m_ItemCatagory = value;
		}
	}
	
	public ItemEquipSlotType ItemEquipSlotType { get; set; }
	
	public bool IsNew
	{
		get
		{
			return m_IsNew;
		}
		set
		{
			m_IsNew = value;
		}
	}
	
	public void MarkAsShown()
	{
		// Clears the flag on the inventory entry that has the same unique id. If there is no such
		// entry, the item is reported to PlayerData by name as a shop item. The flag on this
		// object is cleared in both cases.
		if ( IsNew == true )
		{
			ItemData item = PlayerData.Instance.GetItem( (int)UniqueId );
			if ( item != null )
			{
				item.IsNew = false;
			}
			else
			{
				PlayerData.Instance.ShownShopItem( Name );
			}
			
			IsNew = false;
		}
	}
	
	public DSBool AreaATK
	{
		get
		{
			return m_AreaATK;
		}
		set
		{
			m_AreaATK = value;
		}
	}
	
	public string ProcSkillName
	{
		get
		{
			return m_ProcSkillName;
		}
		set
		{
			m_ProcSkillName = value;
		}
	}

	public DSInt DPTAttack
	{
		get
		{
			// Half of min + max + twice ATK, divided by ATKTurn and floored. For example, 10, 20
			// and ATK 5 give 40 × 0.5 = 20, and 20 over 2 turns gives 10.
			return Mathf.FloorToInt((m_MinATK + m_MaxATK + m_ATK * 2) * 0.5f / m_ATKTurn);
		}
	}
	
	public DSInt Amount { get; set; }
	public DSInt MaxStack { get; set; }
	
	public DSInt RefineLevel { get; set; }
	public DSInt MaxRefineLevel { get; set; }
	
	public DSInt RefineGroupID { get; set; }
	
	public DSInt EXP { get; set; }
	
	public DSInt DualWieldRate { get; set; }
	public string SwingFX { get; set; }

	public string UseSkillName { get; set; }
	public string UseCoolID { get; set; }
	public DSInt UseCoolTurn { get; set; }

	public bool IsWeapon
	{
		get
		{
			if ( m_ItemCatagory == ItemCategory.ONEHAND )
				return true;
			
			if ( m_ItemCatagory == ItemCategory.TWOHAND )
				return true;
			
			if ( m_ItemCatagory == ItemCategory.DAGGER )
				return true;
				
			return false;
		}
	}
	
	public bool IsShield
	{
		get
		{
			if ( m_ItemCatagory == ItemCategory.SHIELD )
				return true;
			
			return false;
		}
	}
	
	public bool IsArmor
	{
		get
		{
			if ( m_ItemCatagory == ItemCategory.CHEST )
				return true;
			
			if ( m_ItemCatagory == ItemCategory.LEG )
				return true;
			
			return false;
		}
	}
	
	/// <summary>
	/// Unlike IsCountItem below, COLLECT does not count as a consume item here.
	/// </summary>
	public bool IsConsumeItem
	{
		get
		{
			if ( m_ItemCatagory == ItemCategory.POTION )
				return true;
			
			if ( m_ItemCatagory == ItemCategory.MAGICSTONE )
				return true;
			
			return false;
		}
	}
	
	public static bool IsCountItem( ItemCategory p_Itemcatagory )
	{
		if ( p_Itemcatagory == ItemCategory.POTION )
			return true;
		
		if ( p_Itemcatagory == ItemCategory.MAGICSTONE )
			return true;
		
		if ( p_Itemcatagory == ItemCategory.COLLECT )
			return true;
		
		return false;
	}
	
	public void UpdateItemInfo()
	{
		// Only these eight totals are reset. MinATK, MaxATK and guard break come from LoadXmlData
		// instead.
		m_HP = 0;
		m_ATK = 0;
		m_DEF = 0;
		m_ACC = 0;
		m_DEFRate = 0;
		m_BLK = 0;
		m_DR = 0;
		m_Evade = 0;
		
		Item_Data data = m_tabledata = DSTableDB.Item.rowsByNAME[m_Name];

		AddState( data.STAT_NAME, data.STAT_BASE, 1 );
		// Base stats are added once and refine stats RefineLevel − 1 times, so refine 0 or 1 adds
		// no refine bonus. Refine ATK 3 at level 4 adds 9.
		AddState( data.REFINE_STAT, data.REFINE_BASE, RefineLevel - 1 );
	}
	
	private void AddState( string[] p_StateType, DSInt[] p_StateVale, int p_Multiple )
	{
		// A multiplier of zero or less adds nothing.
		if ( p_Multiple <= 0 )
			return;
	
		int i = 0;
		foreach ( string statetype in p_StateType )
		{
			ItemStateType EnumData = DSUtil.ParseEnum<ItemStateType>( statetype );
			if ( EnumData == ItemStateType.NONE )
			{
				// i advances on every entry, NONE included, so each name stays paired with the
				// value at the same index. Stat kinds that the switch does not list are skipped.
				++i;
				continue;
			}

			int iValue = p_StateVale[i];
			iValue *= p_Multiple;
			switch ( EnumData )
			{
			case ItemStateType.HP:
				m_HP += iValue;
				break;				
			case ItemStateType.ATK:
				m_ATK += iValue;
				break;							
			case ItemStateType.DEF:
				m_DEF += iValue;
				break;							
			case ItemStateType.ACC:
				m_ACC += iValue;
				break;							
			case ItemStateType.EVA:
				m_Evade += iValue;
				break;							
			case ItemStateType.BLK:
				m_BLK += iValue;
				break;							
			case ItemStateType.DR:
				m_DR += iValue;
				break;							
			case ItemStateType.DEFRATE:
				m_DEFRate += iValue;
				break;							
			case ItemStateType.NONE:
				break;					
			}
			
			++i;
		}
		
	}
	
	public string GetUsingItemDescription()
	{
		// These categories show their own table description. Every other category builds its text
		// from the use-skill's description template.
		if (	ItemCategory == ItemCategory.COLLECT ||
				ItemCategory == ItemCategory.CASH ||
				ItemCategory == ItemCategory.STAMINA_POINT ||
				ItemCategory == ItemCategory.STAMINA ||
				ItemCategory == ItemCategory.CHANGE_FACE ||
				ItemCategory == ItemCategory.GACHA)
		{
			return DSUtil.OutputString( DSTableDB.Item.rowsByNAME[m_Name].STRING_DESC, StringTableType.ITEM );
		}
		
		// Splitting on '#' puts literal text at even indices and placeholder tokens at odd ones.
		// For example, "Heals #EFFECT1_1# HP" splits into three parts, and the middle part is
		// replaced with the value. An even part count means an unpaired '#', which returns empty
		// text. An unknown token adds nothing.
		string text = string.Empty;
		
		// 사용아이템이 없는 경우
		if ( UseSkillName.Length <= 1 )
		{
			return text;
		}
		
		DSSkillTableData SkillData;
		if ( TableDataMgr.Instance.SkillTable.TryGetValue( UseSkillName, out SkillData ) == false )
		{
			return string.Empty;
		}

		string desc = DSUtil.OutputString( SkillData.STRING_DESC1, StringTableType.SKILL );
		
		string[] DescDivision = desc.Split( '#' );
		int Count = DescDivision.Length;
		
		// 공백 아이템 스크립트
		if ( Count % 2 == 0 )
			return text;
		
		
		for ( int i = 0 ; i < Count ; ++i )
		{
			if ( i % 2 == 0 )
			{
				text += DescDivision[i];
			}
			else
			{
				switch ( DescDivision[i] )
				{
				case "COOLTURN" :
					text += UseCoolTurn;
					continue;
				case "EFFECT1_DURATION" :
					text += SkillData.EFFECT[0].Duration.ToString();
					continue;
				case "EFFECT2_DURATION" :
					text += SkillData.EFFECT[1].Duration.ToString();
					continue;
				case "HIT_FX" :
					text += SkillData.HIT_FX;
					continue;
				case "EFFECT1_1" :
					text += SkillData.EFFECT[0].Base[0];
					continue;
				case "EFFECT1_2" :
					text += SkillData.EFFECT[0].Base[1];
					continue;
				case "EFFECT1_3" :
					text += SkillData.EFFECT[0].Base[2];
					continue;
				case "EFFECT2_1" :
					text += SkillData.EFFECT[1].Base[0];
					continue;
				case "EFFECT2_2" :
					text += SkillData.EFFECT[1].Base[1];
					continue;
				case "EFFECT2_3" :
					text += SkillData.EFFECT[1].Base[2];
					continue;
					
				}
			}
		}

		return text;
	}
	
	public int GetFeedExp()
	{
		// FEED_EXP for the current level and grade, scaled by FEED_XP_REV percent using integer
		// division, so 500 at 120 gives 600.
		return DSTableDB.Item_Refine.rowsByLEVEL[level].FEED_EXP[(int)ItemGrade] * m_tabledata.FEED_XP_REV / 100;
	}

	public int GetExpectedLevel( int exp )
	{
		// Simulates adding exp. Starting at level 10 with EXP 300, a gain of 900 and a requirement
		// of 1000 brings it to level 11 with 200 left. That is below the next requirement of 1200,
		// so the result is 11.
		int l = level;
		int e = EXP + exp;
		int r = DSTableDB.Item_Refine.rowsByLEVEL[l].REQ_EXP[(int)ItemGrade] * m_tabledata.REQUIRE_XP_REV / 100;
		while ( l < maxlevel && e >= r )
		{
			++l;
			e -= r;
			r = DSTableDB.Item_Refine.rowsByLEVEL[l].REQ_EXP[(int)ItemGrade] * m_tabledata.REQUIRE_XP_REV / 100;
		}
		return l;
	}
}
