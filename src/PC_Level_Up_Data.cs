/// <summary>
/// Holds one row of per-level player values, read by Load from the columns of the same names after
/// the empty constructor has run. The values cover experience, slot and inventory counts, list
/// size, arena figures, stamina and a kick bonus.
/// </summary>
public class PC_Level_Up_Data
{
    public DSInt LEVEL;
    public DSInt EXP;
    public DSInt PET_SLOT;
    public DSInt ITEM_INVEN;
    public DSInt PET_INVEN;
    public DSInt FRIEND_LIST;
    public DSInt ARENA_EXP;
    public DSInt MAX_STAMINA;
    public DSInt ARENA_STAMINA;
    public DSInt KICK_BONUS;

    public PC_Level_Up_Data()
    {

    }

    /// <summary>
    /// Each column is parsed with int.Parse, so non-integer text throws and leaves the earlier
    /// fields already set.
    /// </summary>
    public void Load(DSTable table, int row)
    {
        LEVEL = (DSInt)int.Parse(table.GetData(row, "LEVEL"));
        EXP = (DSInt)int.Parse(table.GetData(row, "EXP"));
        PET_SLOT = (DSInt)int.Parse(table.GetData(row, "PET_SLOT"));
        ITEM_INVEN = (DSInt)int.Parse(table.GetData(row, "ITEM_INVEN"));
        PET_INVEN = (DSInt)int.Parse(table.GetData(row, "PET_INVEN"));
        FRIEND_LIST = (DSInt)int.Parse(table.GetData(row, "FRIEND_LIST"));
        ARENA_EXP = (DSInt)int.Parse(table.GetData(row, "ARENA_EXP"));
        MAX_STAMINA = (DSInt)int.Parse(table.GetData(row, "MAX_STAMINA"));
        ARENA_STAMINA = (DSInt)int.Parse(table.GetData(row, "ARENA_STAMINA"));
        KICK_BONUS = (DSInt)int.Parse(table.GetData(row, "KICK_BONUS"));
    }
}
