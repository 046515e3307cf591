/*
 * Indexes sale list rows by level and answers equality queries over them. Create loads a DSTable
 * through ResourceMgr, reads each row into a Sale_List_Data, and stores it in rowsByLEVEL under
 * its LEVEL, keeping only the first row seen for each level. Each SelectBy method scans every
 * stored row and returns a new list of those whose field equals the argument.
 */
using UnityEngine;
using System.Collections.Generic;
/** \addtogroup DataStore
 *  @{
 */

/** Bridge for the DataTable 
 */
public class Sale_List_Table
{
	public Dictionary<int, Sale_List_Data> rowsByLEVEL = new Dictionary<int, Sale_List_Data>();


    public static Sale_List_Table Create(string tableName)
    {
        Sale_List_Table table = new Sale_List_Table();
        DSTable table_info = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;

        int rows = table_info.GetNumRows();

        for (int i = 0; i < rows; ++i)
        {
            Sale_List_Data row = new Sale_List_Data();
            row.Load(table_info, i);

            // With rows at levels 1, 1 and 2, the second level-1 row is skipped, so queries see
            // two rows and SelectByLEVEL returns at most one.
            if (table.rowsByLEVEL.ContainsKey((int)row.LEVEL))
            {                
                continue;
            }

            table.rowsByLEVEL.Add((int)row.LEVEL, row);                        
        }

        return table;
    }

	/// <summary>
	/// IDs are not used as keys, so several rows with the same ID can match; no match gives an
	/// empty list.
	/// </summary>
	public List<Sale_List_Data> SelectByID(int val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if((int)item.Value.ID == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	/// <summary>
	/// NAME is stored as read, so this match is exact text with letter case kept.
	/// </summary>
	public List<Sale_List_Data> SelectByNAME(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.NAME == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	public List<Sale_List_Data> SelectByLEVEL(int val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if((int)item.Value.LEVEL == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	public List<Sale_List_Data> SelectByDESC(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.DESC == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	/// <summary>
	/// SelectBySALE_SLOTn reads SALE_SLOT[n-1]; this one reads index 0, loaded from column
	/// SALE_SLOT1.
	/// </summary>
	public List<Sale_List_Data> SelectBySALE_SLOT1(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.SALE_SLOT[0] == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	public List<Sale_List_Data> SelectBySALE_SLOT2(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.SALE_SLOT[1] == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	public List<Sale_List_Data> SelectBySALE_SLOT3(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.SALE_SLOT[2] == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	public List<Sale_List_Data> SelectBySALE_SLOT4(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.SALE_SLOT[3] == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
	
	public List<Sale_List_Data> SelectBySALE_SLOT5(string val) {
		List<Sale_List_Data> list = new List<Sale_List_Data>();
		
		foreach(KeyValuePair<int, Sale_List_Data> item in rowsByLEVEL) {
			if(item.Value.SALE_SLOT[4] == val) {
				list.Add(item.Value);
			}
		}
		return list;
	}
}

/** @} */
