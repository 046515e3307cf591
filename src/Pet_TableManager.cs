/*
 * Turns rows of DSTable resources into typed in-memory records for pets, pet grades and pet
 * level-up steps. Each *_Data class reads one row by column name in its Load method. Numeric
 * columns are parsed with int.Parse and stored as DSInt. The two table classes load a named table
 * through ResourceMgr and call Load for every row in order. They index the records in a dictionary
 * keyed by grade or by level, keeping the first row seen for each key, and their SelectBy methods
 * scan that dictionary for records whose chosen column equals a given integer.
 */
using System.Collections.Generic;

/// <summary>
/// Record for one row of a pet table. Text columns stay as strings and numeric columns become
/// DSInt; no field is filled until Load runs.
/// </summary>
public class Pet_Data
{
	public DSInt ID;
	public string NAME;
	public string STRING_NAME;
	public DSInt GRADE;
	public string CLASS;
	public string STAT_TYPE;
	public string LEVEL_UP;
	public string STAT_BASE;
	public string STAT_FEED;
	public string SKILL_BASE;
	public string SKILL_FEED;
	public string TEXTURE;
	public string ICON;
	public DSInt REQUIRE_XP_REV;
	public DSInt FEED_XP_REV;
	public DSInt REQUIRE_RUBIT_REV;
	public DSInt FEED_RUBIT_REV;
	public string VOICE_SET;
	public string EQUIP_GROUP;
	public string PC_RANK_POINT_TYPE;
	public string RANK_UP_PET;
	public DSInt INDEX;
	public DSInt SELL_PRICE;
	public string STRING_TYPE;
	public DSInt BOOK;
	public DSInt LEVEL_LIMIT_BASE;
	public DSInt SOULSTONE;
	public string SET_GROUP;
	/// <summary>
	/// Eight skill cells kept as unparsed strings. Load overwrites the entries of this per-instance
	/// array rather than replacing the array.
	/// </summary>
	public string[] SKILL = new string[8];
	
	/// <summary>
	/// Fills every field from the given row. It throws at the first numeric column whose text
	/// int.Parse rejects: FormatException for empty or non-digit text, OverflowException beyond the
	/// int range. Fields assigned before that point are already overwritten, and later ones keep
	/// their previous values.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID = (DSInt)int.Parse(table.GetData(row, "ID"));
		// NAME is uppercased with the current culture's rules, so a cell reading 'Rex' is stored
		// as 'REX', and a comparison against it must use an uppercased key to match.
		NAME = table.GetData(row, "NAME").ToUpper();
		STRING_NAME = table.GetData(row, "STRING_NAME");
		GRADE = (DSInt)int.Parse(table.GetData(row, "GRADE"));
		CLASS = table.GetData(row, "CLASS");
		STAT_TYPE = table.GetData(row, "STAT_TYPE");
		LEVEL_UP = table.GetData(row, "LEVEL_UP");
		STAT_BASE = table.GetData(row, "STAT_BASE");
		STAT_FEED = table.GetData(row, "STAT_FEED");
		SKILL_BASE = table.GetData(row, "SKILL_BASE");
		SKILL_FEED = table.GetData(row, "SKILL_FEED");
		TEXTURE = table.GetData(row, "TEXTURE");
		ICON = table.GetData(row, "ICON");
		REQUIRE_XP_REV = (DSInt)int.Parse(table.GetData(row, "REQUIRE_XP_REV"));
		FEED_XP_REV = (DSInt)int.Parse(table.GetData(row, "FEED_XP_REV"));
		REQUIRE_RUBIT_REV = (DSInt)int.Parse(table.GetData(row, "REQUIRE_RUBIT_REV"));
		FEED_RUBIT_REV = (DSInt)int.Parse(table.GetData(row, "FEED_RUBIT_REV"));
		VOICE_SET = table.GetData(row, "VOICE_SET");
		EQUIP_GROUP = table.GetData(row, "EQUIP_GROUP");
		PC_RANK_POINT_TYPE = table.GetData(row, "PC_RANK_POINT_TYPE");
		RANK_UP_PET = table.GetData(row, "RANK_UP_PET");
		INDEX = (DSInt)int.Parse(table.GetData(row, "INDEX"));
		SELL_PRICE = (DSInt)int.Parse(table.GetData(row, "SELL_PRICE"));
		STRING_TYPE = table.GetData(row, "STRING_TYPE");
		BOOK = (DSInt)int.Parse(table.GetData(row, "BOOK"));
		LEVEL_LIMIT_BASE = (DSInt)int.Parse(table.GetData(row, "LEVEL_LIMIT_BASE"));
		SOULSTONE = (DSInt)int.Parse(table.GetData(row, "SOULSTONE"));
		SET_GROUP = table.GetData(row, "SET_GROUP");
		// The slot order is fixed: CHAIN1, CHAIN11 and CHAIN111, then CLASS1, CLASS11 and
		// CLASS111, then COUNTER1 and LEADER. These are the same indexes Pet_Grade_Data.SKILL and
		// the Pet_Grade_Table selectors use.
		SKILL[0] = table.GetData(row, "CHAIN1");
		SKILL[1] = table.GetData(row, "CHAIN11");
		SKILL[2] = table.GetData(row, "CHAIN111");
		SKILL[3] = table.GetData(row, "CLASS1");
		SKILL[4] = table.GetData(row, "CLASS11");
		SKILL[5] = table.GetData(row, "CLASS111");
		SKILL[6] = table.GetData(row, "COUNTER1");
		SKILL[7] = table.GetData(row, "LEADER");
	}
}

/// <summary>
/// Lookup table of grade records keyed by GRADE, filled by the static Create method.
/// </summary>
public class Pet_Grade_Table
{
	/// <summary>
	/// Public and mutable. It holds at most one record per grade: the first row encountered with
	/// that grade.
	/// </summary>
	public Dictionary<int, Pet_Grade_Data> rowsByGRADE = new Dictionary<int, Pet_Grade_Data>();
	
	/// <summary>
	/// Loads the named table resource and converts each row in row order. An empty table yields an
	/// empty dictionary, and any row with an unparsable numeric cell aborts creation with the
	/// exception thrown by Load.
	/// </summary>
	public static Pet_Grade_Table Create(string tableName)
	{
		Pet_Grade_Table tableData = new Pet_Grade_Table();
		
		// The resource must come back as a DSTable; otherwise the 'as' cast produces null and
		// GetNumRows throws NullReferenceException.
		DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int numRows = table.GetNumRows();
		for(int row = 0; row < numRows; row++)
		{
			Pet_Grade_Data rowData = new Pet_Grade_Data();
			// Load runs before the duplicate check because the key is only known once the GRADE
			// cell is parsed. A duplicate row is therefore still fully parsed and can still throw.
			rowData.Load(table, row);
			
			// Duplicate grades are skipped instead of being handed to Dictionary.Add, which would
			// throw. For example, with rows of grade 3, 3 and 5, the dictionary keeps the first
			// grade-3 row and the grade-5 row.
			if(tableData.rowsByGRADE.ContainsKey((int)rowData.GRADE) == true)
			{
				continue;
			}
			
			tableData.rowsByGRADE.Add((int)rowData.GRADE, rowData);
		}
		
		return tableData;
	}
	
	/// <summary>
	/// Performs a linear scan over all records. Because the keys are grades, the result holds zero
	/// or one element: one record for an existing grade 5, and an empty list, never null, for a
	/// missing grade.
	/// </summary>
	public List<Pet_Grade_Data> SelectByGRADE(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.GRADE == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// Returns all records whose SKILL[0], the CHAIN1 column, equals val. Several grades may share
	/// a value, so the list can hold many records, in dictionary enumeration order.
	/// </summary>
	public List<Pet_Grade_Data> SelectByCHAIN1(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[0] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Grade_Data> SelectByCHAIN11(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[1] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Grade_Data> SelectByCHAIN111(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[2] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// Indexes 3 to 5 hold CLASS1, CLASS11 and CLASS111, so this selector and the next two check
	/// those slots in turn.
	/// </summary>
	public List<Pet_Grade_Data> SelectByCLASS1(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[3] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Grade_Data> SelectByCLASS11(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[4] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Grade_Data> SelectByCLASS111(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[5] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// Index 6 is the COUNTER1 column.
	/// </summary>
	public List<Pet_Grade_Data> SelectByCOUNTER1(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[6] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// Runs the same scan as the other skill selectors, against index 7, the LEADER column.
	/// </summary>
	public List<Pet_Grade_Data> SelectByLEADER(int val)
	{
		List<Pet_Grade_Data> result = new List<Pet_Grade_Data>();
		
		foreach(KeyValuePair<int, Pet_Grade_Data> pair in rowsByGRADE)
		{
			if((int)pair.Value.SKILL[7] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
}

/// <summary>
/// Grade row holding the grade number and eight skill cells. Unlike Pet_Data.SKILL, these cells
/// must all parse as integers.
/// </summary>
public class Pet_Grade_Data
{
	public DSInt GRADE;
	public DSInt[] SKILL = new DSInt[8];
	
	/// <summary>
	/// Every column here is numeric, so an empty cell makes int.Parse throw FormatException and
	/// stops the load partway, with earlier slots already overwritten.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		GRADE = (DSInt)int.Parse(table.GetData(row, "GRADE"));
		SKILL[0] = (DSInt)int.Parse(table.GetData(row, "CHAIN1"));
		SKILL[1] = (DSInt)int.Parse(table.GetData(row, "CHAIN11"));
		SKILL[2] = (DSInt)int.Parse(table.GetData(row, "CHAIN111"));
		SKILL[3] = (DSInt)int.Parse(table.GetData(row, "CLASS1"));
		SKILL[4] = (DSInt)int.Parse(table.GetData(row, "CLASS11"));
		SKILL[5] = (DSInt)int.Parse(table.GetData(row, "CLASS111"));
		SKILL[6] = (DSInt)int.Parse(table.GetData(row, "COUNTER1"));
		SKILL[7] = (DSInt)int.Parse(table.GetData(row, "LEADER"));
	}
}

/// <summary>
/// Lookup table of level-up records keyed by LEVEL. It is built the same way as Pet_Grade_Table:
/// rows are read in order and the first row for each level is kept.
/// </summary>
public class Pet_Level_Up_Table
{
	/// <summary>
	/// Holds at most one record per level; later rows that repeat a level are dropped.
	/// </summary>
	public Dictionary<int, Pet_Level_Up_Data> rowsByLEVEL = new Dictionary<int, Pet_Level_Up_Data>();
	
	/// <summary>
	/// Loads the named table, parses every row, and skips any row whose LEVEL is already present,
	/// since Dictionary.Add would throw on it. For example, levels 1, 2, 2 leave two entries, the
	/// second being the first level-2 row.
	/// </summary>
	public static Pet_Level_Up_Table Create(string tableName)
	{
		Pet_Level_Up_Table tableData = new Pet_Level_Up_Table();
		
		// The same DSTable precondition applies as for the grade table: a different resource type
		// gives null, and the row count call then throws.
		DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int numRows = table.GetNumRows();
		for(int row = 0; row < numRows; row++)
		{
			Pet_Level_Up_Data rowData = new Pet_Level_Up_Data();
			rowData.Load(table, row);
			
			if(tableData.rowsByLEVEL.ContainsKey((int)rowData.LEVEL) == true)
			{
				continue;
			}
			
			tableData.rowsByLEVEL.Add((int)rowData.LEVEL, rowData);
		}
		
		return tableData;
	}
	
	/// <summary>
	/// Keys are levels, so the result holds at most one record, the same one a TryGetValue on
	/// rowsByLEVEL would return.
	/// </summary>
	public List<Pet_Level_Up_Data> SelectByLEVEL(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.LEVEL == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// The G&lt;n&gt; selectors map to array index n-1, so G1 reads index 0 and G6 reads index 5,
	/// matching the mapping Load uses. Any number of levels may match a given value.
	/// </summary>
	public List<Pet_Level_Up_Data> SelectByG1_REQ_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_REQ_EXP[0] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG2_REQ_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_REQ_EXP[1] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG3_REQ_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_REQ_EXP[2] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG4_REQ_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_REQ_EXP[3] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG5_REQ_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_REQ_EXP[4] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG6_REQ_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_REQ_EXP[5] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// The FEED_EXP selectors follow the same G&lt;n&gt;-to-index n-1 mapping over G_FEED_EXP.
	/// </summary>
	public List<Pet_Level_Up_Data> SelectByG1_FEED_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_EXP[0] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG2_FEED_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_EXP[1] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG3_FEED_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_EXP[2] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG4_FEED_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_EXP[3] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG5_FEED_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_EXP[4] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG6_FEED_EXP(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_EXP[5] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// The BASE_COST selectors scan G_BASE_COST with the same index mapping; a value no level holds
	/// returns an empty list.
	/// </summary>
	public List<Pet_Level_Up_Data> SelectByG1_BASE_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_BASE_COST[0] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG2_BASE_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_BASE_COST[1] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG3_BASE_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_BASE_COST[2] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG4_BASE_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_BASE_COST[3] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG5_BASE_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_BASE_COST[4] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG6_BASE_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_BASE_COST[5] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	/// <summary>
	/// The FEED_COST selectors scan G_FEED_COST. Like every selector here, they walk every level,
	/// so their cost grows with the number of rows.
	/// </summary>
	public List<Pet_Level_Up_Data> SelectByG1_FEED_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_COST[0] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG2_FEED_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_COST[1] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG3_FEED_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_COST[2] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG4_FEED_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_COST[3] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG5_FEED_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_COST[4] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
	public List<Pet_Level_Up_Data> SelectByG6_FEED_COST(int val)
	{
		List<Pet_Level_Up_Data> result = new List<Pet_Level_Up_Data>();
		
		foreach(KeyValuePair<int, Pet_Level_Up_Data> pair in rowsByLEVEL)
		{
			if((int)pair.Value.G_FEED_COST[5] == val)
			{
				result.Add(pair.Value);
			}
		}
		
		return result;
	}
}

/// <summary>
/// One level row with four six-slot arrays, one slot for each grade column G1 to G6.
/// </summary>
public class Pet_Level_Up_Data
{
	public DSInt LEVEL;
	/// <summary>
	/// The arrays are created per instance at a fixed length of 6. A successful Load writes all six
	/// slots of each array, so no slot keeps its default value afterward.
	/// </summary>
	public DSInt[] G_REQ_EXP = new DSInt[6];
	public DSInt[] G_FEED_EXP = new DSInt[6];
	public DSInt[] G_BASE_COST = new DSInt[6];
	public DSInt[] G_FEED_COST = new DSInt[6];
	
	/// <summary>
	/// Reads LEVEL and 24 numeric cells. The first unparsable cell throws, leaving this record
	/// partly filled.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		LEVEL = (DSInt)int.Parse(table.GetData(row, "LEVEL"));
		// Column G<n> lands at index n-1; for example, G3_REQ_EXP goes to G_REQ_EXP[2]. The
		// selectors in Pet_Level_Up_Table rely on this mapping.
		G_REQ_EXP[0] = (DSInt)int.Parse(table.GetData(row, "G1_REQ_EXP"));
		G_REQ_EXP[1] = (DSInt)int.Parse(table.GetData(row, "G2_REQ_EXP"));
		G_REQ_EXP[2] = (DSInt)int.Parse(table.GetData(row, "G3_REQ_EXP"));
		G_REQ_EXP[3] = (DSInt)int.Parse(table.GetData(row, "G4_REQ_EXP"));
		G_REQ_EXP[4] = (DSInt)int.Parse(table.GetData(row, "G5_REQ_EXP"));
		G_REQ_EXP[5] = (DSInt)int.Parse(table.GetData(row, "G6_REQ_EXP"));
		G_FEED_EXP[0] = (DSInt)int.Parse(table.GetData(row, "G1_FEED_EXP"));
		G_FEED_EXP[1] = (DSInt)int.Parse(table.GetData(row, "G2_FEED_EXP"));
		G_FEED_EXP[2] = (DSInt)int.Parse(table.GetData(row, "G3_FEED_EXP"));
		G_FEED_EXP[3] = (DSInt)int.Parse(table.GetData(row, "G4_FEED_EXP"));
		G_FEED_EXP[4] = (DSInt)int.Parse(table.GetData(row, "G5_FEED_EXP"));
		G_FEED_EXP[5] = (DSInt)int.Parse(table.GetData(row, "G6_FEED_EXP"));
		G_BASE_COST[0] = (DSInt)int.Parse(table.GetData(row, "G1_BASE_COST"));
		G_BASE_COST[1] = (DSInt)int.Parse(table.GetData(row, "G2_BASE_COST"));
		G_BASE_COST[2] = (DSInt)int.Parse(table.GetData(row, "G3_BASE_COST"));
		G_BASE_COST[3] = (DSInt)int.Parse(table.GetData(row, "G4_BASE_COST"));
		G_BASE_COST[4] = (DSInt)int.Parse(table.GetData(row, "G5_BASE_COST"));
		G_BASE_COST[5] = (DSInt)int.Parse(table.GetData(row, "G6_BASE_COST"));
		G_FEED_COST[0] = (DSInt)int.Parse(table.GetData(row, "G1_FEED_COST"));
		G_FEED_COST[1] = (DSInt)int.Parse(table.GetData(row, "G2_FEED_COST"));
		G_FEED_COST[2] = (DSInt)int.Parse(table.GetData(row, "G3_FEED_COST"));
		G_FEED_COST[3] = (DSInt)int.Parse(table.GetData(row, "G4_FEED_COST"));
		G_FEED_COST[4] = (DSInt)int.Parse(table.GetData(row, "G5_FEED_COST"));
		G_FEED_COST[5] = (DSInt)int.Parse(table.GetData(row, "G6_FEED_COST"));
	}
}
