/*
 * Indexes monster group rows by their upper-cased NAME and offers lookups by ID, NAME or any of
 * the ten monster slots. Create loads a DSTable through ResourceMgr, builds a Monster_Group_Data
 * for each row with Load, and adds it to rowsByNAME unless that name is already present. Each
 * SelectBy method then scans every stored row and returns those whose chosen field equals the
 * argument.
 */
using UnityEngine;
using System.Collections.Generic;


public class Monster_Group_Table
{
	/// <summary>
	/// Keys are NAME after ToUpper in Load, so names that differ only in case collapse into one
	/// key.
	/// </summary>
	public Dictionary<string, Monster_Group_Data> rowsByNAME = new Dictionary<string, Monster_Group_Data>();

	public Monster_Group_Table()
	{

	}

	/// <summary>
	/// Rows are read in order, and the first row with a given upper-cased name wins: rows named
	/// "Wolf" then "WOLF" leave only the first, stored under the key "WOLF".
	/// </summary>
	public static Monster_Group_Table Create(string tableName)
	{
		Monster_Group_Table table = new Monster_Group_Table();
		DSTable data = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

		for (int i = 0; i < data.GetNumRows(); i++)
		{
			Monster_Group_Data rowData = new Monster_Group_Data();
			rowData.Load(data, i);

			if (table.rowsByNAME.ContainsKey(rowData.NAME))
			{
				continue;
			}

			table.rowsByNAME.Add(rowData.NAME, rowData);
		}

		return table;
	}

	/// <summary>
	/// ID is not the key here, so rows that share an ID are all returned, in dictionary enumeration
	/// order.
	/// </summary>
	public List<Monster_Group_Data> SelectByID(int val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if ((int)pair.Value.ID== val)
				list.Add(pair.Value);
		}
		return list;
	}

	/// <summary>
	/// val is compared with the stored upper-cased NAME, so "wolf" returns an empty list while
	/// "WOLF" returns at most one row; a rowsByNAME lookup gives the same row directly.
	/// </summary>
	public List<Monster_Group_Data> SelectByNAME(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.NAME== val)
				list.Add(pair.Value);
		}
		return list;
	}

	/// <summary>
	/// Slot strings keep their table casing, so the match is exact and case-sensitive; MONSTER1
	/// reads index 0.
	/// </summary>
	public List<Monster_Group_Data> SelectByMONSTER1(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[0]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER2(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[1]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER3(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[2]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER4(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[3]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER5(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[4]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	/// <summary>
	/// MONSTER6 to MONSTER10 read indices 5 to 9; each call allocates a new list and returns it
	/// empty when no row matches.
	/// </summary>
	public List<Monster_Group_Data> SelectByMONSTER6(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[5]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER7(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[6]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER8(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[7]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER9(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[8]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Group_Data> SelectByMONSTER10(string val)
	{
		List<Monster_Group_Data> list = new List<Monster_Group_Data>();
		foreach (KeyValuePair<string, Monster_Group_Data> pair in rowsByNAME)
		{
			if (pair.Value.MONSTER[9]== val)
				list.Add(pair.Value);
		}
		return list;
	}}
