/*
 * Loads pet definition rows from a named table resource into a dictionary keyed by each row's NAME
 * text, and offers one filter method per column. Create builds a Pet_Data for each row through its
 * Load, skips any row whose NAME is already present so the first occurrence wins, and returns the
 * filled table. Each SelectBy method scans every stored row and returns a new list of the rows
 * whose chosen field equals the argument; integer fields are converted to int first. The last
 * eight methods test fixed positions 0 through 7 of the SKILL array rather than fields matching
 * their own names.
 */
using System.Collections.Generic;
//--------------------------------------------------//
//	Pet
//	Row Data declaration
//-------------------------------------------------//

public class Pet_Table
{
	//---------------------------------------
	// Data lookup table
	//---------------------------------------
	public Dictionary<string, Pet_Data>	rowsByNAME = new Dictionary<string, Pet_Data>();
	
	//------------------------------------//
	// Allocated function
	public Pet_Table()
	{
	}
	
	/// <summary>
	/// Static factory and the only code that fills rowsByNAME. A table from the bare constructor
	/// stays empty, so every select on it returns an empty list.
	/// </summary>
	public static  Pet_Table Create(string tableName)
	{
		Pet_Table ptbl 	= new Pet_Table();
		// The resource is cast with as, so a result that is not a DSTable becomes null and
		// GetNumRows throws NullReferenceException.
		DSTable 					tbl = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int				iRow = tbl.GetNumRows();
		for(int i=0; i<iRow; i++)
		{
			Pet_Data newRow = new Pet_Data();
			// The whole row is loaded before the duplicate check, so a row that fails to load
			// stops Create even when its name is already stored.
			newRow.Load(tbl, i);
			
			// The dictionary uses the default string comparer, which is ordinal and
			// case-sensitive. Names such as "Cat" and "cat" are two separate keys, while a second
			// "Cat" row is skipped without notice and never reaches Add, which would otherwise
			// throw ArgumentException.
			if(ptbl.rowsByNAME.ContainsKey(newRow.NAME))
				continue;

			ptbl.rowsByNAME.Add(newRow.NAME, newRow);

		}
		// Callers get the filled table. Rows dropped as duplicates cannot be found by any select.
		return ptbl;
	}

	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByID(int val)
	{
		// ID is not the dictionary key, so several pets can share one ID and all of them are
		// returned. The list is empty, never null, when nothing matches.
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.ID == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByNAME(string val)
	{
		// NAME is the key, so this scan returns at most one row.
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.NAME == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySTRING_NAME(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// String == compares content ordinally and is case-sensitive. Passing null matches
			// only rows whose STRING_NAME is null.
			if(pair.Value.STRING_NAME == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByGRADE(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// GRADE is converted to int before the comparison. For example, SelectByGRADE(3)
			// returns every pet whose grade converts to 3, in the dictionary's enumeration order.
			if((int)pair.Value.GRADE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCLASS(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.CLASS == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySTAT_TYPE(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.STAT_TYPE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByLEVEL_UP(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.LEVEL_UP == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySTAT_BASE(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.STAT_BASE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySTAT_FEED(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.STAT_FEED == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySKILL_BASE(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Each select allocates a new list on every call, and its cost grows with the number
			// of loaded pets, since no secondary index exists for any column other than NAME.
			if(pair.Value.SKILL_BASE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySKILL_FEED(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.SKILL_FEED == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByTEXTURE(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.TEXTURE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByICON(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.ICON == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByREQUIRE_XP_REV(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Matches the exact integer only. There is no range check, so
			// SelectByREQUIRE_XP_REV(100) does not match a row whose value is 101.
			if((int)pair.Value.REQUIRE_XP_REV == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByFEED_XP_REV(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.FEED_XP_REV == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByREQUIRE_RUBIT_REV(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.REQUIRE_RUBIT_REV == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByFEED_RUBIT_REV(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.FEED_RUBIT_REV == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByVOICE_SET(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.VOICE_SET == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByEQUIP_GROUP(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.EQUIP_GROUP == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByPC_RANK_POINT_TYPE(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares only the text stored in this pet's own field. No lookup into any other
			// table happens here.
			if(pair.Value.PC_RANK_POINT_TYPE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByRANK_UP_PET(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.RANK_UP_PET == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByINDEX(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// INDEX is compared after conversion to int, like every other integer column in this
			// class.
			if((int)pair.Value.INDEX == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySELL_PRICE(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// The returned list shares the Pet_Data objects held in rowsByNAME, so changing a
			// returned row changes the table's row too.
			if((int)pair.Value.SELL_PRICE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySTRING_TYPE(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.STRING_TYPE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByBOOK(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.BOOK == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByLEVEL_LIMIT_BASE(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.LEVEL_LIMIT_BASE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySOULSTONE(int val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if((int)pair.Value.SOULSTONE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectBySET_GROUP(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			if(pair.Value.SET_GROUP == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCHAIN1(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Despite the method's name, this compares SKILL[0].
			if(pair.Value.SKILL[0] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCHAIN11(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares SKILL[1].
			if(pair.Value.SKILL[1] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCHAIN111(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares SKILL[2].
			if(pair.Value.SKILL[2] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCLASS1(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Despite the CLASS1 name, this tests SKILL[3], not the CLASS field that SelectByCLASS
			// uses.
			if(pair.Value.SKILL[3] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCLASS11(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares SKILL[4].
			if(pair.Value.SKILL[4] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCLASS111(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares SKILL[5].
			if(pair.Value.SKILL[5] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByCOUNTER1(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares SKILL[6].
			if(pair.Value.SKILL[6] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<Pet_Data> SelectByLEADER(string val)
	{
		List<Pet_Data> 	result = new List<Pet_Data>();
		
		foreach (KeyValuePair<string, Pet_Data>  pair in rowsByNAME)
		{
			// Compares SKILL[7], the highest SKILL position any method in this class reads.
			if(pair.Value.SKILL[7] == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
}
