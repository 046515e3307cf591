/*
 * Builds an in-memory index of arena rows from a DSTable resource, keyed by tier, and answers
 * linear-scan lookups on each column. Create loads the table through ResourceMgr, turns each row
 * into an Arena_Data via its Load method and keeps the first row for each tier. Every SelectBy
 * method then walks that dictionary and returns the matching rows in a new list.
 */
using System.Collections.Generic;

public class Arena_Table
{
	/// <summary>
	/// Keyed by the row's TIER cast to int. A later row with an already-seen tier is dropped, so if
	/// rows 0 and 3 are both tier 2, only row 0 is kept.
	/// </summary>
	public Dictionary<int, Arena_Data> rowsByTIER = new Dictionary<int, Arena_Data>();

	public static Arena_Table Create(string tableName)
	{
		Arena_Table table = new Arena_Table();
		// The resource must be a DSTable: the as-cast gives null for anything else, and GetNumRows
		// then throws NullReferenceException.
		DSTable data = (ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable);
		int numRows = data.GetNumRows();
		for(int i = 0; i < numRows; ++i)
		{
			Arena_Data rowData = new Arena_Data();
			rowData.Load(data, i);
			if(table.rowsByTIER.ContainsKey((int)rowData.TIER))
				continue;
			table.rowsByTIER.Add((int)rowData.TIER, rowData);
		}
		return table;
	}
	/// <summary>
	/// The dictionary key is this same int TIER, so this returns at most one row. An unknown tier
	/// yields an empty list, not null.
	/// </summary>
	public List<Arena_Data> SelectByTIER(int val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if((int)item.Value.TIER == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	/// <summary>
	/// String columns match with ==, an ordinal, case-sensitive comparison. Every SelectBy other
	/// than SelectByTIER scans all rows and may return several.
	/// </summary>
	public List<Arena_Data> SelectBySTRING(string val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if(item.Value.STRING == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByRANK2_REQUIRE_POINT(int val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if((int)item.Value.RANK2_REQUIRE_POINT == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByRANK3_REQUIRE_POINT(int val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if((int)item.Value.RANK3_REQUIRE_POINT == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByRANK4_REQUIRE_POINT(int val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if((int)item.Value.RANK4_REQUIRE_POINT == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByRANK5_REQUIRE_POINT(int val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if((int)item.Value.RANK5_REQUIRE_POINT == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByNEXT_TIER_REQUIRE_POINT(int val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if((int)item.Value.NEXT_TIER_REQUIRE_POINT == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByTEXTURE_FEMALE(string val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if(item.Value.TEXTURE_FEMALE == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
	public List<Arena_Data> SelectByTEXTURE_MALE(string val)
	{
		List<Arena_Data> resultList = new List<Arena_Data>();
		foreach(KeyValuePair<int, Arena_Data> item in rowsByTIER)
		{
			if(item.Value.TEXTURE_MALE == val)
			{
				resultList.Add(item.Value);
			}
		}
		return resultList;
	}
}
