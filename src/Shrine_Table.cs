/*
 * Loads a named data table through ResourceMgr into Shrine_Data rows and stores them by their
 * numeric ID, keeping the first row for each ID. The SelectBy methods scan every stored row and
 * return a fresh list of matches, empty when none match. NAME, MESH and SKILL are kept exactly as
 * read, so searches on them are case-sensitive.
 */
using UnityEngine;
using System.Collections.Generic;
public class Shrine_Table 
{
	public Dictionary<int, Shrine_Data>  rowsByID = new Dictionary<int, Shrine_Data>();
	public Shrine_Table()
	{
	}

	public static Shrine_Table Create(string tableName)
	{
		Shrine_Table rows = new Shrine_Table();
	
		DSTable table = ResourceMgr.Instance.LoadData(tableName,ResourceType.TABLE) as DSTable;
	
		int numrows = table.GetNumRows();
	
		for(int i = 0 ; i < numrows; i++ )
		{
			Shrine_Data data = new Shrine_Data();
			data.Load(table, i);
		
			// A later row that repeats an ID is dropped, so SelectByID returns at most one row.
			if(!rows.rowsByID.ContainsKey(data.ID))
			{
				rows.rowsByID.Add(data.ID, data);
			}

		}
		return rows;
	}

	public List<Shrine_Data> SelectByID(int  val)
	{
		List<Shrine_Data> rows = new List<Shrine_Data>();
		foreach(KeyValuePair<int,Shrine_Data> kvp in rowsByID)
		{
			if(kvp.Value.ID == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Shrine_Data> SelectByNAME(string  val)
	{
		List<Shrine_Data> rows = new List<Shrine_Data>();
		foreach(KeyValuePair<int,Shrine_Data> kvp in rowsByID)
		{
			if(kvp.Value.NAME == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Shrine_Data> SelectByMESH(string  val)
	{
		List<Shrine_Data> rows = new List<Shrine_Data>();
		foreach(KeyValuePair<int,Shrine_Data> kvp in rowsByID)
		{
			if(kvp.Value.MESH == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Shrine_Data> SelectBySKILL(string  val)
	{
		List<Shrine_Data> rows = new List<Shrine_Data>();
		foreach(KeyValuePair<int,Shrine_Data> kvp in rowsByID)
		{
			if(kvp.Value.SKILL == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}


}


public class Shrine_Data
{
		public DSInt	ID;
		public string	NAME;
		public string	MESH;
		public string	SKILL;


	public Shrine_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		// ID goes through int.Parse into DSInt, so a non-numeric ID cell throws and aborts the
		// load.
		ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME");
		MESH = table.GetData(row, "MESH");
		SKILL = table.GetData(row, "SKILL");
	}
}
