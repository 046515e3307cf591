// Numbered strings: the DSStrID number is looked up among the IDs of the loaded string table.
public static class DSStr
{
	public static string Get(DSStrID id)
	{
		return DSUtil.OutputString((int)id, StringTableType.NORMAL);
	}
}
