/*
 * Loads monster stat group rows from a named data table into memory and answers equality queries
 * over them. Create asks ResourceMgr for the table, fills one Monster_Stat_Group_Data per row
 * through its Load method, and stores each under its NAME in rowsByNAME, keeping the first row for
 * any repeated name. Every Select method then scans that one dictionary in full and returns a new
 * list of the rows whose chosen column equals the given value. SelectByLV1 through SelectByLV100
 * each compare a single slot of the row's LV collection, slot n-1 for method n. A table built with
 * new rather than Create starts empty, so every query on it returns an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Monster_Stat_Group_Table
{
    /// <summary>
    /// Holds every loaded row keyed by its NAME and is the only state the queries read. It is
    /// public and writable, so rows that outside code adds or removes show up in later Select
    /// results. Nothing re-checks a key against its row's NAME after insertion.
    /// </summary>
    public Dictionary<string, Monster_Stat_Group_Data> rowsByNAME = new Dictionary<string, Monster_Stat_Group_Data>();
    /// <summary>
    /// Builds and returns a new table from the resource named tableName. The loaded object is cast
    /// with as, so a resource that is not a DSTable leaves ds null, and GetNumRows then throws a
    /// NullReferenceException. A table with zero rows yields an empty but usable table.
    /// </summary>
    public static Monster_Stat_Group_Table Create(string tableName)
	{
		Monster_Stat_Group_Table newTable = new Monster_Stat_Group_Table();
		DSTable ds = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		int rows = ds.GetNumRows();
		// Rows are read in index order from 0 to rows-1, and this order decides which row wins
		// when several share a NAME.
		for (int i = 0; i < rows; ++i)
		{
			// A new data object for each row, so every dictionary entry holds its own instance
			// filled by Load from row i.
			Monster_Stat_Group_Data row = new Monster_Stat_Group_Data();
			row.Load(ds, i);
			// Duplicate names keep the first row. If rows 0 and 3 share a name, row 0 is stored
			// and row 3 is dropped without notice. The check also stops Dictionary.Add from
			// throwing ArgumentException on the repeat. A null NAME makes ContainsKey throw
			// ArgumentNullException instead.
			if(newTable.rowsByNAME.ContainsKey(row.NAME))
			{
				continue;
			}
			newTable.rowsByNAME.Add(row.NAME, row);
		}
		return newTable;
	}
    /// <summary>
    /// Returns every row whose ID, cast to int, equals val. It scans all rows because the
    /// dictionary is keyed by NAME, not ID. Several rows may share an ID, so the list can hold more
    /// than one row. When nothing matches, the list is empty, never null.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByID(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        // Results come out in the dictionary's enumeration order, which Dictionary does not
        // promise to match the source table's row order.
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.ID == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Finds rows by NAME with a full scan instead of a keyed lookup. Keys come from NAME and
    /// Create skipped duplicates, so the list holds at most one row as long as each row's NAME
    /// still equals its key. An unknown or null val yields an empty list.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByNAME(string val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((string)kv.Value.NAME == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// The level queries map method number n to LV index n-1, so this one reads LV[0]. For example,
    /// SelectByLV1(5) returns the rows whose first LV entry is 5. LV is read from every row, not
    /// only matching ones, so each row needs an entry at that index for the scan to finish.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV1(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[0] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[1], the second slot. SelectByLV2(3) keeps the rows whose LV[1] is 3 and returns an
    /// empty list if there are none.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV2(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[1] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Compares LV[2] with val after the int cast, so only an exact integer match is collected.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV3(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[2] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 4 reads index 3. A row whose LV[3] is 10 appears in SelectByLV4(10) and in no other
    /// SelectByLV4 call.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV4(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[3] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Checks LV[4] for every row. Matching rows go into a new list, so changing the returned list
    /// leaves rowsByNAME as it was.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV5(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[4] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[5]. Like every Select method, it costs one pass over all stored rows on each call,
    /// with no caching between calls.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV6(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[5] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 7 reads LV[6]. SelectByLV7(0) returns the rows whose seventh slot holds zero.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV7(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[6] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Filters on LV[7]. The list order follows dictionary enumeration, not the order of the source
    /// rows.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV8(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[7] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads index 8 for method 9. The row objects in the list are the same instances stored in
    /// rowsByNAME.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV9(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[8] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 10 reads LV[9]. For example, SelectByLV10(2) gathers the rows whose tenth entry
    /// equals 2.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV10(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[9] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Compares the twelfth slot from zero, LV[10], which is what SelectByLV11 maps to under the
    /// n-1 rule.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV11(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[10] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[11]. Every row is visited, so a row lacking this index stops the query rather than
    /// being skipped.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV12(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[11] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 13 reads LV[12]. The result is empty, not null, when no row holds val there.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV13(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[12] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[13] and collects each row whose value there, as an int, equals val.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV14(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[13] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 15 reads index 14. SelectByLV15(7) returns the rows with LV[14] equal to 7.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV15(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[14] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[15]. Matches can be any number of rows, since many rows may share a level value.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV16(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[15] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 17 reads LV[16], following the same n-1 mapping used from SelectByLV1 to
    /// SelectByLV100.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV17(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[16] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[17]. Each call builds a fresh list, so callers can keep or change it freely.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV18(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[17] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 19 reads index 18. A row with LV[18] of 4 is returned by SelectByLV19(4).
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV19(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[18] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[19], the twentieth slot, and keeps every row that equals val there.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV20(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[19] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 21 reads LV[20]. It makes a single full pass over rowsByNAME per call.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV21(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[20] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[21]. The list keeps dictionary enumeration order for matching rows.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV22(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[21] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 23 reads index 22. SelectByLV23(1) returns the rows whose LV[22] is 1.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV23(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[22] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[23] from each row and compares it with val as an int.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV24(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[23] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 25 reads LV[24]. It returns an empty list when no stored row matches.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV25(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[24] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[25]. Every row is read here, so each row's LV must reach index 25.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV26(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[25] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 27 reads index 26, one below the method number, as with all level queries.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV27(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[26] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[27]. The rows returned are the stored instances themselves.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV28(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[27] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 29 reads LV[28]. SelectByLV29(9) gathers the rows with 9 at that slot.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV29(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[28] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[29], the thirtieth entry, and collects each exact match.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV30(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[29] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 31 reads index 30. The cost grows with the number of loaded rows.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV31(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[30] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[31]. The returned list is new on each call and empty if nothing matches.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV32(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[31] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 33 reads LV[32]. For example, SelectByLV33(6) keeps the rows whose LV[32] equals 6.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV33(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[32] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[33] from every stored row, in dictionary enumeration order.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV34(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[33] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 35 reads index 34, following the n-1 rule.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV35(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[34] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[35]. A row that lacks this index ends the scan for all rows.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV36(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[35] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 37 reads LV[36] and returns every row whose value there equals val.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV37(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[36] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[37]. SelectByLV38(0) returns the rows holding zero at that slot.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV38(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[37] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 39 reads index 38. Several rows may match, and they all go into the list.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV39(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[38] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[39], the fortieth slot, comparing it as an int with val.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV40(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[39] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 41 reads LV[40]. It never changes rowsByNAME, it only reads it.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV41(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[40] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[41]. An empty table or no match gives an empty list.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV42(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[41] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 43 reads index 42. For example, SelectByLV43(8) gathers the rows with LV[42] of 8.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV43(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[42] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[43] and keeps the matches in enumeration order.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV44(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[43] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 45 reads LV[44], one index below the method number.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV45(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[44] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[45]. Each row is visited once per call.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV46(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[45] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 47 reads index 46. The returned rows are shared with the table.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV47(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[46] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[47]. SelectByLV48(5) returns the rows whose LV[47] is 5.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV48(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[47] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 49 reads LV[48], and every row must have that index for the scan to complete.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV49(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[48] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[49], the fiftieth entry, and collects each row equal to val.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV50(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[49] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 51 reads index 50, under the same n-1 mapping.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV51(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[50] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[51]. The result is a new list and is empty when nothing matches.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV52(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[51] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 53 reads LV[52]. For example, SelectByLV53(2) keeps the rows with 2 there.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV53(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[52] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[53] as an int for each row in rowsByNAME.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV54(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[53] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 55 reads index 54, and any number of rows may be returned.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV55(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[54] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[55]. Results follow dictionary order, not source row order.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV56(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[55] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 57 reads LV[56]. Each call walks the whole dictionary again.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV57(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[56] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[57]. SelectByLV58(3) collects the rows whose LV[57] equals 3.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV58(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[57] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 59 reads index 58 and returns the stored row instances that match.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV59(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[58] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[59], the sixtieth slot, comparing it with val.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV60(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[59] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 61 reads LV[60], one below its number.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV61(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[60] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[61]. A row short of this index stops the whole query.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV62(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[61] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 63 reads index 62. For example, SelectByLV63(1) gathers the rows with 1 at LV[62].
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV63(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[62] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[63] and returns an empty list when no row matches.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV64(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[63] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 65 reads LV[64], checking every stored row once.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV65(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[64] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[65]. The list is freshly built for each call.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV66(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[65] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 67 reads index 66 and keeps each exact int match.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV67(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[66] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[67]. SelectByLV68(4) returns the rows whose LV[67] is 4.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV68(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[67] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 69 reads LV[68], following the same pattern as the other level queries.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV69(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[68] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[69], the seventieth entry, in dictionary enumeration order.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV70(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[69] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 71 reads index 70. Many rows may share the value and all are returned.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV71(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[70] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[71] from every row and compares it with val as an int.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV72(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[71] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 73 reads LV[72]. For example, SelectByLV73(7) keeps the rows with 7 there.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV73(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[72] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[73]. The rows returned are the table's own instances.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV74(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[73] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 75 reads index 74, one less than the method number.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV75(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[74] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[75]. The result is empty, not null, when nothing matches.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV76(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[75] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 77 reads LV[76]. Each row must reach this index for the scan to finish.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV77(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[76] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[77]. SelectByLV78(0) collects the rows with zero at that slot.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV78(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[77] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 79 reads index 78 on one full pass over rowsByNAME.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV79(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[78] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[79], the eightieth slot, and keeps each equal row.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV80(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[79] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 81 reads LV[80] under the n-1 rule.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV81(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[80] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[81]. Matches come back in dictionary enumeration order.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV82(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[81] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 83 reads index 82. For example, SelectByLV83(9) gathers the rows with LV[82] of 9.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV83(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[82] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[83] and returns a new list for every call.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV84(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[83] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 85 reads LV[84], comparing each row's value as an int.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV85(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[84] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[85]. Several rows can match and all are included.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV86(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[85] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 87 reads index 86, and it only reads the table without changing it.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV87(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[86] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[87]. SelectByLV88(6) returns the rows whose LV[87] equals 6.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV88(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[87] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 89 reads LV[88]. A row missing this index halts the scan.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV89(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[88] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[89], the ninetieth entry, and collects the exact matches.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV90(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[89] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 91 reads index 90, one below its number.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV91(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[90] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[91]. It returns an empty list if no stored row holds val there.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV92(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[91] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 93 reads LV[92]. For example, SelectByLV93(2) keeps the rows with 2 at that slot.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV93(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[92] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[93] for every row in rowsByNAME, once per call.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV94(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[93] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 95 reads index 94 and returns the shared row instances that match.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV95(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[94] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[95]. Result order is the dictionary's, not the table's.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV96(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[95] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 97 reads LV[96], under the same n-1 mapping as the rest.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV97(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[96] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Reads LV[97]. SelectByLV98(5) collects the rows whose LV[97] is 5.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV98(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[97] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// Method 99 reads index 98, so each row needs at least 99 LV entries for this scan to finish.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV99(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[98] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
    /// <summary>
    /// The last level query reads LV[99], the highest index any Select method touches, so a call
    /// here needs every row's LV to reach 100 entries.
    /// </summary>
    public List<Monster_Stat_Group_Data> SelectByLV100(int val)
    {
        List<Monster_Stat_Group_Data> rows = new List<Monster_Stat_Group_Data>();
        foreach (KeyValuePair<string, Monster_Stat_Group_Data> kv in rowsByNAME)
        {
            if ((int)kv.Value.LV[99] == val)
            {
                rows.Add(kv.Value);
            }
        }
        return rows;
    }
}
