/*
 * Loads a dialogue table into memory keyed by integer ID and offers linear searches over each of
 * its columns. Create fetches the raw table, parses each row with Dialogue_Data.Load, and drops
 * any later row whose ID is already present. The grouped columns CONDITION1-2, FACE1-5 and
 * STRING1-5 are held in fixed arrays. Each numbered selector reads one slot of those arrays, using
 * the column number minus one.
 */
using System.Collections.Generic;

public class Dialogue_Table
{
    /// <summary>
    /// Holds one row per distinct ID. It is filled only by Create.
    /// </summary>
    public Dictionary<int, Dialogue_Data> rowsByID = new Dictionary<int, Dialogue_Data>();  
    public Dialogue_Table()
    {
       
    }

    static public Dialogue_Table Create(string tableName)
    {
        Dialogue_Table table = new Dialogue_Table();

        // A resource of another type makes tableRaw null, and GetNumRows then throws.
        DSTable tableRaw = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRow = tableRaw.GetNumRows();

        for (int i = 0; i < numRow; ++i)
        {
            Dialogue_Data data = new Dialogue_Data();
            // Load runs before the duplicate check. A duplicate row is therefore fully parsed, and
            // a bad number in it still throws.
            data.Load(tableRaw, i);
            // The first row with a given ID wins, and later ones are silently skipped.
            if (table.rowsByID.ContainsKey(data.ID))
                continue;
            table.rowsByID.Add(data.ID, data);
        }

        return table;
    }

    /// <summary>
    /// IDs are unique keys, so the result has at most one element. The method still scans every row
    /// rather than using a keyed lookup.
    /// </summary>
    public List<Dialogue_Data> SelectByID(int val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.ID == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// String == compares ordinally and case-sensitively, so "Intro" and "intro" do not match.
    /// </summary>
    public List<Dialogue_Data> SelectBySCENE(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.SCENE == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByDESC(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.DESC == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByRATE(int val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.RATE == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByCLOTHES(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.CLOTHES == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// CONDITION1 is stored at index 0, as filled in Load, so this selector reads slot 0.
    /// </summary>
    public List<Dialogue_Data> SelectByCONDITION1(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.CONDITION[0] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByCONDITION2(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.CONDITION[1] == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// FACE1 through FACE5 map to FACE[0] through FACE[4]. FACE5 therefore reads index 4.
    /// </summary>
    public List<Dialogue_Data> SelectByFACE1(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.FACE[0] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByFACE2(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.FACE[1] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByFACE3(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.FACE[2] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByFACE4(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.FACE[3] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectByFACE5(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.FACE[4] == val)
                res.Add(item.Value);
        }
        return res;
    }

    /// <summary>
    /// The STRING selectors follow the same offset: STRINGn reads STRING[n-1].
    /// </summary>
    public List<Dialogue_Data> SelectBySTRING1(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.STRING[0] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectBySTRING2(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.STRING[1] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectBySTRING3(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.STRING[2] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectBySTRING4(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.STRING[3] == val)
                res.Add(item.Value);
        }
        return res;
    }

    public List<Dialogue_Data> SelectBySTRING5(string val)
    {
        List<Dialogue_Data> res = new List<Dialogue_Data>();
        foreach (KeyValuePair<int, Dialogue_Data> item in rowsByID)
        {
            if (item.Value.STRING[4] == val)
                res.Add(item.Value);
        }
        return res;
    }
}

public class Dialogue_Data
{
public DSInt ID;
public string SCENE;
public string DESC;
public DSInt RATE;
public string CLOTHES;
	/// <summary>
	/// The array lengths match the number of columns Load reads: 2, 5 and 5. Every slot is assigned
	/// for each row, so the selectors' fixed indices stay in range.
	/// </summary>
	public string[] CONDITION = new string[2];
	public string[] FACE = new string[5];
	public string[] STRING = new string[5];
public Dialogue_Data()
{
}

public void Load(DSTable table, int row)
	{
			// ID is parsed first. A non-integer ID throws before any other column is read.
			this.ID = (DSInt)(int.Parse(table.GetData(row, "ID")));
						this.SCENE = table.GetData(row, "SCENE");
						this.DESC = table.GetData(row, "DESC");
						this.RATE = (DSInt)(int.Parse(table.GetData(row, "RATE")));
						this.CLOTHES = table.GetData(row, "CLOTHES");
						// Numbered columns are read individually. Adding a column such as
						// CONDITION3 would require a larger array, a new line here and a new
						// selector.
						this.CONDITION[0] = table.GetData(row, "CONDITION1");
						this.CONDITION[1] = table.GetData(row, "CONDITION2");
						this.FACE[0] = table.GetData(row, "FACE1");
						this.FACE[1] = table.GetData(row, "FACE2");
						this.FACE[2] = table.GetData(row, "FACE3");
						this.FACE[3] = table.GetData(row, "FACE4");
						this.FACE[4] = table.GetData(row, "FACE5");
						this.STRING[0] = table.GetData(row, "STRING1");
						this.STRING[1] = table.GetData(row, "STRING2");
						this.STRING[2] = table.GetData(row, "STRING3");
						this.STRING[3] = table.GetData(row, "STRING4");
						this.STRING[4] = table.GetData(row, "STRING5");
	}
}
