/*
 * Loads a named data table through ResourceMgr into Social_Data rows of NAME and DATA, stored by
 * upper-cased NAME with the first row kept for each name. Both SelectBy methods scan every stored
 * row and return a new list of matches.
 */
using UnityEngine;
using System.Collections.Generic;
public class Social_Table 
{
	public Dictionary<string, Social_Data>  rowsByNAME = new Dictionary<string, Social_Data>();
	public Social_Table()
	{
	}

	public static Social_Table Create(string tableName)
	{
		Social_Table rows = new Social_Table();
	
		DSTable table = ResourceMgr.Instance.LoadData(tableName,ResourceType.TABLE) as DSTable;
	
		int numrows = table.GetNumRows();
	
		for(int i = 0 ; i < numrows; i++ )
		{
			Social_Data data = new Social_Data();
			data.Load(table, i);
		
			if(!rows.rowsByNAME.ContainsKey(data.NAME))
			{
				rows.rowsByNAME.Add(data.NAME, data);
			}

		}
		return rows;
	}

	public List<Social_Data> SelectByNAME(string  val)
	{
		List<Social_Data> rows = new List<Social_Data>();
		foreach(KeyValuePair<string,Social_Data> kvp in rowsByNAME)
		{
			// Stored names are upper-case, so only an upper-case argument can match, and at most
			// one row does.
			if(kvp.Value.NAME == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Social_Data> SelectByDATA(string  val)
	{
		List<Social_Data> rows = new List<Social_Data>();
		foreach(KeyValuePair<string,Social_Data> kvp in rowsByNAME)
		{
			if(kvp.Value.DATA == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}


}


public class Social_Data
{
		public string	NAME;
		public string	DATA;


	public Social_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		// ToUpper uses the current culture when it forms the key.
		NAME = table.GetData(row, "NAME").ToUpper();
		DATA = table.GetData(row, "DATA");
	}
}
