/*
 * Loads a chat table into a dictionary keyed by row ID and offers linear scans that filter its
 * rows on one column each. Create must fill rowsByID before any SelectBy method can return rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageChat_Table
{
	public Dictionary<int, StageChat_Data> rowsByID = new Dictionary<int, StageChat_Data>();
	public static StageChat_Table Create(string tableName)
	{
		StageChat_Table table = new StageChat_Table();
		DSTable DsTable = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int rowCount = DsTable.GetNumRows();
		for (int i = 0; i < rowCount; ++i)
		{
			StageChat_Data row = new StageChat_Data();
			row.Load(DsTable, i);
			// Only the first row seen for an ID is kept. Later rows with the same ID are skipped
			// without notice.
			if (table.rowsByID.ContainsKey((int)row.ID) == true)
			{
				continue;
			}
			table.rowsByID.Add((int)row.ID, row);
		}
		return table;
	}
	/// <summary>
	/// Each call returns a new list, which is empty when nothing matches. Because the keys are
	/// unique IDs, the list holds at most one row.
	/// </summary>
	public List<StageChat_Data> SelectByID(int val)
	{
		List<StageChat_Data> rows = new List<StageChat_Data>();
		foreach (var item in rowsByID)
		{
			if ((int)item.Value.ID == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	/// <summary>
	/// String == compares ordinally and case-sensitively, so a value that differs only in case
	/// finds nothing.
	/// </summary>
	public List<StageChat_Data> SelectBySTAGE(string val)
	{
		List<StageChat_Data> rows = new List<StageChat_Data>();
		foreach (var item in rowsByID)
		{
			if (item.Value.STAGE == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<StageChat_Data> SelectByTICK(int val)
	{
		List<StageChat_Data> rows = new List<StageChat_Data>();
		foreach (var item in rowsByID)
		{
			if ((int)item.Value.TICK == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
	public List<StageChat_Data> SelectBySCRIPT(string val)
	{
		List<StageChat_Data> rows = new List<StageChat_Data>();
		foreach (var item in rowsByID)
		{
			if (item.Value.SCRIPT == val)
			{
				rows.Add(item.Value);
			}
		}
		return rows;
	}
}

public class StageChat_Data
{
	public DSInt ID;
	public string STAGE;
	public DSInt TICK;
	public string SCRIPT;
	/// <summary>
	/// Parses ID and TICK with int.Parse, so a non-numeric cell throws and stops Create for the
	/// whole table.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID = int.Parse(table.GetData(row, "ID"));
		STAGE = table.GetData(row, "STAGE");
		TICK = int.Parse(table.GetData(row, "TICK"));
		SCRIPT = table.GetData(row, "SCRIPT");
	}
};
