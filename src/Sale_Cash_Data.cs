/// <summary>
/// Holds one sale item row from a DSTable. NAME is upper-cased on load using the current culture,
/// so lookups keyed on it must use the upper-case form. COST_AMOUNT stays a string, while ID,
/// PURCHASE_AMOUNT and DEFAULT go through int.Parse, which throws on non-numeric cells.
/// </summary>
public class Sale_Cash_Data
{
    public DSInt ID;

    public string NAME;

    public string CATEGORY;

    public string COST_TYPE;

    public string COST_AMOUNT;

    public string PURCHASE_TYPE;

    public string STORE_TYPE;

    public DSInt PURCHASE_AMOUNT;

    public string REPLACE_PRODUCT;

    public DSInt DEFAULT;

    public void Load(DSTable table, int row)
    {
        ID = int.Parse(table.GetData(row, "ID"));
        NAME = table.GetData(row, "NAME").ToUpper();
        CATEGORY = table.GetData(row, "CATEGORY");
        COST_TYPE = table.GetData(row, "COST_TYPE");
        COST_AMOUNT = table.GetData(row, "COST_AMOUNT");
        PURCHASE_TYPE = table.GetData(row, "PURCHASE_TYPE");
        STORE_TYPE = table.GetData(row, "STORE_TYPE");
        PURCHASE_AMOUNT = int.Parse(table.GetData(row, "PURCHASE_AMOUNT"));
        REPLACE_PRODUCT = table.GetData(row, "REPLACE_PRODUCT");
        DEFAULT = int.Parse(table.GetData(row, "DEFAULT"));
    }
}
