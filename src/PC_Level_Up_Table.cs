/*
 * Builds a lookup of PC_Level_Up_Data rows keyed by their LEVEL value and offers linear searches
 * over them by each column. Create loads a named table through ResourceMgr and turns every row
 * into a PC_Level_Up_Data via Load. It keeps only the first row seen for each LEVEL. Each SelectBy
 * method walks the whole dictionary and returns a new list of the rows whose chosen field equals
 * the given value.
 */
using System.Collections.Generic;

public class PC_Level_Up_Table
{
    /// <summary>
    /// Keyed by LEVEL converted to int, with one entry per distinct LEVEL, taken from the earliest
    /// row carrying it.
    /// </summary>
    public Dictionary<int, PC_Level_Up_Data> rowsByLEVEL = new Dictionary<int, PC_Level_Up_Data>();

    public PC_Level_Up_Table()
    {

    }

    public static PC_Level_Up_Table Create(string tableName)
    {
        PC_Level_Up_Table table = new PC_Level_Up_Table();
        // The as cast gives null when the loaded resource is not a DSTable, and GetNumRows would
        // then throw NullReferenceException.
        DSTable data = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
        int numRows = data.GetNumRows();

        for (int i = 0; i < numRows; ++i)
        {
            PC_Level_Up_Data row = new PC_Level_Up_Data();
            // Load throws on an unparsable cell, which ends Create without returning a table.
            row.Load(data, i);

            // A later row repeating a LEVEL is dropped silently. With rows for LEVEL 5, 5 and 6,
            // the table holds the first 5 and the 6. This check also keeps Add from ever seeing a
            // duplicate key, which would throw ArgumentException.
            if (table.rowsByLEVEL.ContainsKey(row.LEVEL)) //ERROR
                continue;

            table.rowsByLEVEL.Add(row.LEVEL, row);
        }

        return table;
    }

    /// <summary>
    /// Scans every entry instead of using the LEVEL key. The returned list is new on each call and
    /// is empty, not null, when nothing matches.
    /// </summary>
    public List<PC_Level_Up_Data> SelectByLEVEL(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.LEVEL == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByEXP(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.EXP == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByPET_SLOT(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.PET_SLOT == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByITEM_INVEN(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.ITEM_INVEN == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByPET_INVEN(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.PET_INVEN == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByFRIEND_LIST(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.FRIEND_LIST == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByARENA_EXP(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.ARENA_EXP == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByMAX_STAMINA(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.MAX_STAMINA == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Level_Up_Data> SelectByARENA_STAMINA(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.ARENA_STAMINA == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    /// <summary>
    /// Uses the same full scan as the other searches. Result order follows Dictionary enumeration,
    /// which is not documented to keep insertion order.
    /// </summary>
    public List<PC_Level_Up_Data> SelectByKICK_BONUS(int val)
    {
        List<PC_Level_Up_Data> results = new List<PC_Level_Up_Data>();

        foreach (KeyValuePair<int, PC_Level_Up_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.KICK_BONUS == val)
                results.Add(kvp.Value);
        }

        return results;
    }
}
