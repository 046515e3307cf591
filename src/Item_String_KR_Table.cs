/*
 * Builds a lookup from the rows of a table resource. Create fetches the resource through
 * ResourceMgr, fills one Item_String_KR_Data per row, and adds it to rowsByID unless that ID is
 * already present. Lookups by ID, NAME or STRING each walk the whole dictionary and collect the
 * matches into a new list.
 */
using System.Collections.Generic;

/// <summary>
/// Item_String_KR table.
/// </summary>
public class Item_String_KR_Table
{
	public Dictionary<int, Item_String_KR_Data>	rowsByID	= new Dictionary<int, Item_String_KR_Data>();
	
	public Item_String_KR_Table()
	{
	}
	
	public static Item_String_KR_Table Create(string tableName)
	{
		Item_String_KR_Table	_table	= new Item_String_KR_Table();
		
		DSTable	dsTable	= ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		
		int	rows	= dsTable.GetNumRows();
		for (int i = 0; i < rows; i++)
		{
			Item_String_KR_Data	data	= new Item_String_KR_Data();
			data.Load(dsTable, i);
			if (_table.rowsByID.ContainsKey((int)data.ID))
				continue;
			_table.rowsByID.Add((int)data.ID, data);
		}
		return	_table;
	}
	
	/// <summary>
	/// IDs are dictionary keys, so the result holds zero or one row.
	/// </summary>
	public List<Item_String_KR_Data>	SelectByID(int val)
	{
		List<Item_String_KR_Data>	ret	= new List<Item_String_KR_Data>();
		foreach (KeyValuePair<int, Item_String_KR_Data> pair in rowsByID)
		{
			if ((int)pair.Value.ID == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	public List<Item_String_KR_Data>	SelectByNAME(string val)
	{
		List<Item_String_KR_Data>	ret	= new List<Item_String_KR_Data>();
		foreach (KeyValuePair<int, Item_String_KR_Data> pair in rowsByID)
		{
			if (pair.Value.NAME == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
	
	/// <summary>
	/// Matches by exact, case-sensitive equality on STRING. Several IDs may share one text, so more
	/// than one row can come back.
	/// </summary>
	public List<Item_String_KR_Data>	SelectBySTRING(string val)
	{
		List<Item_String_KR_Data>	ret	= new List<Item_String_KR_Data>();
		foreach (KeyValuePair<int, Item_String_KR_Data> pair in rowsByID)
		{
			if (pair.Value.STRING == val)
				ret.Add(pair.Value);
		}
		return	ret;
	}
}
