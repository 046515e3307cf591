/*
 * Loads a pet stat table into a dictionary keyed by upper-cased NAME and exposes one query per
 * column. Create reads the rows in order through Pet_Stat_Data.Load, keeps the first row for each
 * name, and returns the filled table. The SelectBy methods share one pattern: they scan every
 * stored row, compare one field with val, and collect the matches into a new list that is empty,
 * never null, when nothing matches. Their cost grows with the row count, even for NAME.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Pet_Stat_Table
{
	/// <summary>
	/// Filled only by Create; a table built with the public constructor starts empty, and every
	/// SelectBy call on it returns an empty list.
	/// </summary>
	public Dictionary<string,Pet_Stat_Data> rowsByNAME = new Dictionary<string,Pet_Stat_Data>();	//PK

	public Pet_Stat_Table(){}
	
	public static Pet_Stat_Table Create (string tableName)
	{
		Pet_Stat_Table table = new Pet_Stat_Table();
		// The as cast gives null for a resource that is not a DSTable, so tableName must name a
		// loadable table or the row count call fails.
		DSTable tableRead = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		// imax is read once; with zero rows the loop does nothing and an empty table is returned.
		int i, imax = tableRead.GetNumRows();			
		for (i=0; i<imax; i++)
		{
			Pet_Stat_Data any = new Pet_Stat_Data();
			// A parse failure inside Load throws out of Create, so one malformed row stops the
			// whole table from being built.
			any.Load(tableRead, i);
			
			// Names that match after upper-casing, such as pet and PET, keep only the earliest
			// row; later ones are dropped without notice rather than reaching Add, which would
			// throw.
			if (table.rowsByNAME.ContainsKey(any.NAME))
				continue;
			
			table.rowsByNAME.Add((any.NAME), any);
		}
		return table;
	}

	/// <summary>
	/// Nothing here enforces unique IDs, so this may return several rows; the comparison is between
	/// the row's DSInt field and the int val.
	/// </summary>
	public List<Pet_Stat_Data> SelectByID(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.ID==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	/// <summary>
	/// At most one row matches, since each key equals its NAME; pass an upper-case name, because
	/// the == comparison is case-sensitive.
	/// </summary>
	public List<Pet_Stat_Data> SelectByNAME(System.String val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.NAME==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	/// <summary>
	/// The level selectors below differ only in the field they test; for example,
	/// SelectByLV_BONUS30 keeps rows whose LV_BONUS30 equals val, and several rows may share a
	/// value.
	/// </summary>
	public List<Pet_Stat_Data> SelectByLV_BASE1(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BASE1==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV1(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV1==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS10(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS10==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV10(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV10==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS20(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS20==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV20(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV20==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS30(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS30==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV30(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV30==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS40(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS40==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV40(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV40==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS50(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS50==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV50(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV50==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS60(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS60==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV60(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV60==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS70(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS70==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV70(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV70==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	public List<Pet_Stat_Data> SelectByLV_BONUS80(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV_BONUS80==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}

	/// <summary>
	/// Like the other selectors, this returns a new list, so adding to it or removing from it
	/// leaves rowsByNAME unchanged, though the row objects themselves are shared with the table.
	/// </summary>
	public List<Pet_Stat_Data> SelectByLV80(System.Int32 val)
	{
		List<Pet_Stat_Data> retVal = new List<Pet_Stat_Data>();
		foreach (KeyValuePair<string,Pet_Stat_Data> kvp in rowsByNAME) {
			if (kvp.Value.LV80==val)
				retVal.Add(kvp.Value);
		}
		return retVal;
	}
}
