/*
 * Builds an in-memory index of sale item rows and answers equality queries over it. Create loads a
 * DSTable through ResourceMgr, turns each row into a Sale_Item_List_Data with Load, and keeps it
 * in rowsByNAME under its upper-cased NAME, dropping any later row whose name is already present.
 * Every SelectBy method then scans all kept rows and returns a fresh list of those whose chosen
 * field equals the argument. Queries therefore see only rows that survived that name check, and
 * they only find rows after Create has filled the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
/** \addtogroup DataStore
 *  @{
 */

/** Bridge for the DataTable 
 */
public class Sale_Item_List_Table
{
    /// <summary>
    /// Create adds each row under its own NAME, so the key and the row's NAME agree; every SelectBy
    /// method reads only from this dictionary, so entries that callers add or remove change what
    /// every query returns.
    /// </summary>
    public Dictionary<string, Sale_Item_List_Data> rowsByNAME = new Dictionary<string, Sale_Item_List_Data>();


    /// <summary>
    /// Static factory; each call builds a new instance with its own dictionary and reloads the
    /// rows.
    /// </summary>
    public static Sale_Item_List_Table Create(string tableName)
    {
        Sale_Item_List_Table table = new Sale_Item_List_Table();
        // The as cast yields null when the loaded resource is not a DSTable, and GetNumRows on
        // that null throws NullReferenceException, so Create fails instead of returning an empty
        // table.
        DSTable table_info = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int rows = table_info.GetNumRows();

        // Rows are read in index order 0 to rows-1; with zero rows the body never runs and an
        // empty table is returned.
        for (int i = 0; i < rows; ++i)
        {
            Sale_Item_List_Data row = new Sale_Item_List_Data();
            // A malformed number in any numeric column makes Load throw, which leaves Create and
            // discards the partly built table.
            row.Load(table_info, i);

            // First row wins: if rows 2 and 7 both have NAME "SWORD", row 2 is kept and row 7 is
            // skipped, so row 7 cannot be reached by any query, including SelectByID and the SALE
            // queries.
            if (table.rowsByNAME.ContainsKey(row.NAME))
            {
                continue;
            }

            table.rowsByNAME.Add(row.NAME, row);
        }

        // The returned table holds at most one row per distinct upper-cased name, fewer than rows
        // whenever names repeat.
        return table;
    }

    /// <summary>
    /// Linear scan over all stored rows; IDs are not deduplicated, so several rows can match, and
    /// no match gives an empty list rather than null. Result order follows the dictionary's
    /// enumeration order.
    /// </summary>
    public List<Sale_Item_List_Data> SelectByID(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            // The (int) cast turns the stored DSInt back into an int so it can be compared with
            // val.
            if ((int)item.Value.ID == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Because each key equals its row's NAME, this returns at most one row, and only for an exact
    /// case-sensitive match against the upper-cased name: "Potion" finds nothing when the row was
    /// stored as "POTION", while "POTION" finds it.
    /// </summary>
    public List<Sale_Item_List_Data> SelectByNAME(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.NAME == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// String == is ordinal and case-sensitive, so descriptions that differ only in letter case or
    /// spacing do not match.
    /// </summary>
    public List<Sale_Item_List_Data> SelectByDESC(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.DESC == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// The twenty SALE queries each test one slot, SelectBySALEn reading SALE[n-1]; here
    /// SelectBySALE1 reads SALE[0], the value of column SALE1.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE1(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            // Several rows can share a slot value, so the list may hold many rows, one or none.
            if (item.Value.SALE[0] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE2(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[1] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE3(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[2] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE4(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[3] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// SelectBySALE5 reads SALE[4], the value loaded from column SALE5.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE5(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[4] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE6(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[5] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE7(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[6] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE8(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[7] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE9(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[8] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// SelectBySALE10 reads SALE[9]; the offset of one between name and index holds for every SALE
    /// query.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE10(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[9] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE11(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[10] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE12(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[11] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE13(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[12] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE14(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[13] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// SelectBySALE15 reads SALE[14], the value of column SALE15.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE15(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[14] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE16(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[15] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE17(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[16] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE18(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[17] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE19(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[18] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// The last slot query: SelectBySALE20 reads SALE[19], the final element of the 20-element
    /// array.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE20(string val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if (item.Value.SALE[19] == val)
            {
                list.Add(item.Value);
            }
        }
        // As with every query, the list is new on each call, so adding to or removing from it does
        // not touch rowsByNAME.
        return list;
    }

    /// <summary>
    /// Numeric counterpart of the SALE queries: SelectBySALE_NUMBER_n tests SALE_NUMBER_[n-1], here
    /// index 0, loaded from column SALE_NUMBER_1.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_1(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            // The cell text was parsed by int.Parse, so val 3 matches a row whose SALE_NUMBER_1
            // cell read "3" or "03"; the (int) cast converts the stored DSInt for the comparison.
            if ((int)item.Value.SALE_NUMBER_[0] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_2(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[1] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_3(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[2] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_4(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[3] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// SelectBySALE_NUMBER_5 reads SALE_NUMBER_[4].
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_5(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[4] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_6(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[5] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_7(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[6] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_8(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[7] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_9(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[8] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// SelectBySALE_NUMBER_10 reads SALE_NUMBER_[9], loaded from column SALE_NUMBER_10.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_10(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[9] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_11(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[10] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_12(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[11] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_13(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[12] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_14(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[13] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// SelectBySALE_NUMBER_15 reads SALE_NUMBER_[14].
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_15(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[14] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_16(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[15] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_17(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[16] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_18(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[17] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_19(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[18] == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Last numeric query: SelectBySALE_NUMBER_20 reads SALE_NUMBER_[19], the final element of the
    /// 20-element array.
    /// </summary>
    public List<Sale_Item_List_Data> SelectBySALE_NUMBER_20(int val)
    {
        List<Sale_Item_List_Data> list = new List<Sale_Item_List_Data>();

        foreach (KeyValuePair<string, Sale_Item_List_Data> item in rowsByNAME)
        {
            if ((int)item.Value.SALE_NUMBER_[19] == val)
            {
                list.Add(item.Value);
            }
        }
        // The list is new, but its elements are the stored row objects, so changing a returned
        // row's fields changes what later queries see.
        return list;
    }
}

/** @} */
