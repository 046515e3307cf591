/*
 * Loads a named data table through ResourceMgr into Skill_Data rows, one per table row, and stores
 * them by numeric ID, keeping only the first row for each ID. Load reads each column by name. It
 * parses the numeric columns with int.Parse into DSInt fields, copies the rest as text, and folds
 * the paired STRING_DESC1/2 and EFFECT1/2 columns into two-element arrays. Each SelectBy method is
 * a linear scan over all stored rows that returns a new list of those whose field equals the
 * argument, or an empty list.
 */
using UnityEngine;
using System.Collections.Generic;
public class Skill_Table 
{
	/// <summary>
	/// A table built with the constructor alone stays empty, since only Create fills it.
	/// </summary>
	public Dictionary<int, Skill_Data>  rowsByID = new Dictionary<int, Skill_Data>();
	public Skill_Table()
	{
	}

	public static Skill_Table Create(string tableName)
	{
		Skill_Table rows = new Skill_Table();
	
		DSTable table = ResourceMgr.Instance.LoadData(tableName,ResourceType.TABLE) as DSTable;
	
		int numrows = table.GetNumRows();
	
		for(int i = 0 ; i < numrows; i++ )
		{
			Skill_Data data = new Skill_Data();
			data.Load(table, i);
		
			// Duplicate IDs are skipped instead of making Add throw; e.g. two rows with ID 5 leave
			// only the first one's data reachable.
			if(!rows.rowsByID.ContainsKey(data.ID))
			{
				rows.rowsByID.Add(data.ID, data);
			}

		}
		return rows;
	}

	/// <summary>
	/// Scans the whole dictionary instead of looking up the key; since keys are unique IDs, the
	/// list holds zero or one row.
	/// </summary>
	public List<Skill_Data> SelectByID(int  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			// ID is a DSInt compared with the int argument, so the match depends on DSInt's
			// conversion or operator for int.
			if(kvp.Value.ID == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByNAME(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			// String matches use ==, an ordinal, case-sensitive comparison. NAME is not
			// upper-cased on load, so the argument must match the cell exactly.
			if(kvp.Value.NAME == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectBySTRING_NAME(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.STRING_NAME == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByICON(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.ICON == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	/// <summary>
	/// Numeric queries such as this one compare the parsed value, so a cell holding "03" is found
	/// by 3.
	/// </summary>
	public List<Skill_Data> SelectByCOOLTURN(int  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.COOLTURN == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectBySKILL_TYPE(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.SKILL_TYPE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByTARGET(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.TARGET == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT_ID(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT_ID == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT_LEVEL(int  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT_LEVEL == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByACCURACY_ADJ(int  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.ACCURACY_ADJ == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT1_BASE(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT1_BASE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT1_TYPE(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT1_TYPE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT1_DURATION(int  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT1_DURATION == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT2_BASE(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT2_BASE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT2_TYPE(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT2_TYPE == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT2_DURATION(int  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT2_DURATION == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	/// <summary>
	/// Effect and icon fields are plain strings matched whole; a query on part of a value finds
	/// nothing.
	/// </summary>
	public List<Skill_Data> SelectByFIRE_FX(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.FIRE_FX == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByHIT_FX(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.HIT_FX == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByINTERVAL_FX(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.INTERVAL_FX == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectBySTATUS_FX(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.STATUS_FX == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectBySTATUS_ICON(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.STATUS_ICON == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	/// <summary>
	/// DESC1 maps to array slot 0: the numbered column names start at 1 while STRING_DESC is
	/// indexed from 0.
	/// </summary>
	public List<Skill_Data> SelectBySTRING_DESC1(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.STRING_DESC[0] == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectBySTRING_DESC2(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.STRING_DESC[1] == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	/// <summary>
	/// EFFECT1 is likewise EFFECT[0]. These are the EFFECT1 and EFFECT2 columns, not EFFECT1_BASE
	/// or EFFECT1_TYPE, which have their own queries.
	/// </summary>
	public List<Skill_Data> SelectByEFFECT1(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT[0] == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}

	public List<Skill_Data> SelectByEFFECT2(string  val)
	{
		List<Skill_Data> rows = new List<Skill_Data>();
		foreach(KeyValuePair<int,Skill_Data> kvp in rowsByID)
		{
			if(kvp.Value.EFFECT[1] == val)
				rows.Add(kvp.Value);
		}
		return rows;
	}


}


/// <summary>
/// Holds one table row: numeric columns as DSInt, text columns as strings, and the two numbered
/// description and effect columns grouped into arrays that Load fills.
/// </summary>
public class Skill_Data
{
		public DSInt	ID;
		public string	NAME;
		public string	STRING_NAME;
		public string	ICON;
		public DSInt	COOLTURN;
		public string	SKILL_TYPE;
		public string	TARGET;
		public string	EFFECT_ID;
		public DSInt	EFFECT_LEVEL;
		public DSInt	ACCURACY_ADJ;
		public string	EFFECT1_BASE;
		public string	EFFECT1_TYPE;
		public DSInt	EFFECT1_DURATION;
		public string	EFFECT2_BASE;
		public string	EFFECT2_TYPE;
		public DSInt	EFFECT2_DURATION;
		public string	FIRE_FX;
		public string	HIT_FX;
		public string	INTERVAL_FX;
		public string	STATUS_FX;
		public string	STATUS_ICON;
		/// <summary>
		/// The initializer allocates these per instance, so each row gets its own two slots, and
		/// Load writes into them rather than replacing the arrays.
		/// </summary>
		public string[] STRING_DESC = new string[2];
		public string[] EFFECT = new string[2];


	public Skill_Data()
	{
	}

	/// <summary>
	/// Each int.Parse throws on an empty or non-numeric cell, e.g. "" or "2.5" in COOLTURN, and
	/// nothing here catches it, so one bad row stops Create for the whole table.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME");
		// NAME and STRING_NAME are copied unchanged, with no trimming or case folding.
		STRING_NAME = table.GetData(row, "STRING_NAME");
		ICON = table.GetData(row, "ICON");
		COOLTURN = int.Parse(table.GetData(row, "COOLTURN"));
		SKILL_TYPE = table.GetData(row, "SKILL_TYPE");
		TARGET = table.GetData(row, "TARGET");
		EFFECT_ID = table.GetData(row, "EFFECT_ID");
		EFFECT_LEVEL = int.Parse(table.GetData(row, "EFFECT_LEVEL"));
		ACCURACY_ADJ = int.Parse(table.GetData(row, "ACCURACY_ADJ"));
		EFFECT1_BASE = table.GetData(row, "EFFECT1_BASE");
		EFFECT1_TYPE = table.GetData(row, "EFFECT1_TYPE");
		EFFECT1_DURATION = int.Parse(table.GetData(row, "EFFECT1_DURATION"));
		EFFECT2_BASE = table.GetData(row, "EFFECT2_BASE");
		EFFECT2_TYPE = table.GetData(row, "EFFECT2_TYPE");
		EFFECT2_DURATION = int.Parse(table.GetData(row, "EFFECT2_DURATION"));
		FIRE_FX = table.GetData(row, "FIRE_FX");
		HIT_FX = table.GetData(row, "HIT_FX");
		INTERVAL_FX = table.GetData(row, "INTERVAL_FX");
		STATUS_FX = table.GetData(row, "STATUS_FX");
		STATUS_ICON = table.GetData(row, "STATUS_ICON");
		// Numbered columns 1 and 2 land in slots 0 and 1; the STRING_DESC1/2 and EFFECT1/2
		// selectors use the same mapping.
		STRING_DESC[0] = table.GetData(row, "STRING_DESC1");
		STRING_DESC[1] = table.GetData(row, "STRING_DESC2");
		EFFECT[0] = table.GetData(row, "EFFECT1");
		EFFECT[1] = table.GetData(row, "EFFECT2");
	}
}
