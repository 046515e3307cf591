/*
 * Builds an in-memory index of refine rows. Create asks ResourceMgr for a table resource, turns
 * each row into an Item_Refine_Data through its Load method, and stores it in rowsByLEVEL keyed by
 * the parsed LEVEL. That public dictionary is the only state. The constructor leaves it empty, so
 * the Select methods find rows only after Create has run or the dictionary has been filled
 * directly. Every SelectBy method scans all stored rows and returns a new list of those whose
 * chosen column equals the argument.
 */
using System.Collections.Generic;

/// <summary>
/// Item_Refine table.
/// </summary>
public class Item_Refine_Table
{
	/// <summary>
	/// The key is LEVEL cast to int. A LEVEL seen again during Create is not added, so each key
	/// maps to the first row that carried it.
	/// </summary>
	public Dictionary<int, Item_Refine_Data>	rowsByLEVEL	= new Dictionary<int, Item_Refine_Data>();
	
	public Item_Refine_Table()
	{
	}
	
	/// <summary>
	/// Returns a new table on each call. The as cast yields null when the loaded resource is not a
	/// DSTable, and GetNumRows then throws NullReferenceException.
	/// </summary>
	public static Item_Refine_Table Create(string tableName)
	{
		Item_Refine_Table	_table	= new Item_Refine_Table();
		
		DSTable	dsTable	= ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		
		int	rows	= dsTable.GetNumRows();
		for (int i = 0; i < rows; i++)
		{
			Item_Refine_Data	data	= new Item_Refine_Data();
			// Load runs before the duplicate check, so a malformed row throws even when its LEVEL
			// is already stored.
			data.Load(dsTable, i);
			// For example, rows with LEVEL 3, 5, 3 leave two entries, 3 and 5, and the third row
			// is dropped silently.
			if (_table.rowsByLEVEL.ContainsKey((int)data.LEVEL))
				continue;
			_table.rowsByLEVEL.Add((int)data.LEVEL, data);
		}
		return	_table;
	}
	
	/// <summary>
	/// Because LEVEL is the dictionary key, this returns at most one row, the same one
	/// rowsByLEVEL[val] gives, or an empty list when the level is absent. It still walks every
	/// entry.
	/// </summary>
	public List<Item_Refine_Data>	SelectByLEVEL(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.LEVEL == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	/// <summary>
	/// Tests the first slot of REQ_EXP, filled from COMMON_REQ_EXP; the other SelectBy methods
	/// differ only in the array and slot they test. Several levels may share a value, so the list
	/// can hold many rows, in the dictionary's enumeration order.
	/// </summary>
	public List<Item_Refine_Data>	SelectByCOMMON_REQ_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.REQ_EXP[0] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByRARE_REQ_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.REQ_EXP[1] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByLEGEND_REQ_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.REQ_EXP[2] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByUNIQUE_REQ_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.REQ_EXP[3] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByCOMMON_FEED_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_EXP[0] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByRARE_FEED_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_EXP[1] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByLEGEND_FEED_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_EXP[2] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByUNIQUE_FEED_EXP(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_EXP[3] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByCOMMON_BASE_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.BASE_COST[0] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByRARE_BASE_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.BASE_COST[1] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByLEGEND_BASE_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.BASE_COST[2] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByUNIQUE_BASE_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.BASE_COST[3] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByCOMMON_FEED_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_COST[0] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByRARE_FEED_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_COST[1] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_Refine_Data>	SelectByLEGEND_FEED_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_COST[2] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	/// <summary>
	/// Tests slot 3 of FEED_COST, filled from UNIQUE_FEED_COST. An empty list means no stored level
	/// has this cost.
	/// </summary>
	public List<Item_Refine_Data>	SelectByUNIQUE_FEED_COST(int val)
	{
		List<Item_Refine_Data>	ret	= new List<Item_Refine_Data>();
		foreach (KeyValuePair<int, Item_Refine_Data> pair in rowsByLEVEL)
		{
			if ((int)pair.Value.FEED_COST[3] == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
}
