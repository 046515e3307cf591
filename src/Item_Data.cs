/*
 * Holds one item row from a loaded table as public fields, filled by Load from a DSTable and a row
 * index. Load reads each named column as a string. Text columns are stored as read, except NAME,
 * which is upper-cased. Numeric columns go through int.Parse and then an explicit cast to DSInt.
 * Five stat name/base pairs and three refine stat/base pairs live in fixed arrays, and slot 0
 * holds the column with suffix 1. A new object is empty until Load runs, so callers construct it
 * and then call Load for one row.
 */
using UnityEngine;
using System;

public class Item_Data
{ 
	public DSInt ID;
	public string NAME;
	public string DESC;
	public string STRING_NAME;
	public string STRING_DESC;
	public DSInt PRICE_GOLD;
	public string ICON_MALE;
	public string ICON_FEMALE;
	public string CATEGORY;
	public string CLASS;
	public string EQUIP_SLOT;
	public string USE_IN_COMBAT;
	public string GRADE;
	public DSInt MAX_STACK;
	public DSInt REQUIRE_LEVEL;
	public DSInt DUAL_WIELD_RATE;
	public DSInt DOUBLE_ATK_RATE;
	public string AREA_ATK;
	public DSInt PROC_SKILL_RATE;
	public string PROC_SKILL;
	public DSInt ATK_TURN;
	public DSInt ATK_MIN;
	public DSInt ATK_MAX;
	public DSInt MAX_REFINE;
	public string SWING_FX;
	public string USE_SKILL_NAME;
	public string USE_COOL_ID;
	public DSInt USE_COOL_TURN;
	public DSInt REQUIRE_XP_REV;
	public DSInt FEED_XP_REV;
	public DSInt REFINE_COST_REV;
	public string NO_SELL;
	public DSInt GUARD_BREAK_RATE;
	public string NO_FEED;
	public string SKILL_ICON;
	public string SKILL_DESC;
	public DSInt PC_RANK_POINT;
	public string SKILL_NAME;
	/// <summary>
	/// Allocated with five slots by the field initializer. Load writes indices 0 to 4 from columns
	/// STAT_NAME1 to STAT_NAME5, and Item_Table's SelectBySTAT_NAMEn methods read index n-1.
	/// </summary>
	public string[] STAT_NAME = new string[5];
	/// <summary>
	/// Shares its index with STAT_NAME, so STAT_BASE[i] and STAT_NAME[i] come from the
	/// same-numbered columns of one row.
	/// </summary>
	public DSInt[] STAT_BASE = new DSInt[5];
	/// <summary>
	/// Three slots, indexed like REFINE_BASE; index 0 comes from column REFINE_STAT1.
	/// </summary>
	public string[] REFINE_STAT = new string[3];
	public DSInt[] REFINE_BASE = new DSInt[3];

	/// <summary>
	/// Leaves every scalar field at its default. The arrays already exist from their initializers,
	/// so Load writes into them without allocating.
	/// </summary>
	public Item_Data()
	{

	}

	/// <summary>
	/// Reads one row by exact column name and overwrites every field. Fields are assigned top to
	/// bottom. If an int.Parse throws partway, the fields before it already hold this row's values
	/// and the later ones keep whatever they held before.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		// int.Parse throws on an empty cell, on text such as "12a", and on a value past int range
		// such as "3000000000". Every numeric column must therefore hold an in-range whole number.
		this.ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		// Upper-casing uses the current culture, and the result becomes the table's dictionary
		// key. "Iron Sword" and "IRON SWORD" both become "IRON SWORD", so they collide there.
		this.NAME = table.GetData(row, "NAME").ToUpper();
		this.DESC = table.GetData(row, "DESC");
		this.STRING_NAME = table.GetData(row, "STRING_NAME");
		this.STRING_DESC = table.GetData(row, "STRING_DESC");
		this.PRICE_GOLD = (DSInt)int.Parse(table.GetData(row, "PRICE_GOLD"));
		this.ICON_MALE = table.GetData(row, "ICON_MALE");
		this.ICON_FEMALE = table.GetData(row, "ICON_FEMALE");
		this.CATEGORY = table.GetData(row, "CATEGORY");
		this.CLASS = table.GetData(row, "CLASS");
		this.EQUIP_SLOT = table.GetData(row, "EQUIP_SLOT");
		this.USE_IN_COMBAT = table.GetData(row, "USE_IN_COMBAT");
		this.GRADE = table.GetData(row, "GRADE");
		this.MAX_STACK = (DSInt)int.Parse(table.GetData(row, "MAX_STACK"));
		this.REQUIRE_LEVEL = (DSInt)int.Parse(table.GetData(row, "REQUIRE_LEVEL"));
		this.DUAL_WIELD_RATE = (DSInt)int.Parse(table.GetData(row, "DUAL_WIELD_RATE"));
		this.DOUBLE_ATK_RATE = (DSInt)int.Parse(table.GetData(row, "DOUBLE_ATK_RATE"));
		this.AREA_ATK = table.GetData(row, "AREA_ATK");
		this.PROC_SKILL_RATE = (DSInt)int.Parse(table.GetData(row, "PROC_SKILL_RATE"));
		this.PROC_SKILL = table.GetData(row, "PROC_SKILL");
		this.ATK_TURN = (DSInt)int.Parse(table.GetData(row, "ATK_TURN"));
		this.ATK_MIN = (DSInt)int.Parse(table.GetData(row, "ATK_MIN"));
		this.ATK_MAX = (DSInt)int.Parse(table.GetData(row, "ATK_MAX"));
		this.MAX_REFINE = (DSInt)int.Parse(table.GetData(row, "MAX_REFINE"));
		this.SWING_FX = table.GetData(row, "SWING_FX");
		this.USE_SKILL_NAME = table.GetData(row, "USE_SKILL_NAME");
		this.USE_COOL_ID = table.GetData(row, "USE_COOL_ID");
		this.USE_COOL_TURN = (DSInt)int.Parse(table.GetData(row, "USE_COOL_TURN"));
		this.REQUIRE_XP_REV = (DSInt)int.Parse(table.GetData(row, "REQUIRE_XP_REV"));
		this.FEED_XP_REV = (DSInt)int.Parse(table.GetData(row, "FEED_XP_REV"));
		this.REFINE_COST_REV = (DSInt)int.Parse(table.GetData(row, "REFINE_COST_REV"));
		this.NO_SELL = table.GetData(row, "NO_SELL");
		this.GUARD_BREAK_RATE = (DSInt)int.Parse(table.GetData(row, "GUARD_BREAK_RATE"));
		this.NO_FEED = table.GetData(row, "NO_FEED");
		this.SKILL_ICON = table.GetData(row, "SKILL_ICON");
		this.SKILL_DESC = table.GetData(row, "SKILL_DESC");
		this.PC_RANK_POINT = (DSInt)int.Parse(table.GetData(row, "PC_RANK_POINT"));
		this.SKILL_NAME = table.GetData(row, "SKILL_NAME");
		// Column suffix 1 to 5 maps to array index 0 to 4.
		this.STAT_NAME[0] = table.GetData(row, "STAT_NAME1");
		this.STAT_NAME[1] = table.GetData(row, "STAT_NAME2");
		this.STAT_NAME[2] = table.GetData(row, "STAT_NAME3");
		this.STAT_NAME[3] = table.GetData(row, "STAT_NAME4");
		this.STAT_NAME[4] = table.GetData(row, "STAT_NAME5");
		this.STAT_BASE[0] = (DSInt)int.Parse(table.GetData(row, "STAT_BASE1"));
		this.STAT_BASE[1] = (DSInt)int.Parse(table.GetData(row, "STAT_BASE2"));
		this.STAT_BASE[2] = (DSInt)int.Parse(table.GetData(row, "STAT_BASE3"));
		this.STAT_BASE[3] = (DSInt)int.Parse(table.GetData(row, "STAT_BASE4"));
		this.STAT_BASE[4] = (DSInt)int.Parse(table.GetData(row, "STAT_BASE5"));
		this.REFINE_STAT[0] = table.GetData(row, "REFINE_STAT1");
		this.REFINE_STAT[1] = table.GetData(row, "REFINE_STAT2");
		this.REFINE_STAT[2] = table.GetData(row, "REFINE_STAT3");
		// Same suffix-to-index shift as the stat columns, over three slots instead of five.
		this.REFINE_BASE[0] = (DSInt)int.Parse(table.GetData(row, "REFINE_BASE1"));
		this.REFINE_BASE[1] = (DSInt)int.Parse(table.GetData(row, "REFINE_BASE2"));
		this.REFINE_BASE[2] = (DSInt)int.Parse(table.GetData(row, "REFINE_BASE3"));
	}
}
