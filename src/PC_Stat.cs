/*
 * Builds an in-memory lookup of per-level stat rows from a named table resource and lets callers
 * filter those rows by any single stat. Create loads the table through ResourceMgr, turns each row
 * into a PC_Stat_Data by calling its Load, and stores it in rowsByLEVEL keyed by its LEVEL value,
 * keeping only the first row seen for each level. Each SelectBy method walks all stored rows and
 * returns a new list of the rows whose chosen field, converted to int, equals the argument. The
 * dictionary is public, and the lists returned hold the same row objects, so any change made
 * through either is visible everywhere.
 */
using System.Collections.Generic;
//--------------------------------------------------//
//	PC_Stat
//	Row Data declaration
//-------------------------------------------------//

public class PC_Stat_Table
{
	//---------------------------------------
	// Data lookup table
	//---------------------------------------
	public Dictionary<int, PC_Stat_Data>	rowsByLEVEL = new Dictionary<int, PC_Stat_Data>();
	
	//------------------------------------//
	// Allocated function
	public PC_Stat_Table()
	{
	}
	
	/// <summary>
	/// Static factory and the only place that fills rowsByLEVEL. A table made with the bare
	/// constructor stays empty, so every select on it returns an empty list.
	/// </summary>
	public static  PC_Stat_Table Create(string tableName)
	{
		PC_Stat_Table ptbl 	= new PC_Stat_Table();
		// The resource is cast with as, so a result that is not a DSTable becomes null and the
		// GetNumRows call on the next line throws NullReferenceException.
		DSTable 					tbl = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int				iRow = tbl.GetNumRows();
		for(int i=0; i<iRow; i++)
		{
			PC_Stat_Data newRow = new PC_Stat_Data();
			// The row is parsed before the duplicate check, so a malformed row throws even when
			// its level is already stored.
			newRow.Load(tbl, i);
			
			// For duplicate levels the first row wins. For example, if rows 2 and 7 both have
			// LEVEL 5, row 2 is stored and row 7 is dropped without notice. The check also keeps
			// Add from throwing ArgumentException on a repeated key.
			if(ptbl.rowsByLEVEL.ContainsKey((int)newRow.LEVEL))
				continue;

			ptbl.rowsByLEVEL.Add((int)newRow.LEVEL, newRow);

		}
		return ptbl;
	}

	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByLEVEL(int val)
	{
		// This scans every entry even though rowsByLEVEL is keyed by level. Because keys are
		// unique, the list holds either zero rows or one row.
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.LEVEL == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByHP(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		// Several levels can share an HP value, so this list may hold many rows. It is empty,
		// never null, when nothing matches, and its order follows the dictionary's enumeration
		// order.
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.HP == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByATK(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			// Each select converts the DSInt field to int before comparing, so the argument is
			// matched as a plain integer.
			if((int)pair.Value.ATK == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByDEF(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.DEF == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByACCURACY(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.ACCURACY == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByEVADE(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.EVADE == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByHP_REGEN(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.HP_REGEN == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByBLK(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			if((int)pair.Value.BLK == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
	//------------------------------------//
	// Select
	//------------------------------------//	
	public List<PC_Stat_Data> SelectByDR(int val)
	{
		List<PC_Stat_Data> 	result = new List<PC_Stat_Data>();
		
		foreach (KeyValuePair<int, PC_Stat_Data>  pair in rowsByLEVEL)
		{
			// Same full scan as the other selects. A new list is allocated on every call, so its
			// cost grows with the number of loaded levels.
			if((int)pair.Value.DR == val)
				result.Add(pair.Value);
		}
		return result;
	}
	
}


/// <summary>
/// One row of the stat table. Its fields keep their default values until Load is called.
/// </summary>
public class PC_Stat_Data
{
	public DSInt 		LEVEL;
	public DSInt 		HP;
	public DSInt 		ATK;
	public DSInt 		DEF;
	public DSInt 		ACCURACY;
	public DSInt 		EVADE;
	public DSInt 		HP_REGEN;
	public DSInt 		BLK;
	public DSInt 		DR;
	
	//---------------------------------------
	// Constructor
	//---------------------------------------
	public PC_Stat_Data()
	{
		
	}



	//---------------------------------------
	// Data Loading
	//---------------------------------------
	public void Load(DSTable table, int row)
	{
		// LEVEL is read first and is the value Create uses as the dictionary key. Any column whose
		// text is not an Int32 integer makes int.Parse throw, and the fields after it are left
		// unset.
		LEVEL 	= (DSInt)int.Parse(table.GetData(row, "LEVEL") );
		HP 	= (DSInt)int.Parse(table.GetData(row, "HP") );
		ATK 	= (DSInt)int.Parse(table.GetData(row, "ATK") );
		DEF 	= (DSInt)int.Parse(table.GetData(row, "DEF") );
		ACCURACY 	= (DSInt)int.Parse(table.GetData(row, "ACCURACY") );
		EVADE 	= (DSInt)int.Parse(table.GetData(row, "EVADE") );
		HP_REGEN 	= (DSInt)int.Parse(table.GetData(row, "HP_REGEN") );
		BLK 	= (DSInt)int.Parse(table.GetData(row, "BLK") );
		DR 	= (DSInt)int.Parse(table.GetData(row, "DR") );
	}
}
