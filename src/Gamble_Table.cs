/*
 * Loads a gamble table keyed by integer ID and exposes a linear search for each column. Create
 * fetches the raw table from ResourceMgr, parses each row with Gamble_Data.Load, and keeps the
 * first row for each ID. Only ID and COST_NUM are parsed as integers. All other columns, including
 * COST and the URL fields, are stored as the text read from the table.
 */
using System.Collections.Generic;

public class Gamble_Table
{
    /// <summary>
    /// One Gamble_Data per distinct ID, populated only by Create.
    /// </summary>
    public Dictionary<int, Gamble_Data> rowsByID = new Dictionary<int, Gamble_Data>();  
    public Gamble_Table()
    {
       
    }

    static public Gamble_Table Create(string tableName)
    {
        Gamble_Table table = new Gamble_Table();

        // A missing resource or one of another type leaves tableRaw null, and the next call
        // throws.
        DSTable tableRaw = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRow = tableRaw.GetNumRows();

        for (int i = 0; i < numRow; ++i)
        {
            Gamble_Data data = new Gamble_Data();
            data.Load(tableRaw, i);
            // Duplicate IDs are parsed and then discarded, so the earliest row for an ID is the
            // one kept.
            if (table.rowsByID.ContainsKey(data.ID))
                continue;
            table.rowsByID.Add(data.ID, data);
        }

        return table;
    }

    /// <summary>
    /// ID is the key, so this returns zero or one row, found by scanning all entries.
    /// </summary>
    public List<Gamble_Data> SelectByID(int val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.ID == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectByNAME(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.NAME == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectByDESC(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.DESC == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectBySTRING_NAME(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.STRING_NAME == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// COST is matched as text with ordinal, case-sensitive equality. Numeric amounts are searched
    /// through SelectByCOST_NUM instead.
    /// </summary>
    public List<Gamble_Data> SelectByCOST(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.COST == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// Exact integer comparison against the parsed COST_NUM column.
    /// </summary>
    public List<Gamble_Data> SelectByCOST_NUM(int val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.COST_NUM == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectByBANNER_URL(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.BANNER_URL == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectByDROP_GROUP(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.DROP_GROUP == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectByFORCE_DROP_GROUP(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.FORCE_DROP_GROUP == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// USABLE is a raw string, so the argument must match the stored text exactly, including case.
    /// </summary>
    public List<Gamble_Data> SelectByUSABLE(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.USABLE == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Gamble_Data> SelectByURL(string val)
    {
        List<Gamble_Data> res = new List<Gamble_Data>();
        foreach (KeyValuePair<int, Gamble_Data> item in rowsByID)
        {
            if (item.Value.URL == val)
                res.Add(item.Value);
        }
        return res;
    }
}

public class Gamble_Data
{
public DSInt ID;
public string NAME;
public string DESC;
public string STRING_NAME;
public string COST;
public DSInt COST_NUM;
public string BANNER_URL;
public string DROP_GROUP;
public string FORCE_DROP_GROUP;
public string USABLE;
public string URL;
public Gamble_Data()
{
}

public void Load(DSTable table, int row)
	{
			// ID and COST_NUM go through int.Parse, which throws on empty, non-numeric or
			// out-of-range text. That aborts Create.
			this.ID = (DSInt)(int.Parse(table.GetData(row, "ID")));
						this.NAME = table.GetData(row, "NAME");
						this.DESC = table.GetData(row, "DESC");
						this.STRING_NAME = table.GetData(row, "STRING_NAME");
						// COST is kept as text and is not parsed, unlike COST_NUM.
						this.COST = table.GetData(row, "COST");
						this.COST_NUM = (DSInt)(int.Parse(table.GetData(row, "COST_NUM")));
						this.BANNER_URL = table.GetData(row, "BANNER_URL");
						this.DROP_GROUP = table.GetData(row, "DROP_GROUP");
						this.FORCE_DROP_GROUP = table.GetData(row, "FORCE_DROP_GROUP");
						this.USABLE = table.GetData(row, "USABLE");
						this.URL = table.GetData(row, "URL");
	}
}
