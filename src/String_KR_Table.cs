/*
 * Builds an in-memory lookup of text rows from a named table resource. Create loads the table,
 * fills one String_KR_Data per row through its Load and keys it by numeric ID. The SelectBy
 * methods then scan every kept row and return a new list of exact matches, which is empty when
 * nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class String_KR_Table {
    public Dictionary<int, String_KR_Data> rowsByID = new Dictionary<int, String_KR_Data>();

    public String_KR_Table() {
    }

    public static String_KR_Table Create(string tableName) { 
        String_KR_Table output = new String_KR_Table();
        // If the resource is not a DSTable, the as-cast gives null and the GetNumRows call below
        // throws.
        DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRows = table.GetNumRows();
        for(int row = 0; row < numRows; ++row) {
            String_KR_Data newData = new String_KR_Data();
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

    public List<String_KR_Data> SelectByID(int val)
    {
        // IDs are unique dictionary keys, so this list holds at most one row.
        List<String_KR_Data> _list = new List<String_KR_Data>();
        foreach(KeyValuePair<int, String_KR_Data> _kv in rowsByID)
        {
            if((int)_kv.Value.ID == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<String_KR_Data> SelectByNAME(string val)
    {
        List<String_KR_Data> _list = new List<String_KR_Data>();
        foreach(KeyValuePair<int, String_KR_Data> _kv in rowsByID)
        {
            if(_kv.Value.NAME == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<String_KR_Data> SelectBySTRING(string val)
    {
        List<String_KR_Data> _list = new List<String_KR_Data>();
        foreach(KeyValuePair<int, String_KR_Data> _kv in rowsByID)
        {
            if(_kv.Value.STRING == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }
}

public class String_KR_Data {
    public DSInt ID;
    public string NAME;
    public string STRING;

    public String_KR_Data() {
    }

    public void Load(DSTable table, int row) {
        ID = int.Parse(table.GetData(row, "ID"));
        NAME = table.GetData(row, "NAME");
        STRING = table.GetData(row, "STRING");
    }
}
