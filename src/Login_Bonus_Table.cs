/*
 * Builds an in-memory lookup of login bonus rows keyed by MONTH from a named DSTable resource,
 * then answers equality queries over those rows. Create loads the table through ResourceMgr, hands
 * each row index to a fresh Login_Bonus_Data, and keeps only the first row seen for each MONTH.
 * Every SelectBy method then walks all entries of rowsByMONTH, compares one field or one array
 * slot with its argument, and returns a new list of the matching rows. The Select methods only
 * read the shared dictionary, so they see whatever it holds at call time, including entries other
 * code adds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Login_Bonus_Table
{
	/// <summary>
	/// Holds one row per distinct MONTH, keyed by that row's own MONTH value; Create fills it and
	/// every Select method scans it. It is public and mutable, so entries added or removed
	/// elsewhere change what later selects return. A table made with new rather than Create starts
	/// empty, and every select on it returns an empty list.
	/// </summary>
	public Dictionary<int, Login_Bonus_Data> rowsByMONTH = new Dictionary<int, Login_Bonus_Data>();
	
	/// <summary>
	/// Returns a new table filled from the resource named tableName; each call loads and reads the
	/// rows again and shares nothing with tables made by earlier calls.
	/// </summary>
	public static Login_Bonus_Table Create(string tableName)
	{
		Login_Bonus_Table instance = new Login_Bonus_Table ();
		// The cast uses as, so a resource that is not a DSTable leaves rows null and the
		// GetNumRows call below cannot run; the named resource must be a DSTable.
		DSTable rows = ResourceMgr.Instance.LoadData (tableName, ResourceType.TABLE) as DSTable;
		
		// The row count is read once and rows are visited in index order 0 to size-1, which
		// decides which row wins for a repeated MONTH. With size 0 the loop does nothing and the
		// table comes back empty.
		int size = rows.GetNumRows ();
		
		for(int i = 0; i < size; i++)
		{
			// A fresh object per row keeps entries from sharing state; Load is handed the whole
			// table together with the row index i.
			Login_Bonus_Data data = new Login_Bonus_Data();
			data.Load (rows, i);
			// For a repeated MONTH the first row wins and later ones are loaded but dropped
			// without notice. Example: rows with MONTH 3, 3, 5 give two entries, and key 3 holds
			// the row at index 0. The check also keeps Add from throwing on a duplicate key.
			if(instance.rowsByMONTH.ContainsKey(data.MONTH))
				continue;
			// The key is read from the loaded row, so MONTH has to be set by Load before this
			// point for the entry to be found under the right key.
			instance.rowsByMONTH.Add (data.MONTH, data);
		}
		
		// Returned whether or not any rows were added; an empty source gives a table with an empty
		// dictionary.
		return instance;
	}
	
	/// <summary>
	/// Scans every entry instead of looking up the key; because each key equals its row's MONTH
	/// when added, at most one row matches unless a stored row's MONTH is changed afterward.
	/// Example: after rows 3, 3, 5, SelectByMONTH(3) returns a list of one row, and
	/// SelectByMONTH(4) returns an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByMONTH(int val)
	{
		// A new list is built on each call, so callers may change it freely without touching the
		// table; when nothing matches it stays empty and is returned, never null.
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		// Results follow the dictionary's enumeration order, which Dictionary does not promise to
		// match the order rows were added.
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.MONTH == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Collects every row whose REWARD_URL equals val; this field is not a key, so several months
	/// can match and the list may hold more than one row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_URL(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// == against a string argument compares ordinally and case-sensitively for strings; a
			// null val matches rows whose REWARD_URL is null.
			if(row.Value.REWARD_URL == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Matches slot 0 of REWARD_ICON_: the two-digit suffix in each method name is one more than
	/// the array index read, so _01 reads [0] and _30 reads [29]. Every stored row must have at
	/// least one slot here, or the indexer throws and the call ends with no partial result.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_01(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// Only exact matches are kept; "icon" and "Icon" are different values under string ==.
			if(row.Value.REWARD_ICON_[0] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[1], so every stored row needs at least 2 icon slots; rows are kept when
	/// that slot equals val exactly.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_02(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[1] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 03 maps to index 2; each row must hold at least 3 entries in REWARD_ICON_ for the
	/// scan to finish.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_03(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[2] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 04 maps to index 3; a match in this slot says nothing about the other icon slots of
	/// the same row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_04(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[3] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Checks REWARD_ICON_[4], the fifth slot; rows with fewer than 5 icon slots make the whole
	/// call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_05(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[4] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 06 reads index 5; returns every month whose sixth icon equals val, in dictionary
	/// order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_06(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[5] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 6 for suffix 07; the same row can appear in the results of several icon queries if its
	/// slots repeat a value.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_07(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[6] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[7]; needs at least 8 slots in every stored row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_08(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[7] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 09 maps to index 8; no match yields an empty list rather than null.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_09(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[8] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 10 reads REWARD_ICON_[9], the tenth slot; each stored row needs 10 icon entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_10(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[9] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 10 for suffix 11; the comparison is exact string equality on that one slot.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_11(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[10] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[11]; every stored row needs at least 12 slots or the scan throws.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_12(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[11] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 13 maps to index 12; returns all months whose thirteenth icon equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_13(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[12] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 13 for suffix 14; a null val matches rows whose slot 13 holds null.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_14(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[13] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[14], the fifteenth slot; each stored row needs 15 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_15(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[14] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 16 maps to index 15; one full pass over rowsByMONTH per call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_16(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[15] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 16 for suffix 17; rows are returned in dictionary enumeration order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_17(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[16] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[17]; every stored row needs at least 18 icon slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_18(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[17] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 19 maps to index 18; the result is a fresh list owned by the caller.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_19(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[18] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 19 for suffix 20; requires 20 slots in every row's REWARD_ICON_.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_20(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[19] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[20], the twenty-first slot; exact string match only.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_21(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[20] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 22 maps to index 21; an empty table returns an empty list without touching any array.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_22(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[21] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 22 for suffix 23; each stored row needs 23 icon entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_23(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[22] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[23]; returns all months whose twenty-fourth icon equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_24(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[23] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 25 maps to index 24; rows with fewer than 25 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_25(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[24] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 25 for suffix 26; several months can match the same icon value.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_26(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[25] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[26]; every stored row needs at least 27 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_27(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[26] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 28 maps to index 27; the comparison is ordinal and case-sensitive.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_28(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[27] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 28 for suffix 29; each stored row needs 29 icon entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_29(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[28] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads REWARD_ICON_[29], the last slot any method here reads, so every stored row needs all
	/// 30 icon entries for this call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByREWARD_ICON_30(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.REWARD_ICON_[29] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Matches LOGIN_RANDOM_REWARD_[0] against an int by exact equality; suffix _NN reads index
	/// NN-1 as in the icon queries, so this one needs at least one slot per row. Example: val 0
	/// returns only rows whose first slot holds 0.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_01(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// Integer == has no tolerance or range matching; 5 matches only 5.
			if(row.Value.LOGIN_RANDOM_REWARD_[0] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[1]; every stored row needs at least 2 slots in that array.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_02(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[1] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 03 maps to index 2; returns each month whose third random reward value equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_03(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[2] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 3 for suffix 04; rows with fewer than 4 slots make the whole call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_04(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[3] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[4], the fifth slot; no match gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_05(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[4] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 06 maps to index 5; each stored row needs 6 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_06(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[5] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 6 for suffix 07; several months can share the same value and all are returned.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_07(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[6] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[7]; every stored row needs at least 8 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_08(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[7] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 09 maps to index 8; one full scan of rowsByMONTH per call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_09(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[8] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 9 for suffix 10, the tenth slot; rows need 10 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_10(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[9] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[10]; negative val values are compared like any other int.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_11(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[10] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 12 maps to index 11; each stored row needs 12 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_12(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[11] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 12 for suffix 13; results come in dictionary enumeration order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_13(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[12] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[13], the fourteenth slot; needs 14 entries per row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_14(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[13] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 15 maps to index 14; returns a new list each call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_15(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[14] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 15 for suffix 16; rows with fewer than 16 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_16(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[15] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[16]; every stored row needs at least 17 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_17(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[16] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 18 maps to index 17; exact integer match only.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_18(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[17] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 18 for suffix 19; each stored row needs 19 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_19(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[18] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[19], the twentieth slot; empty table gives empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_20(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[19] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 21 maps to index 20; rows need 21 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_21(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[20] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 21 for suffix 22; several months may match.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_22(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[21] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[22]; every stored row needs at least 23 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_23(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[22] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 24 maps to index 23; each stored row needs 24 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_24(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[23] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 24 for suffix 25; returns months whose twenty-fifth slot equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_25(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[24] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[25]; rows with fewer than 26 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_26(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[25] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 27 maps to index 26; each stored row needs 27 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_27(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[26] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 27 for suffix 28; one pass over every stored row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_28(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[27] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_REWARD_[28]; every stored row needs at least 29 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_29(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[28] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 30 maps to index 29, the highest slot read here, so every stored row needs all 30
	/// random reward entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_REWARD_30(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_REWARD_[29] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Matches LOGIN_RANDOM_STRING_[0] against val with string ==, ordinal and case-sensitive;
	/// suffix _NN reads index NN-1, so this call needs one slot per row. A null val matches rows
	/// whose slot is null.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_01(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// Only the one slot is checked; other slots of the same row play no part in the match.
			if(row.Value.LOGIN_RANDOM_STRING_[0] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[1]; every stored row needs at least 2 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_02(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[1] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 03 maps to index 2; returns months whose third random string equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_03(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[2] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 3 for suffix 04; rows with fewer than 4 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_04(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[3] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[4], the fifth slot; no match gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_05(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[4] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 06 maps to index 5; each stored row needs 6 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_06(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[5] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 6 for suffix 07; "a" and "A" are distinct values here.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_07(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[6] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[7]; every stored row needs at least 8 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_08(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[7] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 09 maps to index 8; results follow dictionary enumeration order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_09(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[8] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 9 for suffix 10, the tenth slot; rows need 10 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_10(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[9] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[10]; several months can match.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_11(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[10] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 12 maps to index 11; each stored row needs 12 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_12(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[11] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 12 for suffix 13; a fresh list is returned each call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_13(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[12] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[13], the fourteenth slot; needs 14 entries per row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_14(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[13] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 15 maps to index 14; exact string match only.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_15(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[14] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 15 for suffix 16; rows with fewer than 16 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_16(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[15] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[16]; every stored row needs at least 17 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_17(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[16] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 18 maps to index 17; empty table gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_18(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[17] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 18 for suffix 19; each stored row needs 19 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_19(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[18] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[19], the twentieth slot; one pass per call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_20(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[19] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 21 maps to index 20; rows need 21 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_21(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[20] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 21 for suffix 22; null val matches null slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_22(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[21] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[22]; every stored row needs at least 23 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_23(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[22] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 24 maps to index 23; each stored row needs 24 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_24(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[23] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 24 for suffix 25; returns months whose twenty-fifth string equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_25(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[24] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[25]; rows with fewer than 26 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_26(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[25] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 27 maps to index 26; each stored row needs 27 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_27(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[26] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 27 for suffix 28; several months may share the value.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_28(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[27] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_RANDOM_STRING_[28]; every stored row needs at least 29 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_29(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[28] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 30 maps to index 29, the last random string slot, so every stored row needs all 30
	/// entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_RANDOM_STRING_30(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_RANDOM_STRING_[29] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Matches LOGIN_REWARD_[0] against a string by ordinal, case-sensitive ==; suffix _NN reads
	/// index NN-1, so this needs one slot per stored row. Rows are returned in dictionary order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_01(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// A null val is allowed and matches rows whose first login reward is null.
			if(row.Value.LOGIN_REWARD_[0] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[1]; every stored row needs at least 2 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_02(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[1] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 03 maps to index 2; returns months whose third login reward equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_03(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[2] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 3 for suffix 04; rows with fewer than 4 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_04(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[3] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[4], the fifth slot; no match gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_05(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[4] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 06 maps to index 5; each stored row needs 6 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_06(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[5] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 6 for suffix 07; several months may match.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_07(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[6] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[7]; every stored row needs at least 8 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_08(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[7] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 09 maps to index 8; one full scan per call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_09(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[8] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 9 for suffix 10, the tenth slot; rows need 10 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_10(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[9] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[10]; exact string match only.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_11(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[10] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 12 maps to index 11; each stored row needs 12 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_12(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[11] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 12 for suffix 13; a fresh list each call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_13(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[12] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[13], the fourteenth slot; needs 14 entries per row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_14(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[13] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 15 maps to index 14; results follow dictionary order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_15(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[14] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 15 for suffix 16; rows with fewer than 16 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_16(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[15] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[16]; every stored row needs at least 17 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_17(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[16] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 18 maps to index 17; empty table gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_18(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[17] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 18 for suffix 19; each stored row needs 19 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_19(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[18] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[19], the twentieth slot; case-sensitive comparison.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_20(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[19] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 21 maps to index 20; rows need 21 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_21(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[20] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 21 for suffix 22; several months may match.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_22(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[21] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[22]; every stored row needs at least 23 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_23(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[22] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 24 maps to index 23; each stored row needs 24 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_24(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[23] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 24 for suffix 25; returns months whose twenty-fifth reward equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_25(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[24] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[25]; rows with fewer than 26 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_26(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[25] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 27 maps to index 26; each stored row needs 27 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_27(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[26] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 27 for suffix 28; one pass over every stored row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_28(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[27] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_[28]; every stored row needs at least 29 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_29(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[28] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 30 maps to index 29, the last login reward slot, so every stored row needs all 30
	/// entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_30(string val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_[29] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Matches LOGIN_REWARD_VALUE_[0] against an int by exact equality; suffix _NN reads index
	/// NN-1, so this needs one slot per row. Example: val 100 returns each month whose first reward
	/// value is exactly 100, and none whose value is 99 or 101.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_01(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// Integer == compares values directly, so there is no null case for this argument.
			if(row.Value.LOGIN_REWARD_VALUE_[0] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[1]; every stored row needs at least 2 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_02(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[1] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 03 maps to index 2; returns months whose third reward value equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_03(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[2] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 3 for suffix 04; rows with fewer than 4 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_04(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[3] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[4], the fifth slot; no match gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_05(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[4] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 06 maps to index 5; each stored row needs 6 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_06(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[5] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 6 for suffix 07; several months may share the value.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_07(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[6] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[7]; every stored row needs at least 8 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_08(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[7] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 09 maps to index 8; one full scan per call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_09(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[8] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 9 for suffix 10, the tenth slot; rows need 10 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_10(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[9] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[10]; zero and negative values match like any other int.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_11(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[10] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 12 maps to index 11; each stored row needs 12 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_12(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[11] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 12 for suffix 13; a fresh list each call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_13(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[12] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[13], the fourteenth slot; needs 14 entries per row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_14(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[13] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 15 maps to index 14; results follow dictionary order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_15(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[14] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 15 for suffix 16; rows with fewer than 16 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_16(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[15] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[16]; every stored row needs at least 17 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_17(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[16] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 18 maps to index 17; empty table gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_18(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[17] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 18 for suffix 19; each stored row needs 19 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_19(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[18] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[19], the twentieth slot; exact match only.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_20(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[19] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 21 maps to index 20; rows need 21 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_21(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[20] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 21 for suffix 22; several months may match.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_22(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[21] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[22]; every stored row needs at least 23 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_23(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[22] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 24 maps to index 23; each stored row needs 24 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_24(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[23] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 24 for suffix 25; returns months whose twenty-fifth value equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_25(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[24] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[25]; rows with fewer than 26 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_26(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[25] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 27 maps to index 26; each stored row needs 27 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_27(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[26] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 27 for suffix 28; one pass over every stored row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_28(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[27] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_VALUE_[28]; every stored row needs at least 29 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_29(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[28] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 30 maps to index 29, the last reward value slot, so every stored row needs all 30
	/// entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_VALUE_30(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_VALUE_[29] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Matches LOGIN_REWARD_LEVEL_[0] against an int by exact equality; suffix _NN reads index
	/// NN-1, so this needs one slot per row. Example: val 2 returns months whose first level is 2,
	/// never those at 1 or 3.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_01(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			// Only equality is tested; a level above or below val is not a match.
			if(row.Value.LOGIN_REWARD_LEVEL_[0] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[1]; every stored row needs at least 2 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_02(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[1] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 03 maps to index 2; returns months whose third level equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_03(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[2] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 3 for suffix 04; rows with fewer than 4 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_04(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[3] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[4], the fifth slot; no match gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_05(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[4] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 06 maps to index 5; each stored row needs 6 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_06(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[5] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 6 for suffix 07; several months may share the level.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_07(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[6] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[7]; every stored row needs at least 8 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_08(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[7] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 09 maps to index 8; one full scan per call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_09(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[8] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 9 for suffix 10, the tenth slot; rows need 10 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_10(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[9] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[10]; zero and negative values compare like any int.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_11(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[10] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 12 maps to index 11; each stored row needs 12 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_12(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[11] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 12 for suffix 13; a fresh list each call.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_13(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[12] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[13], the fourteenth slot; needs 14 entries per row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_14(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[13] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 15 maps to index 14; results follow dictionary order.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_15(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[14] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 15 for suffix 16; rows with fewer than 16 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_16(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[15] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[16]; every stored row needs at least 17 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_17(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[16] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 18 maps to index 17; empty table gives an empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_18(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[17] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 18 for suffix 19; each stored row needs 19 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_19(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[18] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[19], the twentieth slot; exact match only.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_20(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[19] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 21 maps to index 20; rows need 21 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_21(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[20] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 21 for suffix 22; several months may match.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_22(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[21] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[22]; every stored row needs at least 23 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_23(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[22] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 24 maps to index 23; each stored row needs 24 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_24(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[23] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 24 for suffix 25; returns months whose twenty-fifth level equals val.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_25(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[24] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[25]; rows with fewer than 26 slots make the call throw.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_26(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[25] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 27 maps to index 26; each stored row needs 27 entries.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_27(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[26] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Index 27 for suffix 28; one pass over every stored row.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_28(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[27] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Reads LOGIN_REWARD_LEVEL_[28]; every stored row needs at least 29 slots.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_29(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[28] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
	
	/// <summary>
	/// Suffix 30 maps to index 29, the last level slot, so every stored row needs all 30 entries;
	/// like every select here it returns a new, possibly empty list.
	/// </summary>
	public List<Login_Bonus_Data> SelectByLOGIN_REWARD_LEVEL_30(int val)
	{
		List<Login_Bonus_Data> result = new List<Login_Bonus_Data> ();
		foreach ( KeyValuePair<int, Login_Bonus_Data> row in rowsByMONTH )
		{
			if(row.Value.LOGIN_REWARD_LEVEL_[29] == val)
			{
				result.Add(row.Value);
			}
		}
		return result;
	}
}
