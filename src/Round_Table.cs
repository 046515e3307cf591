/*
 * Builds an in-memory index of round rows from a named table resource and offers linear filters
 * over it. Create loads the resource, turns each row into a Round_Data and files it under its ID.
 * The SelectBy methods then scan that dictionary and return a new list of matching rows, which is
 * empty when nothing matches.
 */
using System.Collections.Generic;

public class Round_Table
{
    /// <summary>
    /// Keyed by the row ID; when two rows share an ID, only the first one read is kept.
    /// </summary>
    public Dictionary<int, Round_Data> rowsByID = new Dictionary<int, Round_Data>();

    public static Round_Table Create(string tableName)
    {
        Round_Table round_Table = new Round_Table();
        // The as cast gives null for a resource that is not a DSTable, and the GetNumRows call
        // below then throws NullReferenceException.
        DSTable dSTable = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
        int numRows = dSTable.GetNumRows();
        for (int i = 0; i < numRows; i++)
        {
            Round_Data round_Data = new Round_Data();
            round_Data.Load(dSTable, i);
            if (!round_Table.rowsByID.ContainsKey((int)round_Data.ID))
            {
                round_Table.rowsByID.Add((int)round_Data.ID, round_Data);
            }
        }
        return round_Table;
    }

    public List<Round_Data> SelectByID(int val)
    {
        List<Round_Data> list = new List<Round_Data>();
        // Because keys are unique IDs, this returns at most one row: SelectByID(3) gives either
        // that one row or an empty list.
        foreach (KeyValuePair<int, Round_Data> item in rowsByID)
        {
            if (item.Value.ID == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Round_Data> SelectByROUND_STRING(string val)
    {
        List<Round_Data> list = new List<Round_Data>();
        foreach (KeyValuePair<int, Round_Data> item in rowsByID)
        {
            if (item.Value.ROUND_STRING == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Round_Data> SelectBySTART_STAGE(string val)
    {
        List<Round_Data> list = new List<Round_Data>();
        foreach (KeyValuePair<int, Round_Data> item in rowsByID)
        {
            if (item.Value.START_STAGE == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Round_Data> SelectByEND_STAGE(string val)
    {
        List<Round_Data> list = new List<Round_Data>();
        foreach (KeyValuePair<int, Round_Data> item in rowsByID)
        {
            if (item.Value.END_STAGE == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Round_Data> SelectByWORLDMAP(string val)
    {
        List<Round_Data> list = new List<Round_Data>();
        foreach (KeyValuePair<int, Round_Data> item in rowsByID)
        {
            if (item.Value.WORLDMAP == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }
}
