/// <summary>
/// Item_String_KR table data.
/// </summary>
public class Item_String_KR_Data
{
	public DSInt	ID;
	public string	NAME;
	public string	STRING;
	
	public Item_String_KR_Data()
	{
	}
	
	/// <summary>
	/// ID goes through int.Parse and throws on text that isn't an integer. NAME and STRING store
	/// the cell text as returned.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID	= (DSInt)int.Parse(table.GetData(row, "ID"));
		NAME	= table.GetData(row, "NAME");
		STRING	= table.GetData(row, "STRING");
	}
}
