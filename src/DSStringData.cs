// One localized string row: STRING holds one text per language (LanguageType order).
public class DSStringData
{
	public int ID;
	public string NAME;
	public string[] STRING;
}
