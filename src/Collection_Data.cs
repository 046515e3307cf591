/*
 * Parses one DSTable row into a Collection_Data. The ID, GRADE, RESULT_COUNT, INDEX, REPLAY and
 * RANDOM_RESULT columns become DSInt values via int.Parse, and the other single columns stay text.
 * Three five-slot arrays gather the numbered BASE, BASE_COUNT and BASE_STAGE columns.
 */
using System;

public class Collection_Data
{
	public DSInt               ID ;
	public String              NAME ;
	public String              STRING_NAME ;
	public DSInt               GRADE ;
	public String              RESULT ;
	public DSInt               RESULT_COUNT ;
	public String              REQUIRE_STAGE ;
	public DSInt               INDEX ;
	public DSInt               REPLAY ;
	public DSInt               RANDOM_RESULT ;
	public String              RANDOM_STRING ;
	/// <summary>
	/// The three arrays are parallel: slot i of BASE, BASE_COUNT and BASE_STAGE all come from the
	/// columns numbered i+1, so slot 0 holds BASE1, BASE_COUNT1 and BASE_STAGE1.
	/// </summary>
	public String[]              BASE = new String[5];
	public DSInt[]              BASE_COUNT = new DSInt[5];
	public String[]              BASE_STAGE = new String[5];

	public Collection_Data()
	{
	}

	/// <summary>
	/// Columns are read strictly by name. A failed parse stops the load, and the fields assigned
	/// before it keep their new values.
	/// </summary>
	public void Load(DSTable table, int row)
	{
		ID =               (DSInt)int.Parse (table.GetData (row, "ID"));
		NAME =              table.GetData (row, "NAME");
		STRING_NAME =       table.GetData (row, "STRING_NAME");
		GRADE =            (DSInt)int.Parse (table.GetData (row, "GRADE"));
		RESULT =            table.GetData (row, "RESULT");
		RESULT_COUNT =     (DSInt)int.Parse (table.GetData (row, "RESULT_COUNT"));
		REQUIRE_STAGE =     table.GetData (row, "REQUIRE_STAGE");
		INDEX =            (DSInt)int.Parse (table.GetData (row, "INDEX"));
		REPLAY =           (DSInt)int.Parse (table.GetData (row, "REPLAY"));
		RANDOM_RESULT =    (DSInt)int.Parse (table.GetData (row, "RANDOM_RESULT"));
		RANDOM_STRING =     table.GetData (row, "RANDOM_STRING");

		BASE[0] = table.GetData (row, "BASE1");
		BASE[1] = table.GetData (row, "BASE2");
		BASE[2] = table.GetData (row, "BASE3");
		BASE[3] = table.GetData (row, "BASE4");
		BASE[4] = table.GetData (row, "BASE5");

		// Every BASE_COUNT column must hold integer text whatever its BASE slot contains, because
		// int.Parse throws on anything else, including an empty cell.
		BASE_COUNT[0] = (DSInt)int.Parse (table.GetData (row, "BASE_COUNT1"));
		BASE_COUNT[1] = (DSInt)int.Parse (table.GetData (row, "BASE_COUNT2"));
		BASE_COUNT[2] = (DSInt)int.Parse (table.GetData (row, "BASE_COUNT3"));
		BASE_COUNT[3] = (DSInt)int.Parse (table.GetData (row, "BASE_COUNT4"));
		BASE_COUNT[4] = (DSInt)int.Parse (table.GetData (row, "BASE_COUNT5"));

		BASE_STAGE[0] = table.GetData (row, "BASE_STAGE1");
		BASE_STAGE[1] = table.GetData (row, "BASE_STAGE2");
		BASE_STAGE[2] = table.GetData (row, "BASE_STAGE3");
		BASE_STAGE[3] = table.GetData (row, "BASE_STAGE4");
		BASE_STAGE[4] = table.GetData (row, "BASE_STAGE5");
	}
}
