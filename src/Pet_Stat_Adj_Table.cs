/*
 * Builds a lookup of stat adjustment rows keyed by upper-cased TYPE and offers linear-scan queries
 * over them. Create reads each row through Pet_Stat_Adj_Data.Load and stores only the first row
 * for each TYPE. Every SelectBy method visits all rows and returns a fresh list, which is empty
 * when no row matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Pet_Stat_Adj_Table
{
	public Dictionary<string,Pet_Stat_Adj_Data> rowsByTYPE = new Dictionary<string,Pet_Stat_Adj_Data>();	//PK

	public Pet_Stat_Adj_Table(){}
	
	public static Pet_Stat_Adj_Table Create (string tableName)
	{
		Pet_Stat_Adj_Table table = new Pet_Stat_Adj_Table();
		// A resource that does not load as a DSTable gives null here, and the row count call then
		// fails before any row is read.
		DSTable tableRead = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int i, imax = tableRead.GetNumRows();			
		for (i=0; i<imax; i++)
		{
			Pet_Stat_Adj_Data any = new Pet_Stat_Adj_Data();
			any.Load(tableRead, i);
			
			// Skipping a TYPE that is already present keeps the first occurrence and avoids the
			// exception Dictionary.Add raises for a repeated key; rows typed ab and AB both become
			// AB, so only the first of them is kept.
			if (table.rowsByTYPE.ContainsKey(any.TYPE))
				continue;
			
			table.rowsByTYPE.Add((any.TYPE), any);
		}
		return table;
	}

	/// <summary>
	/// Returns at most one row, because keys are unique and equal to TYPE; val must be upper-case
	/// to match.
	/// </summary>
	public List<Pet_Stat_Adj_Data> SelectByTYPE(System.String val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.TYPE==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	/// <summary>
	/// STRING_NAME and COLOR are compared as read, without case folding, so the match is
	/// case-sensitive and may return several rows.
	/// </summary>
	public List<Pet_Stat_Adj_Data> SelectBySTRING_NAME(System.String val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.STRING_NAME==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Adj_Data> SelectByATK(System.Int32 val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.ATK==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Adj_Data> SelectByDEF(System.Int32 val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.DEF==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Adj_Data> SelectByHP(System.Int32 val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.HP==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Adj_Data> SelectByACC(System.Int32 val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.ACC==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Adj_Data> SelectByEVA(System.Int32 val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.EVA==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Adj_Data> SelectByCOLOR(System.String val)
	{
		List<Pet_Stat_Adj_Data> retVal = new List<Pet_Stat_Adj_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Adj_Data> kvp in rowsByTYPE) {
			if (kvp.Value.COLOR==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}
}
