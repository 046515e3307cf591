/*
 * Reads popup message rows from a table resource and indexes them by integer ID, keeping the first
 * row for each ID. Create calls PopupMessage_Data.Load for each row in turn. Load parses ID,
 * LEVEL, LEVELCAP, PETSLOT and TUTORIAL as integers and keeps the other columns as raw text. Each
 * SelectBy method walks every stored row and collects the rows whose chosen field equals the
 * argument. It compares integers for the parsed columns and uses ordinal string equality for the
 * text columns.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupMessage_Table
{
	/// <summary>
	/// Holds at most one row per ID. Dictionary enumeration order is not guaranteed, so callers
	/// should not rely on Select results following the source row order.
	/// </summary>
	public Dictionary<int, PopupMessage_Data> rowsByID = new Dictionary<int, PopupMessage_Data>();

	// constructor.
	public PopupMessage_Table()
	{
	}

	//load file.
	public static PopupMessage_Table Create(string tableName)
	{
		PopupMessage_Table table = new PopupMessage_Table();
		// If the resource is not a DSTable, the as cast gives null and GetNumRows below throws.
		DSTable tb = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		for(int row = 0 ; row < tb.GetNumRows() ; row++)
		{
			PopupMessage_Data data = new PopupMessage_Data();
			data.Load(tb, row);

			// Duplicate IDs are skipped, so a second row with ID 5 never replaces the first.
			if(table.rowsByID.ContainsKey((int)data.ID))
				continue;

			table.rowsByID.Add((int)data.ID, data);
		}

		return table;
	}

	public List<PopupMessage_Data> SelectByID(int val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			// The dictionary key is the row's ID, so this returns at most one match.
			if((int)ele.Value.ID == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByLEVEL(int val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			// LEVEL is not unique, so several messages can come back. Each call builds a new list
			// from a full scan.
			if((int)ele.Value.LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByITEM(string val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			// String columns are compared with ==, so a null argument matches rows whose field is
			// null, and case matters.
			if(ele.Value.ITEM == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectBySTAGE(string val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			if(ele.Value.STAGE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByTEXT(string val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			// TEXT is compared exactly, with case and whitespace significant, because Load stores
			// it unchanged.
			if(ele.Value.TEXT == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByLEVELCAP(int val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			if((int)ele.Value.LEVELCAP == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByPAGE(string val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			if(ele.Value.PAGE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByPETSLOT(int val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			// PETSLOT was parsed to a DSInt and is cast back to int here, so the comparison is
			// numeric, not textual.
			if((int)ele.Value.PETSLOT == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectBySOUND(string val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			if(ele.Value.SOUND == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByURL(string val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			if(ele.Value.URL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<PopupMessage_Data> SelectByTUTORIAL(int val)
	{
		List<PopupMessage_Data> result = new List<PopupMessage_Data>();
		foreach(KeyValuePair<int, PopupMessage_Data> ele in rowsByID)
		{
			if((int)ele.Value.TUTORIAL == val)
				result.Add(ele.Value);
		}
		return result;
	}
}

public class PopupMessage_Data
{
	public DSInt ID;    
	public DSInt LEVEL;    
	public string ITEM;    
	public string STAGE;    
	public string TEXT;    
	public DSInt LEVELCAP;    
	public string PAGE;    
	public DSInt PETSLOT;    
	public string SOUND;    
	public string URL;    
	public DSInt TUTORIAL;    

	public PopupMessage_Data()
    {
    }

	public void Load(DSTable table, int row)
	{
		// Every integer column goes through int.Parse, so an empty or non-numeric cell in any of
		// the five throws and no table is returned.
		ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		LEVEL = (DSInt)int.Parse(table.GetData(row, "LEVEL"));
		// Text columns are stored exactly as read, with no trimming or case change, unlike integer
		// columns.
		ITEM = table.GetData(row, "ITEM");
		STAGE = table.GetData(row, "STAGE");
		TEXT = table.GetData(row, "TEXT");
		LEVELCAP = (DSInt)int.Parse(table.GetData(row, "LEVELCAP"));
		PAGE = table.GetData(row, "PAGE");
		PETSLOT = (DSInt)int.Parse(table.GetData(row, "PETSLOT"));
		SOUND = table.GetData(row, "SOUND");
		URL = table.GetData(row, "URL");
		TUTORIAL = (DSInt)int.Parse(table.GetData(row, "TUTORIAL"));
	}
}
