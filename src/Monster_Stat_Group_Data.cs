/*
 * Reads one row of a DSTable into a record made of an ID, an upper-cased NAME and a 100-entry LV
 * array. A caller builds an instance with the empty constructor and then calls Load with a table
 * and a row index. Every value comes from a named column, and each numeric one goes through
 * int.Parse before being cast to DSInt. A column holding non-integer text therefore makes Load
 * throw partway through the row.
 */
using System;

public class Monster_Stat_Group_Data
{
    public DSInt ID;
    public string NAME;
    /// <summary>
    /// Fixed at 100 slots, one per column LV1 to LV100. The array is created with the instance, and
    /// Load fills its slots in place rather than replacing it, so any reference to this array held
    /// elsewhere sees the newly loaded values.
    /// </summary>
    public DSInt[] LV = new DSInt[100];

    /// <summary>
    /// Leaves ID and NAME unassigned; only the LV array exists, with its slots not yet filled,
    /// until Load is called.
    /// </summary>
    public Monster_Stat_Group_Data()
    {

    }

    /// <summary>
    /// Fills the fields from the given row in a fixed order: ID, then NAME, then LV1 to LV100.
    /// int.Parse throws on text that is not a plain integer or that exceeds the int range. Because
    /// assignments happen one at a time, a failure leaves the fields before the bad column already
    /// overwritten and those after it holding their earlier values.
    /// </summary>
    public void Load(DSTable table, int row)
    {
        ID = (DSInt)int.Parse(table.GetData(row, "ID"));
        // ToUpper uses the current culture, so the stored name can differ between machines for
        // letters whose upper case depends on locale, such as lower-case i under Turkish rules.
        NAME = table.GetData(row, "NAME").ToUpper();
        // Indexes are one lower than the column numbers: LV[0] takes LV1, so level n is read back
        // as LV[n - 1]. For example, the LV50 column lands in LV[49].
        LV[0] = (DSInt)int.Parse(table.GetData(row, "LV1"));
        LV[1] = (DSInt)int.Parse(table.GetData(row, "LV2"));
        LV[2] = (DSInt)int.Parse(table.GetData(row, "LV3"));
        LV[3] = (DSInt)int.Parse(table.GetData(row, "LV4"));
        LV[4] = (DSInt)int.Parse(table.GetData(row, "LV5"));
        LV[5] = (DSInt)int.Parse(table.GetData(row, "LV6"));
        LV[6] = (DSInt)int.Parse(table.GetData(row, "LV7"));
        LV[7] = (DSInt)int.Parse(table.GetData(row, "LV8"));
        LV[8] = (DSInt)int.Parse(table.GetData(row, "LV9"));
        LV[9] = (DSInt)int.Parse(table.GetData(row, "LV10"));
        LV[10] = (DSInt)int.Parse(table.GetData(row, "LV11"));
        LV[11] = (DSInt)int.Parse(table.GetData(row, "LV12"));
        LV[12] = (DSInt)int.Parse(table.GetData(row, "LV13"));
        LV[13] = (DSInt)int.Parse(table.GetData(row, "LV14"));
        LV[14] = (DSInt)int.Parse(table.GetData(row, "LV15"));
        LV[15] = (DSInt)int.Parse(table.GetData(row, "LV16"));
        LV[16] = (DSInt)int.Parse(table.GetData(row, "LV17"));
        LV[17] = (DSInt)int.Parse(table.GetData(row, "LV18"));
        LV[18] = (DSInt)int.Parse(table.GetData(row, "LV19"));
        LV[19] = (DSInt)int.Parse(table.GetData(row, "LV20"));
        LV[20] = (DSInt)int.Parse(table.GetData(row, "LV21"));
        LV[21] = (DSInt)int.Parse(table.GetData(row, "LV22"));
        LV[22] = (DSInt)int.Parse(table.GetData(row, "LV23"));
        LV[23] = (DSInt)int.Parse(table.GetData(row, "LV24"));
        LV[24] = (DSInt)int.Parse(table.GetData(row, "LV25"));
        LV[25] = (DSInt)int.Parse(table.GetData(row, "LV26"));
        LV[26] = (DSInt)int.Parse(table.GetData(row, "LV27"));
        LV[27] = (DSInt)int.Parse(table.GetData(row, "LV28"));
        LV[28] = (DSInt)int.Parse(table.GetData(row, "LV29"));
        LV[29] = (DSInt)int.Parse(table.GetData(row, "LV30"));
        LV[30] = (DSInt)int.Parse(table.GetData(row, "LV31"));
        LV[31] = (DSInt)int.Parse(table.GetData(row, "LV32"));
        LV[32] = (DSInt)int.Parse(table.GetData(row, "LV33"));
        LV[33] = (DSInt)int.Parse(table.GetData(row, "LV34"));
        LV[34] = (DSInt)int.Parse(table.GetData(row, "LV35"));
        LV[35] = (DSInt)int.Parse(table.GetData(row, "LV36"));
        LV[36] = (DSInt)int.Parse(table.GetData(row, "LV37"));
        LV[37] = (DSInt)int.Parse(table.GetData(row, "LV38"));
        LV[38] = (DSInt)int.Parse(table.GetData(row, "LV39"));
        LV[39] = (DSInt)int.Parse(table.GetData(row, "LV40"));
        LV[40] = (DSInt)int.Parse(table.GetData(row, "LV41"));
        LV[41] = (DSInt)int.Parse(table.GetData(row, "LV42"));
        LV[42] = (DSInt)int.Parse(table.GetData(row, "LV43"));
        LV[43] = (DSInt)int.Parse(table.GetData(row, "LV44"));
        LV[44] = (DSInt)int.Parse(table.GetData(row, "LV45"));
        LV[45] = (DSInt)int.Parse(table.GetData(row, "LV46"));
        LV[46] = (DSInt)int.Parse(table.GetData(row, "LV47"));
        LV[47] = (DSInt)int.Parse(table.GetData(row, "LV48"));
        LV[48] = (DSInt)int.Parse(table.GetData(row, "LV49"));
        LV[49] = (DSInt)int.Parse(table.GetData(row, "LV50"));
        LV[50] = (DSInt)int.Parse(table.GetData(row, "LV51"));
        LV[51] = (DSInt)int.Parse(table.GetData(row, "LV52"));
        LV[52] = (DSInt)int.Parse(table.GetData(row, "LV53"));
        LV[53] = (DSInt)int.Parse(table.GetData(row, "LV54"));
        LV[54] = (DSInt)int.Parse(table.GetData(row, "LV55"));
        LV[55] = (DSInt)int.Parse(table.GetData(row, "LV56"));
        LV[56] = (DSInt)int.Parse(table.GetData(row, "LV57"));
        LV[57] = (DSInt)int.Parse(table.GetData(row, "LV58"));
        LV[58] = (DSInt)int.Parse(table.GetData(row, "LV59"));
        LV[59] = (DSInt)int.Parse(table.GetData(row, "LV60"));
        LV[60] = (DSInt)int.Parse(table.GetData(row, "LV61"));
        LV[61] = (DSInt)int.Parse(table.GetData(row, "LV62"));
        LV[62] = (DSInt)int.Parse(table.GetData(row, "LV63"));
        LV[63] = (DSInt)int.Parse(table.GetData(row, "LV64"));
        LV[64] = (DSInt)int.Parse(table.GetData(row, "LV65"));
        LV[65] = (DSInt)int.Parse(table.GetData(row, "LV66"));
        LV[66] = (DSInt)int.Parse(table.GetData(row, "LV67"));
        LV[67] = (DSInt)int.Parse(table.GetData(row, "LV68"));
        LV[68] = (DSInt)int.Parse(table.GetData(row, "LV69"));
        LV[69] = (DSInt)int.Parse(table.GetData(row, "LV70"));
        LV[70] = (DSInt)int.Parse(table.GetData(row, "LV71"));
        LV[71] = (DSInt)int.Parse(table.GetData(row, "LV72"));
        LV[72] = (DSInt)int.Parse(table.GetData(row, "LV73"));
        LV[73] = (DSInt)int.Parse(table.GetData(row, "LV74"));
        LV[74] = (DSInt)int.Parse(table.GetData(row, "LV75"));
        LV[75] = (DSInt)int.Parse(table.GetData(row, "LV76"));
        LV[76] = (DSInt)int.Parse(table.GetData(row, "LV77"));
        LV[77] = (DSInt)int.Parse(table.GetData(row, "LV78"));
        LV[78] = (DSInt)int.Parse(table.GetData(row, "LV79"));
        LV[79] = (DSInt)int.Parse(table.GetData(row, "LV80"));
        LV[80] = (DSInt)int.Parse(table.GetData(row, "LV81"));
        LV[81] = (DSInt)int.Parse(table.GetData(row, "LV82"));
        LV[82] = (DSInt)int.Parse(table.GetData(row, "LV83"));
        LV[83] = (DSInt)int.Parse(table.GetData(row, "LV84"));
        LV[84] = (DSInt)int.Parse(table.GetData(row, "LV85"));
        LV[85] = (DSInt)int.Parse(table.GetData(row, "LV86"));
        LV[86] = (DSInt)int.Parse(table.GetData(row, "LV87"));
        LV[87] = (DSInt)int.Parse(table.GetData(row, "LV88"));
        LV[88] = (DSInt)int.Parse(table.GetData(row, "LV89"));
        LV[89] = (DSInt)int.Parse(table.GetData(row, "LV90"));
        LV[90] = (DSInt)int.Parse(table.GetData(row, "LV91"));
        LV[91] = (DSInt)int.Parse(table.GetData(row, "LV92"));
        LV[92] = (DSInt)int.Parse(table.GetData(row, "LV93"));
        LV[93] = (DSInt)int.Parse(table.GetData(row, "LV94"));
        LV[94] = (DSInt)int.Parse(table.GetData(row, "LV95"));
        LV[95] = (DSInt)int.Parse(table.GetData(row, "LV96"));
        LV[96] = (DSInt)int.Parse(table.GetData(row, "LV97"));
        LV[97] = (DSInt)int.Parse(table.GetData(row, "LV98"));
        LV[98] = (DSInt)int.Parse(table.GetData(row, "LV99"));
        // LV100 fills LV[99], the last index of the 100-entry array. Reading a 101st column would
        // also need the array size raised, or this assignment pattern would go out of range.
        LV[99] = (DSInt)int.Parse(table.GetData(row, "LV100"));
    }
}
