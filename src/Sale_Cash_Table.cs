/*
 * Indexes sale item rows by their upper-cased name and offers linear filters over every column.
 * Create loads the named table resource, builds a Sale_Cash_Data per row and adds it to the
 * dictionary unless that name is already present. Each SelectBy method walks every stored row and
 * returns a new list of those whose field equals the argument, which is empty when none do.
 */
using System.Collections.Generic;

public class Sale_Cash_Table
{
    /// <summary>
    /// Keys are the names after ToUpper, so "Gem" and "GEM" in the table collide and only the first
    /// row read survives; later duplicates are dropped without notice.
    /// </summary>
    public Dictionary<string, Sale_Cash_Data> rowsByNAME = new Dictionary<string, Sale_Cash_Data>();

    public static Sale_Cash_Table Create(string tableName)
    {
        Sale_Cash_Table sale_Cash_Table = new Sale_Cash_Table();
        // A resource that is not a DSTable makes this as cast yield null, and GetNumRows then
        // throws NullReferenceException.
        DSTable dSTable = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
        int numRows = dSTable.GetNumRows();
        for (int i = 0; i < numRows; i++)
        {
            Sale_Cash_Data sale_Cash_Data = new Sale_Cash_Data();
            sale_Cash_Data.Load(dSTable, i);
            if (!sale_Cash_Table.rowsByNAME.ContainsKey(sale_Cash_Data.NAME))
            {
                sale_Cash_Table.rowsByNAME.Add(sale_Cash_Data.NAME, sale_Cash_Data);
            }
        }
        return sale_Cash_Table;
    }

    public List<Sale_Cash_Data> SelectByID(int val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        // IDs are not keys here, so two rows with the same ID but different names can both be
        // returned.
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            if (item.Value.ID == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByNAME(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            // The stored NAME is upper-case, so the argument must be too: SelectByNAME("gem")
            // finds nothing, while SelectByNAME("GEM") would match.
            if (item.Value.NAME == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByCATEGORY(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            if (item.Value.CATEGORY == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByCOST_TYPE(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            if (item.Value.COST_TYPE == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByCOST_AMOUNT(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            // string == compares ordinally and case-sensitively, so "100" and "0100" count as
            // different costs here even though they denote the same number.
            if (item.Value.COST_AMOUNT == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByPURCHASE_TYPE(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            if (item.Value.PURCHASE_TYPE == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectBySTORE_TYPE(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            if (item.Value.STORE_TYPE == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByPURCHASE_AMOUNT(int val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            // Matching here uses the number parsed at load, so table cells written "05" and "5"
            // both match an argument of 5.
            if (item.Value.PURCHASE_AMOUNT == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByREPLACE_PRODUCT(string val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            if (item.Value.REPLACE_PRODUCT == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public List<Sale_Cash_Data> SelectByDEFAULT(int val)
    {
        List<Sale_Cash_Data> list = new List<Sale_Cash_Data>();
        foreach (KeyValuePair<string, Sale_Cash_Data> item in rowsByNAME)
        {
            // DEFAULT is matched the same way as PURCHASE_AMOUNT, on the parsed number rather than
            // the cell text, so any row whose parsed DEFAULT equals the argument is included.
            if (item.Value.DEFAULT == val)
            {
                list.Add(item.Value);
            }
        }
        return list;
    }
}
