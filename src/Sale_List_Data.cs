/** \addtogroup DataStore
 *  @{
 */

public class Sale_List_Data
{
	public DSInt ID;
	public string NAME;
    public DSInt LEVEL;
	public string DESC;
	public string[] SALE_SLOT = new string[5];

    /// <summary>
    /// Copies one table row into the fields; ID and LEVEL go through int.Parse and throw on
    /// non-numeric text, and unlike the item rows NAME is kept as written, not upper-cased.
    /// </summary>
    public void Load(DSTable table, int row)
	{
        ID = int.Parse(table.GetData(row, "ID"));
		NAME = table.GetData(row, "NAME");
        LEVEL = int.Parse(table.GetData(row, "LEVEL"));
		DESC = table.GetData(row, "DESC");
        SALE_SLOT[0] = table.GetData(row, "SALE_SLOT1");
        SALE_SLOT[1] = table.GetData(row, "SALE_SLOT2");
        SALE_SLOT[2] = table.GetData(row, "SALE_SLOT3");
        SALE_SLOT[3] = table.GetData(row, "SALE_SLOT4");
        SALE_SLOT[4] = table.GetData(row, "SALE_SLOT5");
	}
}


/** @} */
