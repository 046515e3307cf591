/*
 * Builds a lookup of the rows of a named table resource keyed by their NAME text, one
 * Pet_Skill_Group_Data per row, and answers equality queries over its columns. Create loads the
 * DSTable through ResourceMgr, lets each row fill itself with Pet_Skill_Group_Data.Load, and keeps
 * the first row for each NAME in rowsByNAME. Each SelectBy method scans every stored row and
 * returns a new list of those whose single column equals the value. The tier methods read fixed
 * slots of the SKILL_TIER_ADJ array.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Pet_Skill_Group_Table
{
	/// <summary>
	/// Keyed by NAME rather than ID, so rows dropped here as duplicate names are invisible to every
	/// query, including SelectByID.
	/// </summary>
	public Dictionary<string, Pet_Skill_Group_Data> rowsByNAME = new Dictionary<string, Pet_Skill_Group_Data>();

	public Pet_Skill_Group_Table ()
	{
	}

	/// <summary>
	/// Same load sequence as Pet_Set_Table.Create, returning a new instance per call. If LoadData
	/// returns something other than a DSTable, dS_table is null and the row-count call throws
	/// NullReferenceException.
	/// </summary>
	public static Pet_Skill_Group_Table Create(string tableName)
	{
		Pet_Skill_Group_Table table = new Pet_Skill_Group_Table();

		Pet_Skill_Group_Data rowData;

		DSTable dS_table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		for( int row = 0, rowCount = dS_table.GetNumRows(); row < rowCount; ++row )
		{
			rowData = new Pet_Skill_Group_Data();
			// Load runs before the duplicate check, so anything it throws for a bad row stops the
			// whole build, even when that row would have been skipped.
			rowData.Load( dS_table, row );

			// Keeps the first row for each NAME: if rows 2 and 5 share a name, only row 2 is
			// stored. The check stops Dictionary.Add from throwing on the repeat; a null NAME
			// would make ContainsKey throw ArgumentNullException.
			if( table.rowsByNAME.ContainsKey( rowData.NAME ) == true )
				continue;
			table.rowsByNAME.Add( rowData.NAME, rowData );
		}

		return table;
	}

	/// <summary>
	/// ID is not the key here, so more than one stored row can match and all are returned; two rows
	/// with the same ID but different names both appear.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectByID(int val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.ID == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Names are the dictionary keys, so this returns at most one row. String == is ordinal and
	/// case-sensitive, so a name that differs only in case yields an empty list.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectByNAME(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.NAME == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Results come back as a new list in dictionary enumeration order; no match gives an empty
	/// list, never null.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySLOT(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SLOT == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Integer selectors take a plain int and compare it with the stored field directly, so a
	/// caller never has to build a DSInt.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectByCHAIN_RATE(int val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.CHAIN_RATE == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectByCOUNTER_RATE(int val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.COUNTER_RATE == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Matches the SKILL column only; the per-tier entries below are separate and are not searched
	/// here.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Tier selectors map tier n and position m to slot (n - 1) * 4 + m of SKILL_TIER_ADJ, four
	/// slots per tier; here tier 1, position 0 reads slot 0.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER1_0(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[0] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Within a tier, positions 0 to 3 are consecutive slots, so tier 1, position 1 is slot 1.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER1_1(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[1] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER1_2(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[2] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER1_3(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[3] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Tier 2 starts at slot 4, since (2 - 1) * 4 + 0 = 4, so SKILL_TIER2_3 below reads slot 7.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER2_0(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[4] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER2_1(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[5] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER2_2(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[6] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER2_3(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[7] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER3_0(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[8] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Worked case: tier 3, position 1 gives (3 - 1) * 4 + 1 = 9.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER3_1(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[9] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER3_2(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[10] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER3_3(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[11] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Tier 4 covers slots 12 to 15.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER4_0(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[12] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER4_1(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[13] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER4_2(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[14] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER4_3(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[15] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Tier 5 covers slots 16 to 19. These literal indexes must stay in step with the order in
	/// which Pet_Skill_Group_Data fills the array.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER5_0(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[16] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER5_1(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[17] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER5_2(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[18] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER5_3(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[19] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// Tier 6 begins at slot 20, the sixth group of four.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER6_0(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[20] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER6_1(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[21] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER6_2(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[22] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

	/// <summary>
	/// The last selector reads slot 23, which is (6 - 1) * 4 + 3 and the highest SKILL_TIER_ADJ
	/// index any method here uses; a seventh tier would start at 24.
	/// </summary>
	public List<Pet_Skill_Group_Data> SelectBySKILL_TIER6_3(string val)
	{
		List<Pet_Skill_Group_Data> resultList = new List<Pet_Skill_Group_Data>();
		foreach(KeyValuePair<string, Pet_Skill_Group_Data> pair in rowsByNAME)	
		{
			if(pair.Value.SKILL_TIER_ADJ[23] == val)
				resultList.Add(pair.Value);
		}
		return resultList;
	}

}
