/*
 * Loads a named table resource into an in-memory set of PC_Rank_Point_Type_Data rows keyed by ID,
 * and offers filters that return the rows whose chosen field equals a given value. Create is the
 * static entry point: it pulls a DSTable from ResourceMgr, has each new row object read itself
 * from its row index, and keeps only the first row seen for each ID. Every Select method reads the
 * shared rowsByID dictionary, walks all of its entries and returns a new list of the matches.
 * SelectByLV1 through SelectByLV100 each test one fixed slot of a row's LV collection: method n
 * reads slot n-1.
 */
using System.Collections.Generic;

public class PC_Rank_Point_Type_Table
{
	/// <summary>
	/// Holds one row per distinct ID; it is the only state the Select methods read. Because it is
	/// public, rows that callers add or remove show up in every later Select call.
	/// </summary>
	public Dictionary<int, PC_Rank_Point_Type_Data> rowsByID = new Dictionary<int, PC_Rank_Point_Type_Data>();

	/// <summary>
	/// Leaves rowsByID empty, so a table built this way returns empty lists from every Select until
	/// rows are put into rowsByID directly; Create is the method that fills it.
	/// </summary>
	public PC_Rank_Point_Type_Table()
	{

	}

	/// <summary>
	/// Each call builds a new table and new row objects from the resource named tableName; callers
	/// that want one shared table must keep the returned instance.
	/// </summary>
	public static PC_Rank_Point_Type_Table Create(string tableName)
	{
		PC_Rank_Point_Type_Table _PC_Rank_Point_Type_Table = new PC_Rank_Point_Type_Table();

		DSTable mDSTable;

		
		// The as cast gives null when the loaded resource is not a DSTable, so tableName must name
		// a TABLE resource of that type before GetNumRows is reached.
		mDSTable = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		
		// Row indices run from 0 to rowCount - 1; a table with zero rows skips the loop, and
		// Create still returns a table, with an empty rowsByID.
		int rowCount = mDSTable.GetNumRows();
		
		for (int row = 0; row < rowCount; row++)
		{
			PC_Rank_Point_Type_Data _PC_Rank_Point_Type_Data = new PC_Rank_Point_Type_Data();
			
			// Load must set ID from this row before the duplicate check below reads it; the other
			// fields the Select methods test (NAME, LV) also come only from this call.
			_PC_Rank_Point_Type_Data.Load(mDSTable, row);
			
			// First row wins on a repeated ID: if rows 0 and 3 both carry ID 7, row 3 is dropped
			// without notice and none of its values can be reached. Checking first also keeps
			// Dictionary.Add from throwing ArgumentException on the repeated key.
			if (_PC_Rank_Point_Type_Table.rowsByID.ContainsKey(_PC_Rank_Point_Type_Data.ID))
				continue;
			
			_PC_Rank_Point_Type_Table.rowsByID.Add(_PC_Rank_Point_Type_Data.ID, _PC_Rank_Point_Type_Data);
		}

		return _PC_Rank_Point_Type_Table;
	}

	/// <summary>
	/// Scans every entry instead of using the dictionary's key lookup; since Create stores each row
	/// under its own ID, the result holds at most one row for a table built by Create.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByID(int val)
	{
		// A new list on each call, so callers can change it without touching rowsByID; when
		// nothing matches the result is an empty list, not null.
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.ID == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// NAME is not a key, so any number of rows can match; e.g. three rows sharing one NAME all
	/// come back in a single list, in dictionary enumeration order.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByNAME(string val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.NAME == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// LV slots are zero-based while the method names count from 1. Example: a row whose LV begins
	/// {5, 8} is returned by SelectByLV1(5) and by SelectByLV2(8), but not by SelectByLV1(8).
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV1(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			// Every row is indexed here with no length check, so one row whose LV is empty makes
			// the whole call throw rather than skipping that row.
			if (pair.Value.LV[0] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[1]; each row needs at least 2 LV entries for this call to finish.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV2(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[1] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[2]; SelectByLV3(5) returns a row whose LV is {1, 4, 5} and skips one whose LV is
	/// {5, 4, 1}.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV3(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[2] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[3], the fourth slot; rows need 4 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV4(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[3] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[4]; several rows with the same value there are all returned, unlike SelectByID.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV5(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[4] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[5]; rows need at least 6 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV6(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[5] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[6], the seventh slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV7(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[6] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[7]; rows need at least 8 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV8(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[7] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[8]; SelectByLV9 with a value no row holds in that slot returns an empty list.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV9(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[8] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[9], the tenth slot; rows need 10 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV10(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[9] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[10]; rows need at least 11 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV11(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[10] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[11], the twelfth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV12(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[11] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[12]; rows need at least 13 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV13(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[12] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[13], the fourteenth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV14(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[13] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[14]; rows need at least 15 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV15(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[14] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[15], the sixteenth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV16(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[15] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[16]; rows need at least 17 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV17(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[16] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[17], the eighteenth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV18(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[17] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[18]; rows need at least 19 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV19(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[18] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[19], the twentieth slot; rows need 20 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV20(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[19] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[20]; rows need at least 21 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV21(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[20] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[21], the twenty-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV22(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[21] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[22]; rows need at least 23 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV23(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[22] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[23], the twenty-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV24(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[23] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[24]; rows need at least 25 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV25(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[24] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[25], the twenty-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV26(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[25] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[26]; rows need at least 27 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV27(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[26] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[27], the twenty-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV28(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[27] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[28]; rows need at least 29 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV29(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[28] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[29], the thirtieth slot; rows need 30 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV30(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[29] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[30]; rows need at least 31 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV31(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[30] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[31], the thirty-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV32(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[31] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[32]; rows need at least 33 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV33(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[32] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[33], the thirty-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV34(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[33] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[34]; rows need at least 35 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV35(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[34] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[35], the thirty-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV36(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[35] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[36]; rows need at least 37 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV37(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[36] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[37], the thirty-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV38(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[37] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[38]; rows need at least 39 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV39(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[38] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[39], the fortieth slot; rows need 40 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV40(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[39] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[40]; rows need at least 41 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV41(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[40] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[41], the forty-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV42(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[41] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[42]; rows need at least 43 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV43(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[42] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[43], the forty-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV44(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[43] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[44]; rows need at least 45 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV45(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[44] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[45], the forty-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV46(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[45] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[46]; rows need at least 47 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV47(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[46] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[47], the forty-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV48(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[47] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[48]; rows need at least 49 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV49(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[48] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[49], the fiftieth slot; rows need 50 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV50(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[49] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[50]; rows need at least 51 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV51(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[50] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[51], the fifty-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV52(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[51] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[52]; rows need at least 53 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV53(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[52] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[53], the fifty-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV54(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[53] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[54]; rows need at least 55 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV55(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[54] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[55], the fifty-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV56(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[55] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[56]; rows need at least 57 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV57(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[56] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[57], the fifty-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV58(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[57] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[58]; rows need at least 59 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV59(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[58] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[59], the sixtieth slot; rows need 60 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV60(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[59] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[60]; rows need at least 61 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV61(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[60] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}

	/// <summary>
	/// Tests LV[61], the sixty-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV62(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[61] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[62]; rows need at least 63 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV63(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[62] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[63], the sixty-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV64(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[63] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[64]; rows need at least 65 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV65(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[64] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[65], the sixty-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV66(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[65] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[66]; rows need at least 67 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV67(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[66] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[67], the sixty-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV68(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[67] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[68]; rows need at least 69 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV69(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[68] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[69], the seventieth slot; rows need 70 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV70(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[69] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[70]; rows need at least 71 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV71(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[70] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[71], the seventy-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV72(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[71] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[72]; rows need at least 73 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV73(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[72] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[73], the seventy-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV74(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[73] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[74]; rows need at least 75 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV75(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[74] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[75], the seventy-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV76(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[75] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[76]; rows need at least 77 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV77(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[76] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[77], the seventy-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV78(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[77] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[78]; rows need at least 79 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV79(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[78] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[79], the eightieth slot; rows need 80 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV80(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[79] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[80]; rows need at least 81 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV81(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[80] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[81], the eighty-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV82(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[81] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[82]; rows need at least 83 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV83(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[82] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[83], the eighty-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV84(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[83] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[84]; rows need at least 85 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV85(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[84] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[85], the eighty-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV86(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[85] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[86]; rows need at least 87 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV87(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[86] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[87], the eighty-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV88(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[87] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[88]; rows need at least 89 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV89(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[88] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[89], the ninetieth slot; rows need 90 or more LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV90(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[89] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[90]; rows need at least 91 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV91(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[90] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[91], the ninety-second slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV92(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[91] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[92]; rows need at least 93 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV93(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[92] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[93], the ninety-fourth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV94(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[93] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[94]; rows need at least 95 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV95(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[94] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[95], the ninety-sixth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV96(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[95] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[96]; rows need at least 97 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV97(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[96] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[97], the ninety-eighth slot.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV98(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[97] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[98]; rows need at least 99 LV entries.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV99(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			if (pair.Value.LV[98] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


	/// <summary>
	/// Tests LV[99], the last slot any method here reads, so this call needs every row to hold at
	/// least 100 LV entries; slots past index 99, if present, are never tested by any Select
	/// method.
	/// </summary>
	public List<PC_Rank_Point_Type_Data> SelectByLV100(int val)
	{
		List<PC_Rank_Point_Type_Data> rows = new List<PC_Rank_Point_Type_Data>();

		foreach (KeyValuePair<int, PC_Rank_Point_Type_Data> pair in rowsByID)
		{
			// Like every Select loop, this compares all rows, so the cost grows with the row count
			// whether or not anything matches.
			if (pair.Value.LV[99] == val)
				rows.Add(pair.Value);
		}
		
		return rows;
	}


}
