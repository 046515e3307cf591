/// <summary>
/// Holds one row of table data, filled by Load from a DSTable row. Integer columns are parsed with
/// int.Parse and cast to DSInt, and text columns are stored as returned. Pet_Set_Table creates one
/// instance per row and keys it by ID.
/// </summary>
public class Pet_Set_Data
{
	public DSInt ID;
	public string NAME;
	public string STRING;
	public string STRING_DESC;
	public DSInt INDEX;
	public string REPLACE_SKILL_SLOT;
	public string REPLACE_SKILL_GROUP;
	public DSInt DF_GAIN_ADJ;
	public DSInt MAX_DF;
	public DSInt PVP_ATK_ADJ;
	public DSInt PVP_DEF_ADJ;
	public DSInt REC_SET;
	/// <summary>
	/// Slot 0 holds the PET_LEADER column and slots 1 to 5 hold the PET_SET_GROUP_01 to _05
	/// columns; Pet_Set_Table.SelectByPET_LEADER reads slot 0.
	/// </summary>
	public string[] PET_GROUP = new string[6];
	public DSInt[] PET_GRADE = new DSInt[6];

	public Pet_Set_Data ()
		{}

	/// <summary>
	/// Reads every column by name for the given row, and PET_GRADE slot i comes from column
	/// PET_GRADEi. If any integer column is empty or not an integer, int.Parse throws and the
	/// object is left partly filled.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID = (DSInt)int.Parse( table.GetData(row, "ID") );
		NAME = table.GetData(row, "NAME");
		STRING = table.GetData(row, "STRING");
		STRING_DESC = table.GetData(row, "STRING_DESC");
		INDEX = (DSInt)int.Parse( table.GetData(row, "INDEX") );
		REPLACE_SKILL_SLOT = table.GetData(row, "REPLACE_SKILL_SLOT");
		REPLACE_SKILL_GROUP = table.GetData(row, "REPLACE_SKILL_GROUP");
		DF_GAIN_ADJ = (DSInt)int.Parse( table.GetData(row, "DF_GAIN_ADJ") );
		MAX_DF = (DSInt)int.Parse( table.GetData(row, "MAX_DF") );
		PVP_ATK_ADJ = (DSInt)int.Parse( table.GetData(row, "PVP_ATK_ADJ") );
		PVP_DEF_ADJ = (DSInt)int.Parse( table.GetData(row, "PVP_DEF_ADJ") );
		REC_SET = (DSInt)int.Parse( table.GetData(row, "REC_SET") );
		PET_GROUP[0] = table.GetData(row, "PET_LEADER");
		PET_GROUP[1] = table.GetData(row, "PET_SET_GROUP_01");
		PET_GROUP[2] = table.GetData(row, "PET_SET_GROUP_02");
		PET_GROUP[3] = table.GetData(row, "PET_SET_GROUP_03");
		PET_GROUP[4] = table.GetData(row, "PET_SET_GROUP_04");
		PET_GROUP[5] = table.GetData(row, "PET_SET_GROUP_05");
		PET_GRADE[0] = (DSInt)int.Parse( table.GetData(row, "PET_GRADE0") );
		PET_GRADE[1] = (DSInt)int.Parse( table.GetData(row, "PET_GRADE1") );
		PET_GRADE[2] = (DSInt)int.Parse( table.GetData(row, "PET_GRADE2") );
		PET_GRADE[3] = (DSInt)int.Parse( table.GetData(row, "PET_GRADE3") );
		PET_GRADE[4] = (DSInt)int.Parse( table.GetData(row, "PET_GRADE4") );
		PET_GRADE[5] = (DSInt)int.Parse( table.GetData(row, "PET_GRADE5") );
	}
}
