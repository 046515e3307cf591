/// <summary>
/// Holds one row of raid ranking reward settings read from a DSTable: the raid and ranking it
/// belongs to, a mail sender and mail text, and five reward slots, each made of a reward string, a
/// value, a random number and a random string.
/// </summary>
public class Raid_Reward_Ranking_Data
{
    public DSInt ID;

    public DSInt RAID_ID;

    public DSInt RANKING;

    public string MAIL_SENDER;

    public string STRING_REWARD_MAIL;

    /// <summary>
    /// The four reward arrays run in parallel: index 0 to 4 of each is filled from the columns
    /// ending in 1 to 5, so slot n sits at index n-1 in all of them.
    /// </summary>
    public string[] REWARD = new string[5];

    public DSInt[] REWARD_VALUE = new DSInt[5];

    public DSInt[] REWARD_RANDOM = new DSInt[5];

    public string[] REWARD_RANDOM_STRING = new string[5];

    public void Load(DSTable table, int row)
    {
        // int.Parse throws on a cell that is not a whole number or lies outside the int range, so
        // one bad numeric cell stops this row's load partway through.
        ID = int.Parse(table.GetData(row, "ID"));
        RAID_ID = int.Parse(table.GetData(row, "RAID_ID"));
        RANKING = int.Parse(table.GetData(row, "RANKING"));
        MAIL_SENDER = table.GetData(row, "MAIL_SENDER");
        STRING_REWARD_MAIL = table.GetData(row, "STRING_REWARD_MAIL");
        REWARD[0] = table.GetData(row, "REWARD1");
        REWARD[1] = table.GetData(row, "REWARD2");
        REWARD[2] = table.GetData(row, "REWARD3");
        REWARD[3] = table.GetData(row, "REWARD4");
        REWARD[4] = table.GetData(row, "REWARD5");
        REWARD_VALUE[0] = int.Parse(table.GetData(row, "REWARD_VALUE1"));
        REWARD_VALUE[1] = int.Parse(table.GetData(row, "REWARD_VALUE2"));
        REWARD_VALUE[2] = int.Parse(table.GetData(row, "REWARD_VALUE3"));
        REWARD_VALUE[3] = int.Parse(table.GetData(row, "REWARD_VALUE4"));
        REWARD_VALUE[4] = int.Parse(table.GetData(row, "REWARD_VALUE5"));
        REWARD_RANDOM[0] = int.Parse(table.GetData(row, "REWARD_RANDOM1"));
        REWARD_RANDOM[1] = int.Parse(table.GetData(row, "REWARD_RANDOM2"));
        REWARD_RANDOM[2] = int.Parse(table.GetData(row, "REWARD_RANDOM3"));
        REWARD_RANDOM[3] = int.Parse(table.GetData(row, "REWARD_RANDOM4"));
        REWARD_RANDOM[4] = int.Parse(table.GetData(row, "REWARD_RANDOM5"));
        REWARD_RANDOM_STRING[0] = table.GetData(row, "REWARD_RANDOM_STRING1");
        REWARD_RANDOM_STRING[1] = table.GetData(row, "REWARD_RANDOM_STRING2");
        REWARD_RANDOM_STRING[2] = table.GetData(row, "REWARD_RANDOM_STRING3");
        REWARD_RANDOM_STRING[3] = table.GetData(row, "REWARD_RANDOM_STRING4");
        REWARD_RANDOM_STRING[4] = table.GetData(row, "REWARD_RANDOM_STRING5");
    }
}
