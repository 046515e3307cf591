/// <summary>
/// Holds one row with a LEVEL and six rank values. Load puts column RANK_SS in RANK[0] through
/// RANK_D in RANK[5], each parsed with int.Parse.
/// </summary>
public class PC_Rank_Data
{
    public DSInt LEVEL;
    public DSInt[] RANK = new DSInt[6];

    public PC_Rank_Data()
    {

    }

    public void Load(DSTable table, int row)
    {
        LEVEL = (DSInt)int.Parse(table.GetData(row, "LEVEL"));
        RANK[0] = (DSInt)int.Parse(table.GetData(row, "RANK_SS"));
        RANK[1] = (DSInt)int.Parse(table.GetData(row, "RANK_S"));
        RANK[2] = (DSInt)int.Parse(table.GetData(row, "RANK_A"));
        RANK[3] = (DSInt)int.Parse(table.GetData(row, "RANK_B"));
        RANK[4] = (DSInt)int.Parse(table.GetData(row, "RANK_C"));
        RANK[5] = (DSInt)int.Parse(table.GetData(row, "RANK_D"));
    }
}
