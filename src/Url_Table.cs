/*
 * Loads a named table resource into Url_Data rows keyed by ID, which Load converts to upper case.
 * Create keeps the first row for each upper-cased ID. SelectByID and SelectByURL scan all kept
 * rows for exact, case-sensitive matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class Url_Table {
    public Dictionary<string, Url_Data> rowsByID = new Dictionary<string, Url_Data>();

    public Url_Table() {
    }

    public static Url_Table Create(string tableName) { 
        Url_Table output = new Url_Table();
        DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRows = table.GetNumRows();
        for(int row = 0; row < numRows; ++row) {
            Url_Data newData = new Url_Data();
            newData.Load(table, row);
            // IDs are upper-cased before this check, so rows whose IDs differ only in case, such
            // as "home" and "Home", share the key "HOME" and only the first is kept.
            if( output.rowsByID.ContainsKey(newData.ID) ) {   // primary
                continue;
            }            
            output.rowsByID.Add(newData.ID, newData);
        }

        return output;
    }

    public List<Url_Data> SelectByID(string val)
    {
        List<Url_Data> _list = new List<Url_Data>();
        foreach(KeyValuePair<string, Url_Data> _kv in rowsByID)
        {
            // Stored IDs are upper-case, so val must be upper-case too: "home" finds nothing where
            // "HOME" matches.
            if(_kv.Value.ID == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<Url_Data> SelectByURL(string val)
    {
        List<Url_Data> _list = new List<Url_Data>();
        foreach(KeyValuePair<string, Url_Data> _kv in rowsByID)
        {
            if(_kv.Value.URL == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }
}

public class Url_Data {
    public string ID;
    public string URL;

    public Url_Data() {
    }

    public void Load(DSTable table, int row) {
        ID = table.GetData(row, "ID").ToUpper(); // Key값은 대문자 변환
        URL = table.GetData(row, "URL");
    }
}
