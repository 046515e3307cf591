/*
 * Loads a named data table through ResourceMgr into SharedConfig_Data rows. Load parses each row,
 * and the rows are stored by their upper-cased NAME. Each SelectBy method scans all stored rows
 * and returns a new list of matches, which is empty when none match, so the methods see data only
 * after Create.
 */
using UnityEngine;
using System.Collections.Generic;
public class SharedConfig_Table 
{
	public Dictionary<string, SharedConfig_Data>  rowsByNAME = new Dictionary<string, SharedConfig_Data>();
	public SharedConfig_Table()
	{
	}

	public static SharedConfig_Table Create(string tableName)
	{
		SharedConfig_Table rows = new SharedConfig_Table();
	
		DSTable table = ResourceMgr.Instance.LoadData(tableName,ResourceType.TABLE) as DSTable;
	
		int numrows = table.GetNumRows();
	
		for(int i = 0 ; i < numrows; i++ )
		{
			SharedConfig_Data data = new SharedConfig_Data();
			data.Load(table, i);
		
			// The first row wins: a later row whose NAME upper-cases to the same key, e.g. "Speed"
			// after "SPEED", is skipped instead of making Add throw.
			if(!rows.rowsByNAME.ContainsKey(data.NAME))
			{
				rows.rowsByNAME.Add(data.NAME, data);
			}

		}
		return rows;
	}

	/// <summary>
	/// ID is not the key here, so several stored rows can share an ID and all of them are returned.
	/// </summary>
	public List<SharedConfig_Data> SelectByID(int  val)
	{
		List<SharedConfig_Data> rows = new List<SharedConfig_Data>();
		foreach(KeyValuePair<string,SharedConfig_Data> kvp in rowsByNAME)
		{
			if(kvp.Value.ID == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	/// <summary>
	/// Stored names are upper-case and == is case-sensitive, so "speed" matches nothing while
	/// "SPEED" matches.
	/// </summary>
	public List<SharedConfig_Data> SelectByNAME(string  val)
	{
		List<SharedConfig_Data> rows = new List<SharedConfig_Data>();
		foreach(KeyValuePair<string,SharedConfig_Data> kvp in rowsByNAME)
		{
			if(kvp.Value.NAME == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<SharedConfig_Data> SelectBySTRINGVALUE(string  val)
	{
		List<SharedConfig_Data> rows = new List<SharedConfig_Data>();
		foreach(KeyValuePair<string,SharedConfig_Data> kvp in rowsByNAME)
		{
			if(kvp.Value.STRINGVALUE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<SharedConfig_Data> SelectByINTVALUE(int  val)
	{
		List<SharedConfig_Data> rows = new List<SharedConfig_Data>();
		foreach(KeyValuePair<string,SharedConfig_Data> kvp in rowsByNAME)
		{
			if(kvp.Value.INTVALUE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}


}


public class SharedConfig_Data
{
		public DSInt	ID;
		public string	NAME;
		public string	STRINGVALUE;
		public DSInt	INTVALUE;


	public SharedConfig_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		// int.Parse throws on an empty or non-numeric cell, and nothing here catches it, so one
		// bad row stops the whole Create.
		ID = int.Parse(table.GetData(row, "ID"));
		// ToUpper uses the current culture when it forms the key.
		NAME = table.GetData(row, "NAME").ToUpper();
		STRINGVALUE = table.GetData(row, "STRINGVALUE");
		INTVALUE = int.Parse(table.GetData(row, "INTVALUE"));
	}
}
