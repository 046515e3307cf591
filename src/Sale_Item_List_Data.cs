/** \addtogroup DataStore
 *  @{
 */

public class Sale_Item_List_Data
{
    /// <summary>
    /// Parsed from the ID column with int.Parse and stored through DSInt's conversion from int; the
    /// table class reads it back with an (int) cast when comparing.
    /// </summary>
    public DSInt ID;
    /// <summary>
    /// Upper-cased by Load and used by Sale_Item_List_Table as its dictionary key, so any lookup by
    /// name has to pass upper-case text to match.
    /// </summary>
    public string NAME;
    public string DESC;
    /// <summary>
    /// Twenty slots filled from columns SALE1 to SALE20; column SALEn lands at index n-1, so
    /// SALE[0] holds SALE1 and SALE[19] holds SALE20.
    /// </summary>
    public string[] SALE = new string[20];
    /// <summary>
    /// Parallel to SALE: index n-1 holds column SALE_NUMBER_n parsed as an int.
    /// </summary>
    public DSInt[] SALE_NUMBER_ = new DSInt[20];

    /// <summary>
    /// Fills every field from one row; each int.Parse throws on text that is not a whole number
    /// within int range, which stops Load with the fields before it already set.
    /// </summary>
    public void Load(DSTable table, int row)
    {
        ID = int.Parse(table.GetData(row, "ID"));
        // ToUpper uses the current culture; a cell reading "Potion" is stored as "POTION".
        NAME = table.GetData(row, "NAME").ToUpper();
        DESC = table.GetData(row, "DESC");
        SALE[0] = table.GetData(row, "SALE1");
        SALE[1] = table.GetData(row, "SALE2");
        SALE[2] = table.GetData(row, "SALE3");
        SALE[3] = table.GetData(row, "SALE4");
        SALE[4] = table.GetData(row, "SALE5");
        SALE[5] = table.GetData(row, "SALE6");
        SALE[6] = table.GetData(row, "SALE7");
        SALE[7] = table.GetData(row, "SALE8");
        SALE[8] = table.GetData(row, "SALE9");
        SALE[9] = table.GetData(row, "SALE10");
        SALE[10] = table.GetData(row, "SALE11");
        SALE[11] = table.GetData(row, "SALE12");
        SALE[12] = table.GetData(row, "SALE13");
        SALE[13] = table.GetData(row, "SALE14");
        SALE[14] = table.GetData(row, "SALE15");
        SALE[15] = table.GetData(row, "SALE16");
        SALE[16] = table.GetData(row, "SALE17");
        SALE[17] = table.GetData(row, "SALE18");
        SALE[18] = table.GetData(row, "SALE19");
        SALE[19] = table.GetData(row, "SALE20");
        SALE_NUMBER_[0] = int.Parse(table.GetData(row, "SALE_NUMBER_1"));
        SALE_NUMBER_[1] = int.Parse(table.GetData(row, "SALE_NUMBER_2"));
        SALE_NUMBER_[2] = int.Parse(table.GetData(row, "SALE_NUMBER_3"));
        SALE_NUMBER_[3] = int.Parse(table.GetData(row, "SALE_NUMBER_4"));
        SALE_NUMBER_[4] = int.Parse(table.GetData(row, "SALE_NUMBER_5"));
        SALE_NUMBER_[5] = int.Parse(table.GetData(row, "SALE_NUMBER_6"));
        SALE_NUMBER_[6] = int.Parse(table.GetData(row, "SALE_NUMBER_7"));
        SALE_NUMBER_[7] = int.Parse(table.GetData(row, "SALE_NUMBER_8"));
        SALE_NUMBER_[8] = int.Parse(table.GetData(row, "SALE_NUMBER_9"));
        SALE_NUMBER_[9] = int.Parse(table.GetData(row, "SALE_NUMBER_10"));
        SALE_NUMBER_[10] = int.Parse(table.GetData(row, "SALE_NUMBER_11"));
        SALE_NUMBER_[11] = int.Parse(table.GetData(row, "SALE_NUMBER_12"));
        SALE_NUMBER_[12] = int.Parse(table.GetData(row, "SALE_NUMBER_13"));
        SALE_NUMBER_[13] = int.Parse(table.GetData(row, "SALE_NUMBER_14"));
        SALE_NUMBER_[14] = int.Parse(table.GetData(row, "SALE_NUMBER_15"));
        SALE_NUMBER_[15] = int.Parse(table.GetData(row, "SALE_NUMBER_16"));
        SALE_NUMBER_[16] = int.Parse(table.GetData(row, "SALE_NUMBER_17"));
        SALE_NUMBER_[17] = int.Parse(table.GetData(row, "SALE_NUMBER_18"));
        SALE_NUMBER_[18] = int.Parse(table.GetData(row, "SALE_NUMBER_19"));
        SALE_NUMBER_[19] = int.Parse(table.GetData(row, "SALE_NUMBER_20"));
    }
}


/** @} */
