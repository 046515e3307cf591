/*
 * Builds an in-memory index of monster dialogue group rows keyed by ID and offers lookups by any
 * single column. Create loads a DSTable through ResourceMgr, turns each row into a
 * Monster_Dialogue_Group_Data with Load, and stores it in rowsByID. Every SelectBy method then
 * scans that public dictionary and returns the rows whose chosen field equals the argument.
 */
using UnityEngine;
using System.Collections.Generic;


public class Monster_Dialogue_Group_Table
{
	/// <summary>
	/// Holds one entry per distinct ID, keyed by the row's ID cast back to int.
	/// </summary>
	public Dictionary<int, Monster_Dialogue_Group_Data> rowsByID = new Dictionary<int, Monster_Dialogue_Group_Data>();

	public Monster_Dialogue_Group_Table()
	{

	}

	/// <summary>
	/// The loaded resource must be a DSTable. Its rows are read in order from 0 to GetNumRows() -
	/// 1, so when two rows share an ID the earlier one is kept: if rows 3 and 7 both have ID 100,
	/// row 3 stays and row 7 is dropped without any message.
	/// </summary>
	public static Monster_Dialogue_Group_Table Create(string tableName)
	{
		Monster_Dialogue_Group_Table table = new Monster_Dialogue_Group_Table();
		DSTable data = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

		for (int i = 0; i < data.GetNumRows(); i++)
		{
			Monster_Dialogue_Group_Data rowData = new Monster_Dialogue_Group_Data();
			// Load runs before the duplicate check, so a row with a bad numeric cell throws here
			// even if its ID would have been skipped.
			rowData.Load(data, i);

			if (table.rowsByID.ContainsKey((int)rowData.ID))
			{
				continue;
			}

			table.rowsByID.Add((int)rowData.ID, rowData);
		}

		return table;
	}

	/// <summary>
	/// IDs are unique keys, so the result holds zero or one row; rowsByID.TryGetValue returns the
	/// same row without scanning.
	/// </summary>
	public List<Monster_Dialogue_Group_Data> SelectByID(int val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if ((int)pair.Value.ID== val)
				list.Add(pair.Value);
		}
		return list;
	}

	/// <summary>
	/// Each SelectBy method builds a new list on every call, scans all rows, and returns an empty
	/// list rather than null when nothing matches.
	/// </summary>
	public List<Monster_Dialogue_Group_Data> SelectByNAME(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			// String == is an ordinal, case-sensitive comparison, so "Orc" does not match "orc".
			if (pair.Value.NAME== val)
				list.Add(pair.Value);
		}
		return list;
	}

	/// <summary>
	/// Rates are compared as ints after casting from DSInt; several rows can share one rate, and
	/// all of them are returned.
	/// </summary>
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_ENCOUNTER_RATE(int val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if ((int)pair.Value.DIALOGUE_ENCOUNTER_RATE== val)
				list.Add(pair.Value);
		}
		return list;
	}

	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_MOB_DIE_RATE(int val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if ((int)pair.Value.DIALOGUE_MOB_DIE_RATE== val)
				list.Add(pair.Value);
		}
		return list;
	}

	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_PC_DIE_RATE(int val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if ((int)pair.Value.DIALOGUE_PC_DIE_RATE== val)
				list.Add(pair.Value);
		}
		return list;
	}

	/// <summary>
	/// The number in the method name is one-based while the array index is zero-based: ENCOUNTER1
	/// reads DIALOGUE_ENCOUNTER[0] and ENCOUNTER3 reads [2].
	/// </summary>
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_ENCOUNTER1(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_ENCOUNTER[0]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_ENCOUNTER2(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_ENCOUNTER[1]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_ENCOUNTER3(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_ENCOUNTER[2]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	/// <summary>
	/// MOB_DIE1 to MOB_DIE3 map to DIALOGUE_MOB_DIE[0] to [2], matching the column order used in
	/// Load.
	/// </summary>
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_MOB_DIE1(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_MOB_DIE[0]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_MOB_DIE2(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_MOB_DIE[1]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_MOB_DIE3(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_MOB_DIE[2]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	/// <summary>
	/// PC_DIE1 to PC_DIE3 map to DIALOGUE_PC_DIE[0] to [2], as filled in Load.
	/// </summary>
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_PC_DIE1(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_PC_DIE[0]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_PC_DIE2(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_PC_DIE[1]== val)
				list.Add(pair.Value);
		}
		return list;
	}
	public List<Monster_Dialogue_Group_Data> SelectByDIALOGUE_PC_DIE3(string val)
	{
		List<Monster_Dialogue_Group_Data> list = new List<Monster_Dialogue_Group_Data>();
		foreach (KeyValuePair<int, Monster_Dialogue_Group_Data> pair in rowsByID)
		{
			if (pair.Value.DIALOGUE_PC_DIE[2]== val)
				list.Add(pair.Value);
		}
		return list;
	}}
