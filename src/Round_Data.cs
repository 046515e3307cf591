/// <summary>
/// Holds one round row from a DSTable: an ID parsed with int.Parse and four strings (round, start
/// stage, end stage and world map) stored as read.
/// </summary>
public class Round_Data
{
    public DSInt ID;

    public string ROUND_STRING;

    public string START_STAGE;

    public string END_STAGE;

    public string WORLDMAP;

    public void Load(DSTable table, int row)
    {
        ID = int.Parse(table.GetData(row, "ID"));
        ROUND_STRING = table.GetData(row, "ROUND_STRING");
        START_STAGE = table.GetData(row, "START_STAGE");
        END_STAGE = table.GetData(row, "END_STAGE");
        WORLDMAP = table.GetData(row, "WORLDMAP");
    }
}
