/*
 * Loads a named table through ResourceMgr into a dictionary of Spot_Data rows keyed by each row's
 * NAME, then answers filter queries over those rows. Create fills the dictionary. It reads each
 * row index from the DSTable, lets Spot_Data.Load parse that row, and keeps the first row for any
 * repeated NAME. Each SelectBy method scans every stored row and compares one field, or one fixed
 * array element, against the argument with !=. It returns a new list of the matches, which is
 * empty when nothing matches. The dictionary is a public field, so any changes callers make to it
 * are seen by later queries.
 */
using System.Collections.Generic;
/// <summary>
/// No index besides the NAME keys is kept, so each query on a table of n rows makes n comparisons,
/// even when the first row already matches.
/// </summary>
public class Spot_Table {
	/// <summary>
	/// Create adds each row under its own NAME, so the key and row.NAME are the same string there.
	/// Dictionary rejects a null key with ArgumentNullException, so a row whose NAME is null can't
	/// be stored.
	/// </summary>
	public Dictionary<string, Spot_Data> rowsByNAME = new Dictionary<string, Spot_Data>();
	/// <summary>
	/// Leaves rowsByNAME empty; Create is what fills it from a loaded table.
	/// </summary>
	public Spot_Table(){
	}
	/// <summary>
	/// tableName must name a resource that ResourceMgr returns as a DSTable. With the as-cast, any
	/// other object becomes null, and the GetNumRows call that follows then throws
	/// NullReferenceException.
	/// </summary>
	public static Spot_Table Create(string tableName){
		var table = new Spot_Table ();
		var data = ResourceMgr.Instance.LoadData (tableName,ResourceType.TABLE) as DSTable;
		// Rows are read by index from 0 to count minus 1. A table with zero rows gives an empty
		// Spot_Table rather than an error.
		int count = data.GetNumRows ();
		for (int n = 0; n < count; ++n) {
			// A fresh Spot_Data is made for each row index, so no values carry over from the
			// previous row before Load fills it.
			var row = new Spot_Data ();
			row.Load (data, n);
			// On a duplicate NAME the first row read wins and later rows are dropped without
			// notice. Example: if rows 0 and 4 are both named X, row 0's values are kept and the
			// table holds count minus one entries. The check also keeps Add from throwing
			// ArgumentException on a repeated key.
			if (table.rowsByNAME.ContainsKey(row.NAME))continue;
			table.rowsByNAME.Add(row.NAME, row);
		}
		// The table is complete once every row index has been visited; nothing else is loaded
		// lazily here.
		return table;
	}
   /// <summary>
   /// Example: rows A (ID 3), B (ID 5) and C (ID 3) give [A, C] for 3 and an empty list for 7.
   /// Result order follows Dictionary enumeration, which that type does not promise to keep.
   /// </summary>
   public List<Spot_Data> SelectByID(int val) {
       // A new list is built on each call, so adding to or clearing the result leaves rowsByNAME
       // unchanged.
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            // Exact equality only; there is no range or nearest match.
            if (pair.Value.ID != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// For rows stored by Create, whose key is their NAME, at most one row matches, and an absent
   /// name gives an empty list. The comparison is ordinal and case-sensitive, so x and X differ.
   /// </summary>
   public List<Spot_Data> SelectByNAME(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.NAME != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// String != is ordinal value equality, so the match is case-sensitive and culture-blind. A null
   /// val selects rows whose STRING_NAME is null.
   /// </summary>
   public List<Spot_Data> SelectBySTRING_NAME(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STRING_NAME != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// REQUIRE_STAGE is matched as a whole string; a value that merely contains or starts with val
   /// is not selected.
   /// </summary>
   public List<Spot_Data> SelectByREQUIRE_STAGE(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.REQUIRE_STAGE != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Whole-string equality on SPOT_ICON, so trailing spaces kept by the table make a row miss.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_ICON(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_ICON != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Selecting one point means intersecting this result with the one from SelectByCOORDINATE_Y; no
   /// combined query exists in this class.
   /// </summary>
   public List<Spot_Data> SelectByCOORDINATE_X(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.COORDINATE_X != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// The same full scan, on COORDINATE_Y; the loop never stops early.
   /// </summary>
   public List<Spot_Data> SelectByCOORDINATE_Y(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.COORDINATE_Y != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Every row is visited, so the list can hold several rows that share one ROUND value.
   /// </summary>
   public List<Spot_Data> SelectByROUND(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.ROUND != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// All rows with an equal RESET value are returned, in dictionary order.
   /// </summary>
   public List<Spot_Data> SelectByRESET(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.RESET != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// A BOSS_STAGE value of 0 is matched like any other; this class gives no value a special
   /// meaning.
   /// </summary>
   public List<Spot_Data> SelectByBOSS_STAGE(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.BOSS_STAGE != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Returns every row on the given MAP_INDEX. A value no row holds yields an empty list, not
   /// null.
   /// </summary>
   public List<Spot_Data> SelectByMAP_INDEX(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.MAP_INDEX != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Filters on SPOT_LOOP_RANDOM alone; the other SPOT_LOOP fields below each have their own
   /// query.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_LOOP_RANDOM(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_LOOP_RANDOM != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Ordinal match on SPOT_LOOP_STRING; a null val selects rows where that field is null.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_LOOP_STRING(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_LOOP_STRING != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_LOOP_REWARD is compared as text, unlike the integer reward arrays queried further down.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_LOOP_REWARD(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_LOOP_REWARD != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Exact integer match on SPOT_LOOP_VALUE; rows with larger or smaller values are skipped.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_LOOP_VALUE(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_LOOP_VALUE != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Exact match on SPOT_LOOP_LEVEL; to get a range of levels, the caller must make one call per
   /// level.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_LOOP_LEVEL(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_LOOP_LEVEL != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_INDEX is a single field, separate from the STAGE and reward arrays.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_INDEX(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_INDEX != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// RAID is compared as a string, case-sensitively.
   /// </summary>
   public List<Spot_Data> SelectByRAID(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.RAID != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Every row with the given EVENT value is returned.
   /// </summary>
   public List<Spot_Data> SelectByEVENT(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.EVENT != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// Compared as raw text with no URL normalisation, so a difference in case or a trailing slash
   /// stops a match.
   /// </summary>
   public List<Spot_Data> SelectByHELP_URL(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.HELP_URL != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_01 reads STAGE[0]: the suffix counts from one and the array index from zero. Every row
   /// needs a non-null STAGE with at least one element. Otherwise the scan throws, and the partial
   /// list is lost.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_01(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_02 reads STAGE[1], so each row's STAGE must hold two or more elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_02(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_03 reads STAGE[2]; each row's STAGE needs at least three elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_03(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_04 reads STAGE[3]; each row's STAGE needs four elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_04(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_05 reads STAGE[4]; each row's STAGE needs five elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_05(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_06 reads STAGE[5]; each row's STAGE needs six elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_06(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_07 reads STAGE[6]; each row's STAGE needs seven elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_07(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_08 reads STAGE[7]; each row's STAGE needs eight elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_08(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_09 reads STAGE[8]; each row's STAGE needs nine elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_09(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_10 reads STAGE[9]; each row's STAGE needs ten elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_10(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_11 reads STAGE[10]; each row's STAGE needs eleven elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_11(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[10] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_12 reads STAGE[11]; each row's STAGE needs twelve elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_12(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[11] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_13 reads STAGE[12]; each row's STAGE needs thirteen elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_13(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[12] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_14 reads STAGE[13]; each row's STAGE needs fourteen elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_14(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[13] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_15 reads STAGE[14]; each row's STAGE needs fifteen elements.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_15(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[14] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// STAGE_16 reads STAGE[15], the highest STAGE index these queries use, so every row needs
   /// sixteen STAGE elements for this call to finish.
   /// </summary>
   public List<Spot_Data> SelectBySTAGE_16(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.STAGE[15] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING01 reads element 0. Each numbered family from here on maps suffixes 01 to
   /// 10 onto indices 0 to 9, and every row's array must reach the index being read.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING01(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING02 compares element 1 as an ordinal string.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING02(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING03 reads element 2; the rows need three elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING03(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING04 reads element 3; the rows need four elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING04(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING05 reads element 4; the rows need five elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING05(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING06 reads element 5; the rows need six elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING06(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING07 reads element 6; the rows need seven elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING07(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING08 reads element 7; the rows need eight elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING08(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING09 reads element 8; the rows need nine elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING09(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_STRING10 reads element 9, the last slot, so the rows need ten elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_STRING10(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_STRING[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE01 compares element 0 against an int by exact equality.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE01(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE02 reads element 1; only that slot is checked, not the others.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE02(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE03 reads element 2 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE03(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE04 reads element 3 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE04(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE05 reads element 4 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE05(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE06 reads element 5 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE06(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE07 reads element 6 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE07(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE08 reads element 7 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE08(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE09 reads element 8 of each row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE09(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_VALUE10 reads element 9, so each row's array needs ten elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_VALUE10(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_VALUE[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL01 reads element 0. A row whose level sits in a different slot is not found
   /// here.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL01(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL02 checks element 1 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL02(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL03 checks element 2 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL03(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL04 checks element 3 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL04(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL05 checks element 4 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL05(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL06 checks element 5 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL06(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL07 checks element 6 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL07(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL08 checks element 7 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL08(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL09 checks element 8 only.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL09(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD_LEVEL10 checks element 9, which needs ten elements per row.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD_LEVEL10(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD_LEVEL[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT01 matches element 0 exactly. Finding a value in any slot takes all ten
   /// calls, with duplicates removed by the caller.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT01(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT02 matches element 1 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT02(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT03 matches element 2 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT03(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT04 matches element 3 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT04(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT05 matches element 4 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT05(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT06 matches element 5 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT06(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT07 matches element 6 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT07(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT08 matches element 7 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT08(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT09 matches element 8 exactly.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT09(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_CLEAR_COUNT10 matches element 9; each row's array needs ten elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_CLEAR_COUNT10(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_CLEAR_COUNT[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD01 compares element 0 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD01(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD02 compares element 1 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD02(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD03 compares element 2 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD03(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD04 compares element 3 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD04(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD05 compares element 4 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD05(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD06 compares element 5 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD06(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD07 compares element 6 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD07(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD08 compares element 7 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD08(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD09 compares element 8 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD09(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_RANDOM_REWARD10 compares element 9 as an int.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_RANDOM_REWARD10(int val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_RANDOM_REWARD[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD01 reads element 0 as a string, unlike the integer SPOT_RANDOM_REWARD family
   /// above. A null val selects rows whose slot is null.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD01(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[0] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD02 matches element 1 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD02(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[1] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD03 matches element 2 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD03(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[2] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD04 matches element 3 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD04(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[3] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD05 matches element 4 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD05(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[4] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD06 matches element 5 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD06(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[5] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD07 matches element 6 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD07(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[6] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD08 matches element 7 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD08(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[7] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD09 matches element 8 ordinally.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD09(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[8] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   /// <summary>
   /// SPOT_REWARD10 reads element 9, the last slot of this family, so each row's SPOT_REWARD needs
   /// ten elements.
   /// </summary>
   public List<Spot_Data> SelectBySPOT_REWARD10(string val) {
       List<Spot_Data> results = new List<Spot_Data>();
        foreach (var pair in rowsByNAME) {
            if (pair.Value.SPOT_REWARD[9] != val) continue;
            results.Add (pair.Value);
		}
        return results;
	}
   
}
