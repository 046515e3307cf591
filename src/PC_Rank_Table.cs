/*
 * Loads a named table into PC_Rank_Data rows keyed by LEVEL, keeping the first row for each LEVEL.
 * It then searches those rows linearly, either by LEVEL or by one of the six rank columns. The
 * SelectBy methods only read rowsByLEVEL, so on an instance not filled by Create they return empty
 * lists.
 */
using System.Collections.Generic;

public class PC_Rank_Table
{
    public Dictionary<int, PC_Rank_Data> rowsByLEVEL = new Dictionary<int, PC_Rank_Data>();

    public PC_Rank_Table()
    {

    }

    public static PC_Rank_Table Create(string tableName)
    {
        PC_Rank_Table table = new PC_Rank_Table();
        // A resource that is not a DSTable makes this null, so the row count call that follows
        // would throw.
        DSTable data = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
        int numRows = data.GetNumRows();

        for (int i = 0; i < numRows; ++i)
        {
            PC_Rank_Data row = new PC_Rank_Data();
            row.Load(data, i);

            // Rows after the first with the same LEVEL are skipped, so Add never sees a repeated
            // key.
            if (table.rowsByLEVEL.ContainsKey(row.LEVEL)) //ERROR
                continue;

            table.rowsByLEVEL.Add(row.LEVEL, row);
        }

        return table;
    }

    /// <summary>
    /// Walks every entry rather than looking up val as a dictionary key.
    /// </summary>
    public List<PC_Rank_Data> SelectByLEVEL(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.LEVEL == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    /// <summary>
    /// RANK_SS sits at index 0 of RANK. Each rank search reads its own fixed slot, so
    /// SelectByRANK_B, for example, reads RANK[3].
    /// </summary>
    public List<PC_Rank_Data> SelectByRANK_SS(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.RANK[0] == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Rank_Data> SelectByRANK_S(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.RANK[1] == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Rank_Data> SelectByRANK_A(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.RANK[2] == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Rank_Data> SelectByRANK_B(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.RANK[3] == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    public List<PC_Rank_Data> SelectByRANK_C(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.RANK[4] == val)
                results.Add(kvp.Value);
        }

        return results;
    }

    /// <summary>
    /// Checks RANK[5], the RANK_D column, and returns a fresh list that is empty when no row has
    /// that value.
    /// </summary>
    public List<PC_Rank_Data> SelectByRANK_D(int val)
    {
        List<PC_Rank_Data> results = new List<PC_Rank_Data>();

        foreach (KeyValuePair<int, PC_Rank_Data> kvp in rowsByLEVEL)
        {
            if (kvp.Value.RANK[5] == val)
                results.Add(kvp.Value);
        }

        return results;
    }
}
