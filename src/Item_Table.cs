/*
 * Builds an in-memory item table keyed by upper-cased item name and answers single-column equality
 * queries against it. Create loads the named table resource, turns each row into an Item_Data
 * through Load, and keeps only the first row seen for each name. Each SelectBy method walks every
 * stored row and collects those whose one field equals the argument. A query is therefore linear
 * in the row count and returns a new list, which is empty when nothing matches. Rows dropped as
 * duplicate names are invisible to every query.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_Table
{
	//by NAME
	public Dictionary<string, Item_Data> rowsByNAME = new Dictionary<string, Item_Data>();

	/// <summary>
	/// Starts with an empty dictionary; Create is what fills it from a resource.
	/// </summary>
	public Item_Table()
	{

	}

	/// <summary>
	/// Builds a new table on every call rather than reusing one. Any exception from loading or from
	/// parsing a row propagates, so a partly filled table is never returned.
	/// </summary>
	public static Item_Table Create(string tableName)
	{
		Item_Table newTable = new Item_Table();

		// With as, a loaded object that is not a DSTable becomes null, and the GetNumRows call
		// below then throws NullReferenceException.
		var table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int rows = table.GetNumRows();
		// Rows are visited from index 0 upward, and that order decides which of several same-named
		// rows is kept.
		for (int i=0; i<rows; ++i)
		{
			Item_Data data = new Item_Data();
			data.Load(table, i);
			// The first row wins. If rows 3 and 9 both have NAME "POTION", row 9 is parsed and
			// then discarded. Because Load runs before this check, a bad number in a row that
			// would be discarded still aborts Create.
			if(newTable.rowsByNAME.ContainsKey(data.NAME) == true)
			{
				continue;
			}
			// Add throws on a repeated key, and the check above keeps that from happening.
			newTable.rowsByNAME.Add(data.NAME, data);
		}

		return newTable;
	}


	/// <summary>
	/// Scans every row because IDs are not keys. Deduplication is by name only, so two differently
	/// named rows that share an ID both come back.
	/// </summary>
	public List<Item_Data> SelectByID(int val)
	{
		// The list is new per call, so callers can change it without touching the table. The
		// Item_Data objects inside it are the same instances stored in rowsByNAME, so edits to
		// them are seen by later queries.
		List<Item_Data> result = new List<Item_Data>();
		// The stored DSInt is cast to int before being compared with val.
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.ID == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Each stored NAME is upper-cased and equals its own key, so this returns at most one row, and
	/// only for an upper-case argument. "potion" finds nothing, while "POTION" finds the stored
	/// row.
	/// </summary>
	public List<Item_Data> SelectByNAME(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.NAME == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// String == compares ordinally and case-sensitively with no trimming, so val must match the
	/// stored text character for character.
	/// </summary>
	public List<Item_Data> SelectByDESC(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.DESC == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Unlike NAME, this field is stored as read, so the argument's case must match the table cell.
	/// </summary>
	public List<Item_Data> SelectBySTRING_NAME(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STRING_NAME == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Two nulls compare equal under string ==, so a null val matches only rows whose STRING_DESC
	/// is null.
	/// </summary>
	public List<Item_Data> SelectBySTRING_DESC(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STRING_DESC == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// The price was parsed from text at load time, so val is compared with the number, not the
	/// cell text. A cell "0100" loads as 100 and is found with val 100.
	/// </summary>
	public List<Item_Data> SelectByPRICE_GOLD(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.PRICE_GOLD == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// The male and female icon fields are separate. An item whose two icons have the same name is
	/// returned both here and by SelectByICON_FEMALE.
	/// </summary>
	public List<Item_Data> SelectByICON_MALE(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.ICON_MALE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByICON_FEMALE(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.ICON_FEMALE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Several rows usually share a category, and the list holds every matching row that survived
	/// name deduplication.
	/// </summary>
	public List<Item_Data> SelectByCATEGORY(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.CATEGORY == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// CLASS is a plain string field, so a row with CLASS "WARRIOR" is not found by val "Warrior".
	/// </summary>
	public List<Item_Data> SelectByCLASS(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.CLASS == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByEQUIP_SLOT(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.EQUIP_SLOT == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// The field is kept as text, not a bool, so val must use the cell's exact spelling.
	/// </summary>
	public List<Item_Data> SelectByUSE_IN_COMBAT(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.USE_IN_COMBAT == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByGRADE(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.GRADE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Only equality is tested. val 99 does not return a row whose MAX_STACK is 98 or 100.
	/// </summary>
	public List<Item_Data> SelectByMAX_STACK(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.MAX_STACK == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Items usable at or below a level need one call per level, because this matches a single
	/// REQUIRE_LEVEL value.
	/// </summary>
	public List<Item_Data> SelectByREQUIRE_LEVEL(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.REQUIRE_LEVEL == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// The rate is compared as the integer stored in the table, with no scaling or rounding.
	/// </summary>
	public List<Item_Data> SelectByDUAL_WIELD_RATE(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.DUAL_WIELD_RATE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByDOUBLE_ATK_RATE(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.DOUBLE_ATK_RATE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByAREA_ATK(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.AREA_ATK == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// A row with PROC_SKILL_RATE 0 is returned for val 0 like any other value; zero gets no
	/// special handling.
	/// </summary>
	public List<Item_Data> SelectByPROC_SKILL_RATE(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.PROC_SKILL_RATE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByPROC_SKILL(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.PROC_SKILL == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// ATK_TURN was parsed with int.Parse, so a cell "-1" loads as -1 and is matched by val -1.
	/// </summary>
	public List<Item_Data> SelectByATK_TURN(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.ATK_TURN == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Only ATK_MIN is checked. To find rows whose range covers a number, a caller has to compare
	/// ATK_MIN and ATK_MAX outside this class.
	/// </summary>
	public List<Item_Data> SelectByATK_MIN(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.ATK_MIN == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByATK_MAX(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.ATK_MAX == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByMAX_REFINE(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.MAX_REFINE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Matches the stored effect name exactly; the string is not resolved or validated at load
	/// time.
	/// </summary>
	public List<Item_Data> SelectBySWING_FX(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.SWING_FX == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByUSE_SKILL_NAME(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.USE_SKILL_NAME == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByUSE_COOL_ID(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.USE_COOL_ID == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// The turn count is matched exactly. Rows that share a USE_COOL_ID can have different turn
	/// counts and come back from different calls here.
	/// </summary>
	public List<Item_Data> SelectByUSE_COOL_TURN(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.USE_COOL_TURN == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByREQUIRE_XP_REV(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.REQUIRE_XP_REV == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByFEED_XP_REV(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.FEED_XP_REV == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByREFINE_COST_REV(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.REFINE_COST_REV == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// The flag is text. Rows are found only by the exact cell value, not by any truthy
	/// interpretation of it.
	/// </summary>
	public List<Item_Data> SelectByNO_SELL(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.NO_SELL == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByGUARD_BREAK_RATE(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.GUARD_BREAK_RATE == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByNO_FEED(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.NO_FEED == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySKILL_ICON(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.SKILL_ICON == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySKILL_DESC(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.SKILL_DESC == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Rows whose number matches val in any other numeric column are not returned; only
	/// PC_RANK_POINT is read.
	/// </summary>
	public List<Item_Data> SelectByPC_RANK_POINT(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.PC_RANK_POINT == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySKILL_NAME(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.SKILL_NAME == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Index 0 of STAT_NAME holds the STAT_NAME1 column, so the method's suffix is one more than
	/// the array index.
	/// </summary>
	public List<Item_Data> SelectBySTAT_NAME1(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STAT_NAME[0] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_NAME2(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STAT_NAME[1] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_NAME3(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STAT_NAME[2] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_NAME4(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STAT_NAME[3] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Reads index 4, the last of the five slots allocated in Item_Data.
	/// </summary>
	public List<Item_Data> SelectBySTAT_NAME5(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.STAT_NAME[4] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Checks STAT_BASE[0] only. A value held in another slot, such as STAT_BASE[2], is not matched
	/// here.
	/// </summary>
	public List<Item_Data> SelectBySTAT_BASE1(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.STAT_BASE[0] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_BASE2(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.STAT_BASE[1] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_BASE3(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.STAT_BASE[2] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_BASE4(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.STAT_BASE[3] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectBySTAT_BASE5(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.STAT_BASE[4] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// REFINE_STAT has three slots, so these methods stop at suffix 3.
	/// </summary>
	public List<Item_Data> SelectByREFINE_STAT1(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.REFINE_STAT[0] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByREFINE_STAT2(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.REFINE_STAT[1] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByREFINE_STAT3(string val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if(row.Value.REFINE_STAT[2] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Same suffix-minus-one indexing as the stat methods, applied to the three-slot REFINE_BASE
	/// array.
	/// </summary>
	public List<Item_Data> SelectByREFINE_BASE1(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.REFINE_BASE[0] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	public List<Item_Data> SelectByREFINE_BASE2(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.REFINE_BASE[1] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

	/// <summary>
	/// Reads index 2, the highest index of the three-slot REFINE_BASE array created in Item_Data.
	/// </summary>
	public List<Item_Data> SelectByREFINE_BASE3(int val)
	{
		List<Item_Data> result = new List<Item_Data>();
		foreach(KeyValuePair<string, Item_Data> row in this.rowsByNAME)
		{
			//조건 확인
			if((int)row.Value.REFINE_BASE[2] == val)
			{
				result.Add(row.Value);
			}
		}

		return result;
	}

}
