/*
 * Builds a lookup of per-class gain values from a named data table, keyed by the upper-cased CLASS
 * column. Create loads the raw table through ResourceMgr, turns each row into a DP_Gain_Data via
 * Load, and keeps only the first row seen for each class. The SelectBy methods then scan every
 * stored row and return those whose chosen column equals the given value.
 */
using System.Collections.Generic;

public class DP_Gain_Table
{
    /// <summary>
    /// Keys are the upper-cased CLASS values, so each class appears at most once.
    /// </summary>
    public Dictionary<string, DP_Gain_Data> rowsByCLASS = new Dictionary<string, DP_Gain_Data>();  
    public DP_Gain_Table()
    {
       
    }

    static public DP_Gain_Table Create(string tableName)
    {
        DP_Gain_Table table = new DP_Gain_Table();

        // If the loaded resource is not a DSTable, the 'as' cast yields null and the next line
        // throws.
        DSTable tableRaw = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRow = tableRaw.GetNumRows();

        for (int i = 0; i < numRow; ++i)
        {
            DP_Gain_Data data = new DP_Gain_Data();
            data.Load(tableRaw, i);
            // Keys are compared after Load has upper-cased them, so "warrior" and "WARRIOR"
            // collide. Only the earlier row is kept.
            if (table.rowsByCLASS.ContainsKey(data.CLASS))
                continue;
            table.rowsByCLASS.Add(data.CLASS, data);
        }

        return table;
    }

    /// <summary>
    /// The comparison is case-sensitive against upper-cased data, so a lowercase argument finds
    /// nothing. Because CLASS is also the key, the list holds zero or one row.
    /// </summary>
    public List<DP_Gain_Data> SelectByCLASS(string val)
    {
        List<DP_Gain_Data> res = new List<DP_Gain_Data>();
        foreach (KeyValuePair<string, DP_Gain_Data> item in rowsByCLASS)
        {
            if (item.Value.CLASS == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// Like the other numeric selectors, this walks the whole dictionary and returns the rows in
    /// enumeration order. An empty list means no match.
    /// </summary>
    public List<DP_Gain_Data> SelectByDAMAGED(int val)
    {
        List<DP_Gain_Data> res = new List<DP_Gain_Data>();
        foreach (KeyValuePair<string, DP_Gain_Data> item in rowsByCLASS)
        {
            if (item.Value.DAMAGED == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<DP_Gain_Data> SelectByKILL(int val)
    {
        List<DP_Gain_Data> res = new List<DP_Gain_Data>();
        foreach (KeyValuePair<string, DP_Gain_Data> item in rowsByCLASS)
        {
            if (item.Value.KILL == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<DP_Gain_Data> SelectByEVADE_TRAP(int val)
    {
        List<DP_Gain_Data> res = new List<DP_Gain_Data>();
        foreach (KeyValuePair<string, DP_Gain_Data> item in rowsByCLASS)
        {
            if (item.Value.EVADE_TRAP == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<DP_Gain_Data> SelectBySKILL(int val)
    {
        List<DP_Gain_Data> res = new List<DP_Gain_Data>();
        foreach (KeyValuePair<string, DP_Gain_Data> item in rowsByCLASS)
        {
            if (item.Value.SKILL == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<DP_Gain_Data> SelectByEVADE(int val)
    {
        List<DP_Gain_Data> res = new List<DP_Gain_Data>();
        foreach (KeyValuePair<string, DP_Gain_Data> item in rowsByCLASS)
        {
            if (item.Value.EVADE == val)
                res.Add(item.Value);
        }
        return res;
    }
}

public class DP_Gain_Data
{
public string CLASS;
public DSInt DAMAGED;
public DSInt KILL;
public DSInt EVADE_TRAP;
public DSInt SKILL;
public DSInt EVADE;
public DP_Gain_Data()
{
}

public void Load(DSTable table, int row)
	{
			// Upper-casing here makes the stored class and the dictionary key agree.
			this.CLASS = table.GetData(row, "CLASS").ToUpper();
						// int.Parse throws on empty or non-numeric text, or on values outside the
						// int range. Such a failure aborts the whole Create call.
						this.DAMAGED = (DSInt)(int.Parse(table.GetData(row, "DAMAGED")));
						this.KILL = (DSInt)(int.Parse(table.GetData(row, "KILL")));
						this.EVADE_TRAP = (DSInt)(int.Parse(table.GetData(row, "EVADE_TRAP")));
						this.SKILL = (DSInt)(int.Parse(table.GetData(row, "SKILL")));
						this.EVADE = (DSInt)(int.Parse(table.GetData(row, "EVADE")));
	}
}
