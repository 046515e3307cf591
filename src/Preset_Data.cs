//----------------------------------------------
//프리셋 데이터 설정
//해당 엑셀파일 : Preset_Table.xml
//해당 클래스명 : Preset_Data
//----------------------------------------------

/// <summary>
/// 【 프리셋 데이터 설정 】
/// 원본 엑셀파일 : Preset_Table.xml 
/// 
/// </summary>
public class Preset_Data
{
	/// <summary>
	/// 【 ID 】
	/// </summary>
    public DSInt          ID;

	/// <summary>
	/// 【 프리셋 명 】
	/// </summary>
    public string         NAME;

	/// <summary>
	/// 【 프리셋 캐릭터 레벨 】
	/// </summary>
    public DSInt          PC_LEVEL;

	/// <summary>
	/// 【 지불한 루빗 개수 】
	/// </summary>
    public DSInt          RUBIT;

	/// <summary>
	/// 【 지불한 마법석 개수 】
	/// </summary>
    public DSInt          MAGICSTONE;

    /// <summary>
    /// Two accessory slots, filled from the columns ACC1 and ACC2 in that order by Load.
    /// </summary>
    public string[]       ACC = new string[2];

	/// <summary>
	/// 【 착용 무기 】
	/// </summary>
    public string         MAIN;

	/// <summary>
	/// 【 착용 무기 강화레벨 】
	/// </summary>
    public DSInt          MAIN_REFINE;

	/// <summary>
	/// 【 방어구 】
	/// </summary>
    public string         SUB;

	/// <summary>
	/// 【 방어구 강화레벨 】
	/// </summary>
    public DSInt          SUB_REFINE;

	/// <summary>
	/// 【 팩 】
	/// </summary>
    public string         CHEST;

	/// <summary>
	/// 【 팩 강화레벨 】
	/// </summary>
    public DSInt          CHEST_REFINE;

	/// <summary>
	/// 【 항아리 】
	/// </summary>
    public string         LEG;

	/// <summary>
	/// 【 항아리 강화레벨 】
	/// </summary>
    public DSInt          LEG_REFINE;

	/// <summary>
	/// 【 이게를 레벨 】
	/// </summary>
    public DSInt          PET1_LEVEL;

	/// <summary>
	/// 【 벨 레벨 】
	/// </summary>
    public DSInt          PET2_LEVEL;

	/// <summary>
	/// 【 미용공주 레벨 】
	/// </summary>
    public DSInt          PET3_LEVEL;

	/// <summary>
	/// 【 요원 레벨 】
	/// </summary>
    public DSInt          PET4_LEVEL;

	/// <summary>
	/// 【 총투사 레벨 】
	/// </summary>
    public DSInt          PET5_LEVEL;

	/// <summary>
	/// 【 닐츠 레벨 】
	/// </summary>
    public DSInt          PET6_LEVEL;

    /// <summary>
    /// Six pet slots; PET[i] holds the column PET(i+1), so PET[0] pairs with PET1_LEVEL and PET[5]
    /// with PET6_LEVEL.
    /// </summary>
    public string[]       PET = new string[6];

	/// <summary>
	/// 【 강화 하급 물약 개수 】
	/// </summary>
    public DSInt          POTION1_NUM;

	/// <summary>
	/// 【 강화 중급 물약 개수 】
	/// </summary>
    public DSInt          POTION2_NUM;

	/// <summary>
	/// 【 강화 상급 물약 개수 】
	/// </summary>
    public DSInt          POTION3_NUM;

	/// <summary>
	/// 【 게이지 회복 하급 물약 개수 】
	/// </summary>
    public DSInt          POTION4_NUM;

	/// <summary>
	/// 【 게이지 회복 상급 물약 개수 】
	/// </summary>
    public DSInt          POTION5_NUM;

    /// <summary>
    /// Five potion slots; POTION[i] is read from column POTION(i+1) and pairs with POTION(i+1)_NUM.
    /// </summary>
    public string[]       POTION = new string[5];

    public Preset_Data()
    {

    }

    /// <summary>
    /// Fills every field from one row of the table. Each numeric column goes through int.Parse, so
    /// an empty or non-numeric cell throws and stops the load at that row.
    /// </summary>
    public void Load( DSTable table, int row )
    {
        this.ID          = (DSInt)int.Parse(table.GetData( row, "ID"));
        // NAME is upper-cased, so lookups by name must also use upper-case text to match.
        this.NAME        = table.GetData( row, "NAME").ToUpper();
        this.PC_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PC_LEVEL"));
        this.RUBIT          = (DSInt)int.Parse(table.GetData( row, "RUBIT"));
        this.MAGICSTONE          = (DSInt)int.Parse(table.GetData( row, "MAGICSTONE"));
        // The array slots are overwritten in place, not reallocated, so calling Load twice on one
        // object reuses the same arrays.
        this.ACC[0]   = table.GetData( row, "ACC1");
        this.ACC[1]   = table.GetData( row, "ACC2");
        this.MAIN      = table.GetData( row, "MAIN");
        this.MAIN_REFINE          = (DSInt)int.Parse(table.GetData( row, "MAIN_REFINE"));
        this.SUB      = table.GetData( row, "SUB");
        this.SUB_REFINE          = (DSInt)int.Parse(table.GetData( row, "SUB_REFINE"));
        this.CHEST     = table.GetData( row, "CHEST");
        this.CHEST_REFINE          = (DSInt)int.Parse(table.GetData( row, "CHEST_REFINE"));
        this.LEG        = table.GetData( row, "LEG");
        this.LEG_REFINE          = (DSInt)int.Parse(table.GetData( row, "LEG_REFINE"));
        this.PET1_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PET1_LEVEL"));
        this.PET2_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PET2_LEVEL"));
        this.PET3_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PET3_LEVEL"));
        this.PET4_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PET4_LEVEL"));
        this.PET5_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PET5_LEVEL"));
        this.PET6_LEVEL          = (DSInt)int.Parse(table.GetData( row, "PET6_LEVEL"));
        this.PET[0]   = table.GetData( row, "PET1");
        this.PET[1]   = table.GetData( row, "PET2");
        this.PET[2]   = table.GetData( row, "PET3");
        this.PET[3]   = table.GetData( row, "PET4");
        this.PET[4]   = table.GetData( row, "PET5");
        this.PET[5]   = table.GetData( row, "PET6");
        this.POTION1_NUM          = (DSInt)int.Parse(table.GetData( row, "POTION1_NUM"));
        this.POTION2_NUM          = (DSInt)int.Parse(table.GetData( row, "POTION2_NUM"));
        this.POTION3_NUM          = (DSInt)int.Parse(table.GetData( row, "POTION3_NUM"));
        this.POTION4_NUM          = (DSInt)int.Parse(table.GetData( row, "POTION4_NUM"));
        this.POTION5_NUM          = (DSInt)int.Parse(table.GetData( row, "POTION5_NUM"));
        this.POTION[0]= table.GetData( row, "POTION1");
        this.POTION[1]= table.GetData( row, "POTION2");
        this.POTION[2]= table.GetData( row, "POTION3");
        this.POTION[3]= table.GetData( row, "POTION4");
        this.POTION[4]= table.GetData( row, "POTION5");
    }
}
