/*
 * Loads a pet training cost table resource into a dictionary keyed by GRADE, holding one row per
 * grade. It offers scans that return every row whose GRADE, STAT or SKILL equals a given integer.
 * Create reads rows in order through Pet_Training_Cost_Data.Load, and the first row with a given
 * grade wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pet_Training_Cost_Table
{
	public Dictionary<int, Pet_Training_Cost_Data> rowsByGRADE = new Dictionary<int, Pet_Training_Cost_Data>();

	// constructor.
	public Pet_Training_Cost_Table()
	{
	}

	//load file.
	public static Pet_Training_Cost_Table Create(string tableName)
	{
		Pet_Training_Cost_Table table = new Pet_Training_Cost_Table();
		DSTable tb = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		for(int row = 0 ; row < tb.GetNumRows() ; row++)
		{
			Pet_Training_Cost_Data data = new Pet_Training_Cost_Data();
			data.Load(tb, row);

			// GRADE is a DSInt, so it is cast to int to form the key. A later row with the same
			// grade is dropped without notice.
			if(table.rowsByGRADE.ContainsKey((int)data.GRADE))
				continue;

			table.rowsByGRADE.Add((int)data.GRADE, data);
		}

		return table;
	}

	public List<Pet_Training_Cost_Data> SelectByGRADE(int val)
	{
		List<Pet_Training_Cost_Data> result = new List<Pet_Training_Cost_Data>();
		foreach(KeyValuePair<int, Pet_Training_Cost_Data> ele in rowsByGRADE)
		{
			// Keys are unique grades, so this returns at most one row, or an empty list when the
			// grade is absent.
			if((int)ele.Value.GRADE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Training_Cost_Data> SelectBySTAT(int val)
	{
		List<Pet_Training_Cost_Data> result = new List<Pet_Training_Cost_Data>();
		foreach(KeyValuePair<int, Pet_Training_Cost_Data> ele in rowsByGRADE)
		{
			// STAT is not the key, so several grades can share a value and all matching rows are
			// returned.
			if((int)ele.Value.STAT == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Pet_Training_Cost_Data> SelectBySKILL(int val)
	{
		List<Pet_Training_Cost_Data> result = new List<Pet_Training_Cost_Data>();
		foreach(KeyValuePair<int, Pet_Training_Cost_Data> ele in rowsByGRADE)
		{
			if((int)ele.Value.SKILL == val)
				result.Add(ele.Value);
		}
		return result;
	}
}

public class Pet_Training_Cost_Data
{
	public DSInt GRADE;    
	public DSInt STAT;    
	public DSInt SKILL;    

	public Pet_Training_Cost_Data()
    {
    }

	public void Load(DSTable table, int row)
	{
		// All three columns go through int.Parse, so one empty or non-numeric cell throws and
		// stops the table from loading.
		GRADE = (DSInt)int.Parse(table.GetData(row, "GRADE"));
		STAT = (DSInt)int.Parse(table.GetData(row, "STAT"));
		SKILL = (DSInt)int.Parse(table.GetData(row, "SKILL"));
	}
}
