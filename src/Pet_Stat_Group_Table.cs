/*
 * Builds an in-memory lookup of pet stat group rows from a named table resource. Create loads the
 * resource and turns each row into a Pet_Stat_Group_Data through its Load method. It stores each
 * row in rowsByNAME under the upper-cased NAME and keeps only the first row for each name. The
 * SelectBy methods then scan every stored row and return a new list of the rows whose chosen field
 * equals the argument, or an empty list when none match.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pet_Stat_Group_Table
{
	/// <summary>
	/// Keys are NAME after Load upper-cases it. Rows named "wolf" and "Wolf" therefore collide, and
	/// only the one read first is kept.
	/// </summary>
	public Dictionary<string, Pet_Stat_Group_Data> rowsByNAME = new Dictionary<string, Pet_Stat_Group_Data>();

	// constructor.
	public Pet_Stat_Group_Table()
	{
	}

	//load file.
	public static Pet_Stat_Group_Table Create(string tableName)
	{
		Pet_Stat_Group_Table table = new Pet_Stat_Group_Table();
		// If the loaded resource is not a DSTable, the as cast gives null and the first GetNumRows
		// call throws.
		DSTable tb = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		// Rows are read in index order, which is why the earliest duplicate is the one that
		// survives.
		for(int row = 0 ; row < tb.GetNumRows() ; row++)
		{
			Pet_Stat_Group_Data data = new Pet_Stat_Group_Data();
			data.Load(tb, row);

			// A repeated name is skipped silently instead of letting Dictionary.Add throw on the
			// duplicate key.
			if(table.rowsByNAME.ContainsKey(data.NAME))
				continue;

			table.rowsByNAME.Add(data.NAME, data);
		}

		return table;
	}

	public List<Pet_Stat_Group_Data> SelectByID(int val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			// This is a full linear scan with no index on ID, so rows with different names that
			// share an ID all come back.
			if((int)ele.Value.ID == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Stat_Group_Data> SelectByNAME(string val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			// Each key is its row's NAME, so this yields at most one row, and only for an
			// upper-case argument: "wolf" finds nothing where "WOLF" matches.
			if(ele.Value.NAME == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Stat_Group_Data> SelectByHP(string val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			// HP and the other stat columns keep the raw cell text, so matching is ordinal string
			// equality, and "10" does not match "010".
			if(ele.Value.HP == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Stat_Group_Data> SelectByATK(string val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			if(ele.Value.ATK == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Stat_Group_Data> SelectByDEF(string val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			if(ele.Value.DEF == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Stat_Group_Data> SelectByACCURACY(string val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			if(ele.Value.ACCURACY == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Stat_Group_Data> SelectByEVADE(string val)
	{
		List<Pet_Stat_Group_Data> result = new List<Pet_Stat_Group_Data>();
		foreach(KeyValuePair<string, Pet_Stat_Group_Data> ele in rowsByNAME)
		{
			if(ele.Value.EVADE == val)
				result.Add(ele.Value);
		}
		return result;
	}
}

public class Pet_Stat_Group_Data
{
	public DSInt ID;    
	public string NAME;    
	public string HP;    
	public string ATK;    
	public string DEF;    
	public string ACCURACY;    
	public string EVADE;    

	public Pet_Stat_Group_Data()
    {
    }

	public void Load(DSTable table, int row)
	{
		// int.Parse throws on a non-numeric ID cell, which aborts the whole Create call, so no
		// partial table is returned.
		ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME").ToUpper();
		HP = table.GetData(row, "HP");
		ATK = table.GetData(row, "ATK");
		DEF = table.GetData(row, "DEF");
		ACCURACY = table.GetData(row, "ACCURACY");
		EVADE = table.GetData(row, "EVADE");
	}
}
