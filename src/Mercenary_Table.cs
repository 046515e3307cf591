/*
 * Builds an in-memory index of mercenary rows keyed by ID and answers lookups on any single
 * column. Create loads the named resource as a DSTable and turns every row into a Mercenary_Data
 * through its Load method. It keeps only the first row seen for each ID. The SelectBy methods then
 * scan the stored rows one by one, so they find rows only after Create has filled rowsByID, and
 * each call returns a new list of the stored objects.
 */
using System.Collections.Generic;

//-----------------------------------------------
// Mercenary_Table
//
// WorkSheet : GameInfo
// Desc		 : Mercenary database
//
// Generate by DS Builder Asset
//-----------------------------------------------
public class  Mercenary_Table  
{
	/// <summary>
	/// The key is always the row's own ID cast to int, so key and value agree unless a caller edits
	/// ID on a stored row or writes to this public dictionary directly.
	/// </summary>
	public Dictionary<int, Mercenary_Data> rowsByID = new Dictionary<int, Mercenary_Data>();
	public Mercenary_Table() {}

	public static Mercenary_Table Create(string tableName)
	{
		Mercenary_Table table = new Mercenary_Table();
		// The loaded resource is expected to be a DSTable; the as cast yields null for any other
		// type.
		DSTable asset = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		for (int i = 0; i < asset.GetNumRows(); ++i)
		{
			Mercenary_Data row = new Mercenary_Data();
			row.Load(asset, i);
			// Duplicate IDs keep the first row. For rows with IDs 5, 7 and 5, the table holds two
			// entries and the third row is dropped, although Load has already parsed it and can
			// still throw on it.
			if (table.rowsByID.ContainsKey((int)row.ID))
				continue;

			table.rowsByID.Add((int)row.ID, row);
		}
		return table;
	}

	/// <summary>
	/// Scans every entry instead of using the dictionary key. Because keys are unique, the list
	/// holds zero or one row.
	/// </summary>
	public List<Mercenary_Data> SelectByID(int val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		// Results follow the dictionary's enumeration order, not a sort by ID or by any other
		// field.
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if((int)i.Value.ID == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	/// <summary>
	/// String fields compare with ==, which is ordinal and case-sensitive. Passing null matches
	/// rows whose field is null.
	/// </summary>
	public List<Mercenary_Data> SelectByNAME(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.NAME == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectBySTRING_NAME(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.STRING_NAME == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectBySTRING_DESC(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.STRING_DESC == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByUSAGE(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.USAGE == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	/// <summary>
	/// Integer fields are compared after casting the DSInt to int, so the argument is matched
	/// against the parsed column value.
	/// </summary>
	public List<Mercenary_Data> SelectByGRADE(int val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if((int)i.Value.GRADE == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectBySUB_GRADE(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.SUB_GRADE == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByTIER(int val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if((int)i.Value.TIER == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByRANK(int val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if((int)i.Value.RANK == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByICON(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.ICON == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByTEXTURE(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.TEXTURE == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByPRESET(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.PRESET == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	public List<Mercenary_Data> SelectByVOICE_SET(string val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if(i.Value.VOICE_SET == val)
				outList.Add(i.Value);
		}
		return outList;
	}
	/// <summary>
	/// Returns the same stored objects that rowsByID holds, so changes made through the list show
	/// up in the table and in every later query.
	/// </summary>
	public List<Mercenary_Data> SelectByBOSS(int val)
	{
		List<Mercenary_Data> outList = new List<Mercenary_Data>();
		foreach(KeyValuePair<int, Mercenary_Data> i in rowsByID)
		{	if((int)i.Value.BOSS == val)
				outList.Add(i.Value);
		}
		return outList;
	}
}
