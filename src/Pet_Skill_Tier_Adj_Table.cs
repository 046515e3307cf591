/*
 * Loads every row of a skill tier adjustment table into a dictionary keyed by the upper-cased
 * NAME, then answers queries by scanning those rows. Create must run first, since no other code
 * shown here fills rowsByNAME. Each SelectBy method walks all stored rows, compares one field with
 * the given value, and returns a new list of the matches, which is empty rather than null when
 * nothing matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Pet_Skill_Tier_Adj_Table
{
	/// <summary>
	/// Keys are the NAME values exactly as stored, already upper-cased by Load, so a direct lookup
	/// must pass an upper-case name.
	/// </summary>
	public Dictionary<string,Pet_Skill_Tier_Adj_Data> rowsByNAME = new Dictionary<string,Pet_Skill_Tier_Adj_Data>();	//PK

	public Pet_Skill_Tier_Adj_Table(){}
	
	public static Pet_Skill_Tier_Adj_Table Create (string tableName)
	{
		Pet_Skill_Tier_Adj_Table table = new Pet_Skill_Tier_Adj_Table();
		// tableName must name a resource that loads as a DSTable; otherwise the as cast yields
		// null and the row count call fails.
		DSTable tableRead = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int i, imax = tableRead.GetNumRows();			
		for (i=0; i<imax; i++)
		{
			Pet_Skill_Tier_Adj_Data any = new Pet_Skill_Tier_Adj_Data();
			// The row is loaded before the duplicate check because the key comes from the parsed
			// NAME.
			any.Load(tableRead, i);
			
			// With repeated names the first row wins: later rows are skipped, which also keeps
			// Dictionary.Add from throwing on a duplicate key.
			if (table.rowsByNAME.ContainsKey(any.NAME))
				continue;
			
			table.rowsByNAME.Add((any.NAME), any);
		}
		return table;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByID(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.ID==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	/// <summary>
	/// Since every key equals its row's NAME, this returns zero or one row; the string comparison
	/// is case-sensitive, so a lower-case name finds nothing.
	/// </summary>
	public List<Pet_Skill_Tier_Adj_Data> SelectByNAME(System.String val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.NAME==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	/// <summary>
	/// Matches on LV[0], the LV1 column; the other level selectors follow the same index mapping,
	/// so SelectByLV50 tests LV[5].
	/// </summary>
	public List<Pet_Skill_Tier_Adj_Data> SelectByLV1(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[0]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV10(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[1]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV20(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[2]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV30(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[3]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV40(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[4]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV50(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[5]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV60(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[6]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV70(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[7]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Skill_Tier_Adj_Data> SelectByLV80(System.Int32 val)
	{
		List<Pet_Skill_Tier_Adj_Data> retVal = new List<Pet_Skill_Tier_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Skill_Tier_Adj_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV[8]==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}
}
