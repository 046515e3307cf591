/*
 * Loads a named table resource into VariableLevel_Data rows keyed by SPOT_ID, which Load
 * upper-cases, rather than by the numeric ID. Create keeps the first row per key. Each SelectBy
 * method scans every kept row for an exact match on one field.
 */
using UnityEngine;
using System.Collections.Generic;

public class VariableLevel_Table {
    public Dictionary<string, VariableLevel_Data> rowsBySPOT_ID = new Dictionary<string, VariableLevel_Data>();

    public VariableLevel_Table() {
    }

    public static VariableLevel_Table Create(string tableName) { 
        VariableLevel_Table output = new VariableLevel_Table();
        DSTable table = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int numRows = table.GetNumRows();
        for(int row = 0; row < numRows; ++row) {
            VariableLevel_Data newData = new VariableLevel_Data();
            newData.Load(table, row);
            // Keying on the upper-cased SPOT_ID means spots "a1" and "A1" collapse into one entry,
            // with the earlier row winning even if their numeric IDs differ.
            if( output.rowsBySPOT_ID.ContainsKey(newData.SPOT_ID) ) {   // primary
                continue;
            }            
            output.rowsBySPOT_ID.Add(newData.SPOT_ID, newData);
        }

        return output;
    }

    public List<VariableLevel_Data> SelectByID(int val)
    {
        // ID is not the dictionary key here, so several rows can share an ID and this list can
        // hold more than one row.
        List<VariableLevel_Data> _list = new List<VariableLevel_Data>();
        foreach(KeyValuePair<string, VariableLevel_Data> _kv in rowsBySPOT_ID)
        {
            if((int)_kv.Value.ID == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<VariableLevel_Data> SelectBySPOT_ID(string val)
    {
        List<VariableLevel_Data> _list = new List<VariableLevel_Data>();
        foreach(KeyValuePair<string, VariableLevel_Data> _kv in rowsBySPOT_ID)
        {
            // Stored SPOT_IDs are upper-case, so a lower-case val matches nothing. Since SPOT_ID
            // is the key, at most one row comes back.
            if(_kv.Value.SPOT_ID == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }

    public List<VariableLevel_Data> SelectByVARIABLELEVEL(int val)
    {
        List<VariableLevel_Data> _list = new List<VariableLevel_Data>();
        foreach(KeyValuePair<string, VariableLevel_Data> _kv in rowsBySPOT_ID)
        {
            if((int)_kv.Value.VARIABLELEVEL == val)
            {
                _list.Add(_kv.Value);
            }
        }
        return _list;
    }
}

public class VariableLevel_Data {
    public DSInt ID;
    public string SPOT_ID;
    public DSInt VARIABLELEVEL;

    public VariableLevel_Data() {
    }

    public void Load(DSTable table, int row) {
        ID = int.Parse(table.GetData(row, "ID"));
        SPOT_ID = table.GetData(row, "SPOT_ID").ToUpper(); // Key값은 대문자 변환
        VARIABLELEVEL = int.Parse(table.GetData(row, "VARIABLELEVEL"));
    }
}
