/*
 * Loads a named data table through ResourceMgr into Skill_String_KR_Data rows of ID, NAME and
 * STRING, keyed by numeric ID, with the first row kept when an ID repeats. The SelectBy methods
 * walk every stored row and collect exact matches into a new list, which is empty when nothing
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;
public class Skill_String_KR_Table 
{
	public Dictionary<int, Skill_String_KR_Data>  rowsByID = new Dictionary<int, Skill_String_KR_Data>();
	public Skill_String_KR_Table()
	{
	}

	public static Skill_String_KR_Table Create(string tableName)
	{
		Skill_String_KR_Table rows = new Skill_String_KR_Table();
	
		DSTable table = ResourceMgr.Instance.LoadData(tableName,ResourceType.TABLE) as DSTable;
	
		int numrows = table.GetNumRows();
	
		for(int i = 0 ; i < numrows; i++ )
		{
			Skill_String_KR_Data data = new Skill_String_KR_Data();
			data.Load(table, i);
		
			// Skipping repeats keeps Add from throwing and leaves SelectByID at most one result.
			if(!rows.rowsByID.ContainsKey(data.ID))
			{
				rows.rowsByID.Add(data.ID, data);
			}

		}
		return rows;
	}

	public List<Skill_String_KR_Data> SelectByID(int  val)
	{
		List<Skill_String_KR_Data> rows = new List<Skill_String_KR_Data>();
		foreach(KeyValuePair<int,Skill_String_KR_Data> kvp in rowsByID)
		{
			if(kvp.Value.ID == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_String_KR_Data> SelectByNAME(string  val)
	{
		List<Skill_String_KR_Data> rows = new List<Skill_String_KR_Data>();
		foreach(KeyValuePair<int,Skill_String_KR_Data> kvp in rowsByID)
		{
			// NAME keeps its original case, so == needs the argument spelled exactly as in the
			// table.
			if(kvp.Value.NAME == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_String_KR_Data> SelectBySTRING(string  val)
	{
		List<Skill_String_KR_Data> rows = new List<Skill_String_KR_Data>();
		foreach(KeyValuePair<int,Skill_String_KR_Data> kvp in rowsByID)
		{
			if(kvp.Value.STRING == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}


}

public class Skill_String_KR_Data
{
		public DSInt	ID;
		public string	NAME;
		public string	STRING;


	public Skill_String_KR_Data()
	{
	}

	public void Load(DSTable table, int row)
	{
		// A non-numeric ID cell makes int.Parse throw, stopping the whole load.
		ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME");
		STRING = table.GetData(row, "STRING");
	}
}
