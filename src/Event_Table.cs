/*
 * Reads an event table into a dictionary keyed by integer ID and provides a linear search for
 * every column. Create loads the raw table through ResourceMgr, and Event_Data.Load parses each
 * row. Only the first row per ID is stored. Day and time columns are parsed as integers. The date
 * columns stay as raw text. The ten SPOT columns fill a fixed array that SelectBySPOT1 to
 * SelectBySPOT10 index by column number minus one.
 */
using System.Collections.Generic;

public class Event_Table
{
    /// <summary>
    /// One Event_Data per distinct ID, filled only by Create.
    /// </summary>
    public Dictionary<int, Event_Data> rowsByID = new Dictionary<int, Event_Data>();  
    public Event_Table()
    {
       
    }

    static public Event_Table Create(string tableName)
    {
        Event_Table table = new Event_Table();

        // If the resource is missing or of another type, the cast yields null and GetNumRows
        // throws.
        DSTable tableRaw = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRow = tableRaw.GetNumRows();

        for (int i = 0; i < numRow; ++i)
        {
            Event_Data data = new Event_Data();
            // Every row is parsed before the duplicate check. A malformed duplicate row still
            // throws and aborts loading.
            data.Load(tableRaw, i);
            // Later rows with an existing ID are dropped, so the first occurrence in the table
            // wins.
            if (table.rowsByID.ContainsKey(data.ID))
                continue;
            table.rowsByID.Add(data.ID, data);
        }

        return table;
    }

    /// <summary>
    /// At most one row can match, because ID is also the dictionary key.
    /// </summary>
    public List<Event_Data> SelectByID(int val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.ID == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectByNAME(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.NAME == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// An exact integer match. For example, an argument of 3 returns only rows whose START_DAY
    /// column parsed to 3, not later days.
    /// </summary>
    public List<Event_Data> SelectBySTART_DAY(int val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.START_DAY == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySTART_TIME(int val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.START_TIME == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectByEND_DAY(int val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.END_DAY == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectByEND_TIME(int val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.END_TIME == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySTRING(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.STRING == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectByINDEX(int val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.INDEX == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectByEVENT_TYPE(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.EVENT_TYPE == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// START_DATE is compared as text. Two spellings of the same date, such as differently padded
    /// values, do not match.
    /// </summary>
    public List<Event_Data> SelectBySTART_DATE(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.START_DATE == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectByEND_DATE(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.END_DATE == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// SPOT1 lives at SPOT[0]. Each SPOTn selector reads SPOT[n-1].
    /// </summary>
    public List<Event_Data> SelectBySPOT1(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[0] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT2(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[1] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT3(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[2] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT4(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[3] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT5(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[4] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT6(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[5] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT7(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[6] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT8(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[7] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Event_Data> SelectBySPOT9(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[8] == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// SPOT10 is the last slot, SPOT[9], of the ten-element array.
    /// </summary>
    public List<Event_Data> SelectBySPOT10(string val)
    {
        List<Event_Data> res = new List<Event_Data>();
        foreach (KeyValuePair<int, Event_Data> item in rowsByID)
        {
            if (item.Value.SPOT[9] == val)
                res.Add(item.Value);
        }
        return res;
    }
}

public class Event_Data
{
public DSInt ID;
public string NAME;
public DSInt START_DAY;
public DSInt START_TIME;
public DSInt END_DAY;
public DSInt END_TIME;
public string STRING;
public DSInt INDEX;
public string EVENT_TYPE;
public string START_DATE;
public string END_DATE;
	/// <summary>
	/// Its length of 10 matches the SPOT1 to SPOT10 columns that Load assigns, so every index used
	/// by the selectors is filled.
	/// </summary>
	public string[] SPOT = new string[10];
public Event_Data()
{
}

public void Load(DSTable table, int row)
	{
			// int.Parse throws on empty, non-numeric or out-of-range text. A bad value in any
			// integer column stops the whole table load.
			this.ID = (DSInt)(int.Parse(table.GetData(row, "ID")));
						this.NAME = table.GetData(row, "NAME");
						this.START_DAY = (DSInt)(int.Parse(table.GetData(row, "START_DAY")));
						this.START_TIME = (DSInt)(int.Parse(table.GetData(row, "START_TIME")));
						this.END_DAY = (DSInt)(int.Parse(table.GetData(row, "END_DAY")));
						this.END_TIME = (DSInt)(int.Parse(table.GetData(row, "END_TIME")));
						this.STRING = table.GetData(row, "STRING");
						this.INDEX = (DSInt)(int.Parse(table.GetData(row, "INDEX")));
						this.EVENT_TYPE = table.GetData(row, "EVENT_TYPE");
						// The date columns are kept unparsed, so any text format in the table is
						// accepted here.
						this.START_DATE = table.GetData(row, "START_DATE");
						this.END_DATE = table.GetData(row, "END_DATE");
						// Each SPOTn column is copied into SPOT[n-1]. For example, SPOT10 goes
						// into SPOT[9].
						this.SPOT[0] = table.GetData(row, "SPOT1");
						this.SPOT[1] = table.GetData(row, "SPOT2");
						this.SPOT[2] = table.GetData(row, "SPOT3");
						this.SPOT[3] = table.GetData(row, "SPOT4");
						this.SPOT[4] = table.GetData(row, "SPOT5");
						this.SPOT[5] = table.GetData(row, "SPOT6");
						this.SPOT[6] = table.GetData(row, "SPOT7");
						this.SPOT[7] = table.GetData(row, "SPOT8");
						this.SPOT[8] = table.GetData(row, "SPOT9");
						this.SPOT[9] = table.GetData(row, "SPOT10");
	}
}
