/*
 * Loads a named table resource into Tutorial_Data rows keyed by numeric ID. Each row carries a
 * SCRIPT string plus three offer slots and three reward slots, and each slot has a text value and
 * a count. Create reads every row through Tutorial_Data.Load and keeps the first row per ID. Each
 * SelectBy method scans all kept rows and returns those whose chosen field or slot equals the
 * argument. The 1-based numbers in method names map to 0-based array indices, so OFFER2 and
 * OFFER2_NUM both mean index 1 of their arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tutorial_Table {
    public Dictionary<int, Tutorial_Data> rowsByID = new Dictionary<int, Tutorial_Data>();

    public Tutorial_Table() {
    }

    public static Tutorial_Table Create(string tableName) { 
        Tutorial_Table output = new Tutorial_Table();
        // If the resource is not a DSTable, the as-cast gives null and the GetNumRows call below
        // throws.
        DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRows = table.GetNumRows();
        for(int row = 0; row < numRows; ++row) {
            Tutorial_Data newData = new Tutorial_Data();
            newData.Load(table, row);
            // Load has already run, so even a row dropped here must parse. For a repeated ID the
            // first row wins, and Dictionary.Add never sees a duplicate key.
            if( output.rowsByID.ContainsKey((int)newData.ID) ) {   // primary
                continue;
            }            
            output.rowsByID.Add((int)newData.ID, newData);
        }

        return output;
    }

    public List<Tutorial_Data> SelectByID(int val)
    {
        // IDs are unique dictionary keys, so this list holds at most one row.
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            if((int)_kv.Value.ID == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectBySCRIPT(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // The == operator on strings compares ordinally and case-sensitively, so a SCRIPT that
            // differs only in case is not returned.
            if(_kv.Value.SCRIPT == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByOFFER1(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // Each slot search reads one fixed index, and the arrays always have three elements
            // from construction, so the index is in range.
            if(_kv.Value.OFFER[0] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByOFFER2(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            if(_kv.Value.OFFER[1] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByOFFER3(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            if(_kv.Value.OFFER[2] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByOFFER1_NUM(int val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // OFFER1_NUM holds the counts for all three offers, and index 0 is the value Load read
            // from column OFFER1_NUM.
            if((int)_kv.Value.OFFER1_NUM[0] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByOFFER2_NUM(int val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // Index 1 of OFFER1_NUM holds the OFFER2_NUM column, so this matches the second
            // offer's count, not the first's.
            if((int)_kv.Value.OFFER1_NUM[1] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByOFFER3_NUM(int val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // Index 2 holds the OFFER3_NUM column.
            if((int)_kv.Value.OFFER1_NUM[2] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByREWARD1(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            if(_kv.Value.REWARD[0] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByREWARD2(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            if(_kv.Value.REWARD[1] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByREWARD3(string val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            if(_kv.Value.REWARD[2] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByREWARD1_NUM(int val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // REWARD1_NUM likewise holds all three reward counts, and index 0 comes from column
            // REWARD1_NUM.
            if((int)_kv.Value.REWARD1_NUM[0] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByREWARD2_NUM(int val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // Index 1 is the REWARD2_NUM column, so a row with REWARD2_NUM 5 is returned for val
            // 5.
            if((int)_kv.Value.REWARD1_NUM[1] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Tutorial_Data> SelectByREWARD3_NUM(int val)
    {
        List<Tutorial_Data> _list = new List<Tutorial_Data>();
        foreach(KeyValuePair<int, Tutorial_Data> _kv in rowsByID)
        {
            // Index 2 is the REWARD3_NUM column.
            if((int)_kv.Value.REWARD1_NUM[2] == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }
}

/// <summary>
/// Every instance allocates three slots per array, and Load overwrites all three, so every slot is
/// set after a successful Load.
/// </summary>
public class Tutorial_Data {
    public DSInt ID;
    public string SCRIPT;
    public string[] OFFER = new string[3];
    public DSInt[] OFFER1_NUM = new DSInt[3];
    public string[] REWARD = new string[3];
    public DSInt[] REWARD1_NUM = new DSInt[3];

    public Tutorial_Data() {
    }

    /// <summary>
    /// ID and all six count columns go through int.Parse, so non-numeric text in any of them
    /// throws, and the whole Create call fails with it.
    /// </summary>
    public void Load(DSTable table, int row) {
        ID = int.Parse(table.GetData(row, "ID"));
        SCRIPT = table.GetData(row, "SCRIPT");
        OFFER[0] = table.GetData(row, "OFFER1");
        OFFER[1] = table.GetData(row, "OFFER2");
        OFFER[2] = table.GetData(row, "OFFER3");
        OFFER1_NUM[0] = int.Parse(table.GetData(row, "OFFER1_NUM"));
        OFFER1_NUM[1] = int.Parse(table.GetData(row, "OFFER2_NUM"));
        OFFER1_NUM[2] = int.Parse(table.GetData(row, "OFFER3_NUM"));
        REWARD[0] = table.GetData(row, "REWARD1");
        REWARD[1] = table.GetData(row, "REWARD2");
        REWARD[2] = table.GetData(row, "REWARD3");
        REWARD1_NUM[0] = int.Parse(table.GetData(row, "REWARD1_NUM"));
        REWARD1_NUM[1] = int.Parse(table.GetData(row, "REWARD2_NUM"));
        REWARD1_NUM[2] = int.Parse(table.GetData(row, "REWARD3_NUM"));
    }
}
