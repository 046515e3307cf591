/*
 * Holds one pet's lasting progress (unique id, table name, level, experience, training step) and
 * rebuilds everything else from the static tables. LoadXmlData looks up the pet row by name, fills
 * grade, class, display strings and the experience needed for the next level, then calls
 * UpdateStat, which computes stats and sale price and calls InitSkill to rebuild the skill slots.
 * Any change to name, level or training step must be followed by LoadXmlData, as ChangeLevel,
 * Clone and the Create paths do. SaveData and LoadData write and read the same seven
 * comma-separated fields in the same order. In battle, StartDungeon, StartTurn, CheckCounter and
 * the cooldown methods work on the skill array and pick m_currentactiveskill for the turn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using DS_ServerClient;

// 펫 정보
public class PetData  {
	
	/// <summary>
	/// Zero means no id assigned yet; the UniqueId setter only accepts a new value while this is
	/// zero.
	/// </summary>
	private DSInt 	m_UniqueId = 0;
	public DSInt	m_Awakening = 1;
	public DSInt 	m_tableid;
	public DSInt 	m_EXP;				// 경험치
	public DSInt 	m_MaxEXP;			// 만렙 경험치
	public string 	m_name;				// 펫 이름(해쉬더블)
	public DSInt 	m_level;			// 레벨 (m_Level)
	public UnitBase m_basestat = new UnitBase();
	public DSInt 	m_grade;			// 펫 등급
	public SkillInfo  m_defaultactiveskill;	// 기본 스킬
	public SkillInfo  m_currentactiveskill;	// 그 턴에 사용할 스킬
	public SkillInfo  m_counterskill;		// 반격 스킬
	public Pet_Data	m_tabledata;
	
	/// <summary>
	/// Indexed by PetSkillSlot values. A slot stays null when the table row has "0" there, the
	/// grade's required level is 0, the pet is below it, or a lookup fails (see AddSkill). Every
	/// UpdateStat rebuilds the array.
	/// </summary>
	public SkillInfo[] m_skilllist = new SkillInfo[(int)PetSkillSlot.SLOT_MAX]; // 세팅한 펫들의 스킬 목록(레벨에 따른 스킬셋에 더해질 것들)
	private bool 	m_IsNew 	  = false;
	
	public DSInt	m_trainingstep = 0;	
	
	public string 	petClass;

	public DS_ServerClient.PetClass m_class { get; set; }	// 펫 종별

	public DSInt Limit_Level { get; set; }

	private string m_StringName  = "Empty";	// 펫 이름(화면 표시용)
	private string m_Texture 	= "Empty";	// 펫 이미지
	private string m_ICon		= "Empty";	// 펫 아이콘	

	public Unit	   m_owner;		// 해당 펫의 스킬 주인

	public bool IsNew {
		get { return m_IsNew; }
		set { m_IsNew = value; }
	}
	
	public bool levelupable = true; /// 레벨업 가능 여부
	public bool BuildUpBaseAble = true; /// 기본 빌드업 가능 여부
	public bool BuildUpFeedAble = true; /// 피드 빌드업 가능 여부

	public DSInt BuildUpFailPoint { get; set; } /// 빌드업 실패시 증가하는 값.

	public int Index = -1;	// 테이블에서 정렬 순서용

	/// <summary>
	/// Copies only the persistent fields, then LoadXmlData rebuilds grade, stats and fresh skills;
	/// owner, IsNew and skill cooldowns are not carried over.
	/// </summary>
	public PetData Clone()
	{
		PetData newPetData = new PetData();
		
		newPetData.UniqueId = this.UniqueId;
		newPetData.Name = this.m_name;
		newPetData.m_level = this.m_level;
		newPetData.m_EXP = this.m_EXP;
		newPetData.m_MaxEXP = this.m_MaxEXP;
		newPetData.m_grade = this.m_grade;
		newPetData.petClass = this.petClass;
		newPetData.BuildUpFailPoint = this.BuildUpFailPoint;
		newPetData.m_trainingstep = this.m_trainingstep;

		newPetData.LoadXmlData();
		
		return newPetData;
	}
	
	public PetData()
	{ 
		m_name = "Empty";
		m_level = 1;
		m_basestat.m_maxhp = 1;
		m_boostlevel = 0;
	}

	public bool m_showexp = true;

	/// <summary>
	/// Level drives max experience, stats, sale price and skill unlocks, so everything is reloaded.
	/// </summary>
	public void ChangeLevel(int lv)
	{
		m_level = lv;
		LoadXmlData();
	}

	/// <summary>
	/// Reads seven tokens from p_StringIndex in SaveData's order and advances the index past each,
	/// so the caller can keep reading the next record. If the array ends early it returns false
	/// with the earlier fields already assigned; a malformed number or bool throws. The id is
	/// written to the field directly, bypassing the setter's set-once rule.
	/// </summary>
	public bool LoadData(ref string[] p_LoadData, ref int p_StringIndex)
	{
		int length = p_LoadData.Length;
		
		if (p_StringIndex >= length) { return false; }
		m_UniqueId = int.Parse(p_LoadData[p_StringIndex++]);
		
		if (p_StringIndex >= length) { return false; }
		m_name = p_LoadData[p_StringIndex++];
		
		if (p_StringIndex >= length) { return false; }
		m_level = int.Parse(p_LoadData[p_StringIndex++]);
		
		if (p_StringIndex >= length) { return false; }
		m_EXP = int.Parse(p_LoadData[p_StringIndex++]);
		
		if (p_StringIndex >= length) { return false; }
		m_IsNew = bool.Parse(p_LoadData[p_StringIndex++]);
		
		if (p_StringIndex >= length) { return false; }
		BuildUpFailPoint = int.Parse(p_LoadData[p_StringIndex++]);

		if (p_StringIndex >= length) { return false; }
		m_trainingstep = int.Parse(p_LoadData[p_StringIndex++]);		

		m_tabledata = DSTableDB.Pet.rowsByNAME[m_name];

		LoadXmlData();

		return true;
	}

	/// <summary>
	/// Every field, the last included, is followed by a comma, e.g. "12,PetA,5,30,False,0,1,". The
	/// order must match LoadData.
	/// </summary>
	public void SaveData(ref StringBuilder p_SaveData)
	{
		p_SaveData.Append(string.Format("{0},", m_UniqueId.ToString()));
		p_SaveData.Append(string.Format("{0},", m_name.ToString()));
		p_SaveData.Append(string.Format("{0},", m_level.ToString()));
		p_SaveData.Append(string.Format("{0},", m_EXP.ToString()));
		p_SaveData.Append(string.Format("{0},", m_IsNew.ToString()));
		p_SaveData.Append(string.Format("{0},", BuildUpFailPoint.ToString()));
		p_SaveData.Append(string.Format("{0},", m_trainingstep));
	}

	/// <summary>
	/// Scans grades 1 to 6 and returns the first whose required level for this slot is positive;
	/// returns 6 if none opens it.
	/// </summary>
	private int GetSlotOpenGrade(int slot)
	{
		Pet_Grade_Data data;
		for(int i = 1 ; i <= 6; i++)
		{
			data = DSTableDB.Pet_Grade.rowsByGRADE[i];
			if((int)data.SKILL[slot] > 0)
			{
				return i;
			}

		}

		return 6;
	}

	/// <summary>
	/// Only slots 1, 3, 6 and 7 have a title key; the others pass an empty key. The description
	/// string gets the opening grade in its {0} placeholder.
	/// </summary>
	public void GetClosedSlotInfo(int slot, out string slotname, out string slotdesc) {
		string[] tableTitleString = new string[]{
			string.Empty,
			"STR_SKILL_DESC_CHAIN",
			string.Empty,
			"STR_SKILL_DESC_CLASS",
			string.Empty,
			string.Empty,
			"STR_SKILL_DESC_COUNTER",
			"STR_SKILL_DESC_LEADER",
		};

		slotname = DSUtil.OutputString(tableTitleString[slot], StringTableType.SKILL);
		slotdesc = DSUtil.OutputString("STR_DESC_SKILL_INFORMATION", StringTableType.SKILL);
		
		int grade = GetSlotOpenGrade(slot);
		slotdesc = string.Format(slotdesc, grade);
	}

	/// <summary>
	/// Maps t from the range start..end onto value1..value2 and floors it; e.g. start 10, end 20,
	/// values 100 and 200, t 15 gives 0.5 and 150. Mathf.Lerp clamps the fraction to 0..1.
	/// </summary>
	private int Interpolate(int start, int end, int value1, int value2, int t) {
		end -= start;
		t -= start;

		return Mathf.FloorToInt(Mathf.Lerp((float)value1, (float)value2, (float)t / (float)end));
	}

	/// <summary>
	/// Levels outside 1..80 give 0. The loop stops at the first key level not below the level; an
	/// exact key returns that column, otherwise it interpolates. E.g. level 25 stops at index 3
	/// (30) and interpolates halfway between LV[2] and LV[3].
	/// </summary>
	private int GetSkillTierAdjParam(Pet_Skill_Tier_Adj_Data adjdata, int level) {
		if(level < 1 || level > 80) {
			return 0;
		}

		int repeat = 0;
		int[] keylevel = new int[]{1, 10, 20, 30, 40, 50, 60, 70, 80};
		while(level > keylevel[repeat]) {
			++repeat;
		}

		if(level == keylevel[repeat]) {
			return (int)adjdata.LV[repeat];
		}

		return this.Interpolate(keylevel[repeat - 1], keylevel[repeat], (int)adjdata.LV[repeat - 1], (int)adjdata.LV[repeat], level);
	}

	/// <summary>
	/// The slot is cleared first so that every early return leaves it empty.
	/// </summary>
	private void AddSkill(int slot, int reqlevel) {
		m_skilllist[slot] = null;
		
		if(m_tabledata.SKILL[slot] == "0") {
			return;
		}

		if(reqlevel == 0) {
			return;
		}

		if(m_level < reqlevel) {
			return;
		}

		Pet_Skill_Group_Data skillgroup;
		if(DSTableDB.Pet_Skill_Group.rowsByNAME.TryGetValue(m_tabledata.SKILL[slot], out skillgroup) == false) {
			return;
		}

		DSSkillTableData skilldata;
		if(TableDataMgr.Instance.SkillTable.TryGetValue(skillgroup.SKILL, out skilldata) == false) {
			return;
		}

		Pet_Skill_Tier_Adj_Data adjdata;
		// Each grade owns four consecutive tier-adjust entries chosen by training step; grade 2 at
		// step 1 reads index 5.
		if(DSTableDB.Pet_Skill_Tier_Adj.rowsByNAME.TryGetValue(skillgroup.SKILL_TIER_ADJ[((int)m_grade - 1) * 4 + m_trainingstep], out adjdata) == false) {
			return;
		}

		// The owner link is what CheckCounter follows from a skill back to this pet and its unit.
		m_skilllist[slot] = new SkillInfo(skilldata, skillgroup, this.GetSkillTierAdjParam(adjdata, m_level), m_level);
		m_skilllist[slot].m_tier = m_grade;

		m_skilllist[slot].m_owner = this;
	}

	/// <summary>
	/// Same lookups as AddSkill, but with a caller-chosen group and no table, grade or level
	/// checks; if a lookup fails, the slot keeps its previous skill because nothing is cleared
	/// first.
	/// </summary>
	public void ReplaceSkill(int slot, string skillgroupname) {
		Pet_Skill_Group_Data skillgroup;
		if(DSTableDB.Pet_Skill_Group.rowsByNAME.TryGetValue(skillgroupname, out skillgroup) == false) {
			return;
		}

		DSSkillTableData skilldata;
		if(TableDataMgr.Instance.SkillTable.TryGetValue(skillgroup.SKILL, out skilldata) == false) {
			return;
		}

		Pet_Skill_Tier_Adj_Data adjdata;
		if(DSTableDB.Pet_Skill_Tier_Adj.rowsByNAME.TryGetValue(skillgroup.SKILL_TIER_ADJ[((int)m_grade - 1) * 4 + m_trainingstep], out adjdata) == false) {
			return;
		}

		m_skilllist[slot] = new SkillInfo(skilldata, skillgroup, this.GetSkillTierAdjParam(adjdata, m_level), m_level);
		m_skilllist[slot].m_tier = m_grade;

		m_skilllist[slot].m_owner = this;

		// 펫 순서대로 연계 해서
		if(m_skilllist[(int)PetSkillSlot.CHAIN1] != null) {
			// Relinked because the replaced slot may be one of the chain slots.
			m_skilllist[(int)PetSkillSlot.CHAIN1].m_chainskillinfo = m_skilllist[(int)PetSkillSlot.CHAIN11];
		}
 
		if(m_skilllist[(int)PetSkillSlot.CHAIN11] != null) {
			m_skilllist[(int)PetSkillSlot.CHAIN11].m_chainskillinfo = m_skilllist[(int)PetSkillSlot.CHAIN111];
		}
	}

	/// <summary>
	/// Only touches skills present now; InitSkill later creates new SkillInfo objects that this
	/// loop never reached.
	/// </summary>
	public void SetOwner(Unit owner) {
		m_owner = owner;
		foreach(SkillInfo independskill in m_skilllist) {
			if(independskill == null) {
				continue;
			}
			independskill.m_skillusertype = m_owner.GetUnitType;
		}
	}

	/// <summary>
	/// Clears, then fills each slot using the grade's required level. Links slot 0 to 1 to 2 and
	/// CHAIN1 to CHAIN11 to CHAIN111. Slot 0 becomes the default and current active skill and the
	/// COUNTER1 slot the counter skill.
	/// </summary>
	public void InitSkill() {
		m_defaultactiveskill = null;
		m_counterskill = null;

		for(int i = 0; i < (int)PetSkillSlot.SLOT_MAX; ++i) {
			m_skilllist[i] = null;
		}

		Pet_Grade_Data gradedata = DSTableDB.Pet_Grade.rowsByGRADE[m_grade];
		for(int slot = 0; slot < (int)PetSkillSlot.SLOT_MAX; ++slot) {
			AddSkill(slot, gradedata.SKILL[slot]);
		}

		if(m_skilllist[0] != null) {
			m_skilllist[0].m_chainskillinfo = m_skilllist[1];
		}

		if(m_skilllist[1] != null) {
			m_skilllist[1].m_chainskillinfo = m_skilllist[2];
		}

		// 펫 순서대로 연계 해서
		if(m_skilllist[(int)PetSkillSlot.CHAIN1] != null) {
			m_skilllist[(int)PetSkillSlot.CHAIN1].m_chainskillinfo = m_skilllist[(int)PetSkillSlot.CHAIN11];
		}

		if(m_skilllist[(int)PetSkillSlot.CHAIN11] != null) {
			m_skilllist[(int)PetSkillSlot.CHAIN11].m_chainskillinfo = m_skilllist[(int)PetSkillSlot.CHAIN111];
		}

		m_defaultactiveskill = m_skilllist[0];
		m_counterskill = m_skilllist[(int)PetSkillSlot.COUNTER1];
		m_currentactiveskill = m_defaultactiveskill;
	}

	/// <summary>
	/// Rebuilds only slots 7 and 3 from the grade table for the current level, replacing whatever
	/// they held, then relinks the chain slots.
	/// </summary>
	public void RestorePetSetSkill() {
		Pet_Grade_Data gradedata = DSTableDB.Pet_Grade.rowsByGRADE[m_grade];

		AddSkill(7, gradedata.SKILL[7]);
		AddSkill(3, gradedata.SKILL[3]);

		if(this.m_skilllist[(int)PetSkillSlot.CHAIN1] != null) {
			this.m_skilllist[(int)PetSkillSlot.CHAIN1].m_chainskillinfo = this.m_skilllist[(int)PetSkillSlot.CHAIN11];
		}

		if(this.m_skilllist[(int)PetSkillSlot.CHAIN11] != null) {
			this.m_skilllist[(int)PetSkillSlot.CHAIN11].m_chainskillinfo = this.m_skilllist[(int)PetSkillSlot.CHAIN111];
		}
	}

	/// <summary>
	/// Each skill's StartTurn runs because it is evaluated before the comparison. Returns true only
	/// when the default active skill reports ready. Resets the active skill to the default, undoing
	/// a counter chosen last turn.
	/// </summary>
	public bool StartTurn() {
		bool leaderskillready = false;
		foreach(SkillInfo script in m_skilllist) {
			if(script == null) {
				continue;
			}

			if(script.StartTurn() && script == m_defaultactiveskill) {
				leaderskillready = true;
			}
		}

		m_currentactiveskill = m_defaultactiveskill;

		return leaderskillready;
	}

	/// <summary>
	/// An INSTANT_PURIFY counter still cooling returns false before its cooldown is reduced; any
	/// other path reduces the counter's cooldown once per call, whether or not it fires.
	/// </summary>
	public bool CheckCounter() {
		if(m_counterskill == null) {
			return false;
		}

		bool isstunskill = m_counterskill.IsContain(SkillEffectName.INSTANT_PURIFY);
		
		if(isstunskill && m_counterskill.m_remainturn > 0) {
			return false;
		}

		m_counterskill.ReduceCool();
		// No counter can fire unless the tutorial forces counters or the prologue flag is set.
		if(!UISystemPage.Instance.m_tutorial.GetCounter100() && !PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE)) {
			return false;
		}

		// Roll is 0..999 against m_counterrate, so a rate of 250 fires about 25% of the time.
		int randvalue = UnityEngine.Random.Range(0, 1000);
		// 튜토리얼에서는 카운터 100%
		if(UISystemPage.Instance.m_tutorial.GetCounter100()) {
			randvalue = 0;
		}

		// 기절스킬이고 기절 카운터 시간인 2,5,8에는 카운터 기절 성공
		if(isstunskill) {
			// For INSTANT_PURIFY skills the roll is 0 when the battle's stun-counter check is set,
			// otherwise 1000, which fires only if the rate exceeds 1000.
			randvalue = DungeonBattle.m_stuncountercheck == true ? 0 : 1000;
		}

		PetData owner = m_counterskill.m_owner;
		Unit owneruser = owner.m_owner;

		// 튜토리얼에서 카운터 걸린 상태면 대기 정지
		if(randvalue < m_counterskill.m_counterrate) {
			// 카운터 실행
			UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitCounterSkillReady);

			// 이 턴에서 사용하는 스킬은 카운터 스킬
			m_currentactiveskill = m_counterskill;
			
			return true;
		}

		return false;
	}

	// 펫 데이터 생성
	public static void CreatePet(ref PetData p_PetData, DS_ServerClient.PetInfo p_CreatePetInfo)
	{
		List<Pet_Data> list = DSTableDB.Pet.SelectByID(p_CreatePetInfo.PetTableID);
		if (list.Count > 0)
		{
			CreatePet(ref p_PetData, list[0].NAME, p_CreatePetInfo);
		}
	}

	// 펫 데이터 생성
	// 현재는 배틀용 펫 정보만 생성
	public static void CreatePet(ref PetData p_PetData, string p_PetName, DS_ServerClient.PetInfo p_CreatePetInfo)
	{
		// Fills an existing instance; a null reference is left untouched.
		if (p_PetData == null) { return; }
				
		p_PetData.Name = p_PetName;
		p_PetData.UniqueId = p_CreatePetInfo.PetUID;
		// Non-positive levels become 1.
		p_PetData.m_level = (p_CreatePetInfo.Lv > 0 ? p_CreatePetInfo.Lv : 1);
		p_PetData.m_EXP = p_CreatePetInfo.CurExp;
		p_PetData.m_trainingstep = (int)p_CreatePetInfo.TrainingStep;
		
		p_PetData.LoadXmlData();
	}

	public static PetData Create(int tableID) 
	{ 
		return Create(tableID, 1); 
	}

	/// <summary>
	/// Returns null when no row has the id.
	/// </summary>
	public static PetData Create(int tableID, int level)
	{
		List<Pet_Data> list = DSTableDB.Pet.SelectByID(tableID);

		if (list.Count == 0)
			return null;

		return Create(list[0], level);
	}
	
	//PetData를 리턴
	public static PetData Create(string tableName) 
	{
		if (!DSTableDB.Pet.rowsByNAME.ContainsKey(tableName)) 
			return null;
		
		return Create(DSTableDB.Pet.rowsByNAME[tableName], 1);
	}

	public static PetData Create(string tableName, int level) 
	{
		if (!DSTableDB.Pet.rowsByNAME.ContainsKey(tableName)) 
			return null;
		
		return Create(DSTableDB.Pet.rowsByNAME[tableName], level);
	}

	/// <summary>
	/// Training step is 0 and the id stays 0, so a later UniqueId assignment still takes effect.
	/// </summary>
	private static PetData Create(Pet_Data data, int level)
	{
		PetData copyPet = new PetData();
		copyPet.Name = data.NAME;
		copyPet.m_level = (level > 0 ? level : 1);
		copyPet.m_trainingstep = 0;
		copyPet.LoadXmlData();
		// 레벨/경험치 표시 X
		copyPet.m_showexp = false;

		return copyPet;
	}
	
	//------------------------------------------------------------------------------------------------
	//------------------------------------------------------------------------------------------------
	//펫 데이터를 읽어 오는 함수(XML)
	public void LoadXmlData()
	{
		// 테이블에서 펫 정보 얻어 오기      ( 하는일 : 테이블에서 찾아낸 정보를 먼저 저장해 놓기.)
		m_tabledata = DSTableDB.Pet.rowsByNAME[Name];
		
		// Name must match a Pet table row.
		m_grade 	= m_tabledata.GRADE;
		m_tableid	= m_tabledata.ID;
		Index = (int)m_tabledata.INDEX;
		petClass = m_tabledata.CLASS;
		m_class = DSUtil.Str2Class(petClass);

		StringName = DSUtil.OutputString(m_tabledata.STRING_NAME, StringTableType.NORMAL);

		// Only the exact string "FALSE" disables; any other value enables.
		levelupable = m_tabledata.LEVEL_UP != "FALSE";
		BuildUpBaseAble = m_tabledata.STAT_BASE != "FALSE";
		BuildUpFeedAble = m_tabledata.STAT_FEED != "FALSE";

		Limit_Level = m_tabledata.LEVEL_LIMIT_BASE;

		Texture = m_tabledata.TEXTURE;
		ICon = m_tabledata.ICON;

		// Required experience comes from the level row's column for the grade, scaled by
		// REQUIRE_XP_REV percent and rounded; e.g. 1200 at 90 gives 1080.
		Pet_Level_Up_Data levelupdata = DSTableDB.Pet_Level_Up.rowsByLEVEL[m_level];
		m_MaxEXP = levelupdata.G_REQ_EXP[m_grade - 1];
		m_MaxEXP = Mathf.RoundToInt(m_MaxEXP * DSTableDB.Pet.rowsByNAME[Name].REQUIRE_XP_REV * .01f);// 경험치 밸런스용 보정계수
		
		// Runs last because it reads m_tabledata, m_tableid and m_level set above.
		UpdateStat();
	}
	
	public void UpdateStat()
	{
		// Sale price uses weight percent per level above 1; e.g. price 100, weight 5, level 11
		// gives 100 * 1.5 = 150.
		Pet_Stat_Group_Data statgroupdata 	= DSTableDB.Pet_Stat_Group.rowsByNAME[m_tabledata.STAT_TYPE];
		Pet_Stat_Adj_Data statadjdata 		= DSTableDB.Pet_Stat_Adj.rowsByTYPE[m_tabledata.STRING_TYPE];

		// 펫 파워 업 계산
		int petpowerup = DungeonManager.Instance.GetPetPowerUp(m_tableid);
		
		// 펫 종류에 따른 능력치 + 해당 펫 능력치
		m_basestat.m_atk		= Mathf.CeilToInt((float)(StatGroupCalculation(statgroupdata.ATK) + statadjdata.ATK)) * petpowerup / 100;
		// Defense and HP scale the group stat by (100 + adj) percent, while attack, evade and
		// accuracy add adj flat; e.g. defense 200 with adj 10 gives 220.
		m_basestat.m_def		= Mathf.CeilToInt(StatGroupCalculation(statgroupdata.DEF) * (100f + statadjdata.DEF) / 100f);
		m_basestat.m_evade		= Mathf.CeilToInt((float)(StatGroupCalculation(statgroupdata.EVADE) + statadjdata.EVA));
		m_basestat.m_accuracy	= Mathf.CeilToInt((float)(StatGroupCalculation(statgroupdata.ACCURACY) + statadjdata.ACC));
		// Attack and HP are then scaled by the power-up percent with integer division; e.g. HP
		// 1200 at 110 gives 1320.
		m_basestat.m_maxhp		= Mathf.CeilToInt(StatGroupCalculation(statgroupdata.HP) * (100f + statadjdata.HP) / 100f) * petpowerup / 100;
		
		// 펫레벨 1당 판매가 증가량
		int weight = DSTableDB.SharedConfig.rowsByNAME["PET_SELL_LEVEL_WEIGHT"].INTVALUE;
		
		// 현재 레벨에 따른 판매가 계산
		SaleRubitPrice = (DSInt)(int)(m_tabledata.SELL_PRICE * (1 + (m_level - 1) * weight / 100d));
		
		// 보이스 셋
		if(m_tabledata.VOICE_SET != "0") {
			// When VOICE_SET is "0" the previous voice set is kept, null for a new pet, and
			// PlayVoice does nothing.
			m_voiceset = DSTableDB.Voice_Set.rowsByNAME[m_tabledata.VOICE_SET];
		}

		// Rebuilding skills here discards cooldowns and any ReplaceSkill choices.
		InitSkill();
	}//UpdateStat
	
	private Voice_Set_Data m_voiceset;
	
	// 보이스 출력 요청
	public void PlayVoice(VoiceType type) {
		if(null == m_voiceset) return;
		
		SoundMgr.Instance.PlayVoice(m_voiceset, type);
	}
	
	private int StatGroupCalculation(string statname) {
		
		// For example, level 25 gives repeat 2 and mod 5, so the result is LV_BASE1 + LV1*8 +
		// LV10*9 + LV_BONUS10 + LV_BONUS20 + LV20*5. Step i adds the bonus for level (i+1)*10.
		int repeat = m_level / 10;
		// At exactly level 10, repeat is 1 and mod 0, giving LV_BASE1 + LV1 * 8 + LV_BONUS10.
		int mod = m_level % 10;
		
		int stat = 0;
		
		// 기준값만 구해보자.
		Pet_Stat_Data statdata = DSTableDB.Pet_Stat.rowsByNAME[statname];
		stat = statdata.LV_BASE1;
		
		if(0 == repeat) {
			// Below level 10, e.g. level 7, the result is LV_BASE1 + LV1 * 6.
			stat += statdata.LV1 * (m_level - 1);	// 1 레벨은 기본값이 된다.
		} else {// 보너스스탯 계산
			stat += statdata.LV1 * 8;	// 1레벨부터 계산해 보자.
			for(int i = 0; i < repeat; ++i) {
				// 이전 1~9 계산
				if(i + 1 < repeat) {
					stat += GetStat(statdata, i + 1) * 9;
				}
				// 보너스 계산
				stat += GetStatBonus(statdata, i + 1);
			}
			
			// 나머지 레벨
			if(mod > 0) {
				stat += GetStat(statdata, repeat) * mod;
			}
		}
		
		return stat;
	}

	/// <summary>
	/// Returns 0 for brackets outside 1..8.
	/// </summary>
	private int GetStatBonus(Pet_Stat_Data petstatdata, int repeat) {
		switch(repeat) {
		case 1:return petstatdata.LV_BONUS10;
		case 2:return petstatdata.LV_BONUS20;
		case 3:return petstatdata.LV_BONUS30;
		case 4:return petstatdata.LV_BONUS40;
		case 5:return petstatdata.LV_BONUS50;
		case 6:return petstatdata.LV_BONUS60;
		case 7:return petstatdata.LV_BONUS70;
		case 8:return petstatdata.LV_BONUS80;
		}

		return 0;
	}
	
	/// <summary>
	/// Returns 0 for brackets outside 0..8.
	/// </summary>
	private int GetStat(Pet_Stat_Data petstatdata, int repeat) {
		switch(repeat) {
		case 0:return petstatdata.LV1;
		case 1:return petstatdata.LV10;
		case 2:return petstatdata.LV20;
		case 3:return petstatdata.LV30;
		case 4:return petstatdata.LV40;
		case 5:return petstatdata.LV50;
		case 6:return petstatdata.LV60;
		case 7:return petstatdata.LV70;
		case 8:return petstatdata.LV80;
		}

		return 0;
	}
	
	//
	// 현재 펫의 현재 스킬 레벨을 얻어 온다.
	public int GetSkillLevel(int p_SkillIndex)
	{
		int value = 0;
				
		return value;
	}
	
	//
	// 현재 펫의 현재 스킬 이름을 얻어 온다.
	public string GetSkillName(int p_SkillIndex)
	{
		string value = string.Empty;

		return value;
	}
	
	/// <summary>
	/// Assigning the current value is ignored; once the id is nonzero, different values are
	/// silently ignored too.
	/// </summary>
	public DSInt UniqueId
	{
		get { return m_UniqueId; }
		set
		{
			if (m_UniqueId == value) { return; }
			
			if (m_UniqueId == 0) 
			{
				m_UniqueId = value;
			}
		}
	}
	
	public string Name
	{
		get { return m_name; }
		set { m_name = value; }
	}
	
	public string StringName
	{
		get { return m_StringName; }
		set { m_StringName = value; }
	}

	public DSInt m_boostlevel { get; set; }

	public string Texture
	{
		get { return m_Texture; }
		set { m_Texture = value; }
	}
	
	public string ICon
	{
		get { return m_ICon; }
		set { m_ICon = value; }
	}

	// 던전 시작시 불러와지는 펫 정보 갱신
	public void StartDungeon()
	{
		// UpdateStat rebuilds the skills, then each starts with 50–80% of its cooldown left, using
		// integer math: COOLTURN 10 with a roll of 20..50 leaves 8 down to 5 turns.
		UpdateStat();
		foreach(SkillInfo skillinfo in m_skilllist) {
			if(skillinfo == null) {
				continue;
			}

			skillinfo.m_remainturn = skillinfo.m_skilldata.COOLTURN - skillinfo.m_skilldata.COOLTURN * UnityEngine.Random.Range(20, 51) / 100;
		}
	}

	public void ReduceCool() {
		foreach(SkillInfo skillinfo in m_skilllist) {
			if(skillinfo == null) {
				continue;
			}

			skillinfo.ReduceCool();
		}
	}

	public void InitializeCool() {
		foreach(SkillInfo skillinfo in m_skilllist) {
			if(skillinfo == null) {
				continue;
			}

			skillinfo.Use();
		}
	}

	public DSInt SaleRubitPrice { get; set; }

	/// <summary>
	/// Training steps 0..3 select the four tier-adjust entries per grade, so step 3 is the top.
	/// </summary>
	public bool AllSkillTierUp {
		get {
			return (m_trainingstep >= 3);
		}
	}

	public DSInt SkillTierUpCount {
		get {
			return m_trainingstep;
		}
	}

	/// <summary>
	/// Open when the level reaches the grade's required level for the slot; a missing grade row
	/// gives false.
	/// </summary>
	public bool CheckSkillSlotOpened(int index) {
		Pet_Grade_Data data = DSTableDB.Pet_Grade.rowsByGRADE[m_grade];
		if(data != null) {
			return m_level >= data.SKILL[index];
		}
		return false;
	}

	public bool CheckSkillExist(int index) {
		return m_tabledata.SKILL[index] != "0";
	}

	/// <summary>
	/// Feed experience from the level row's grade column, scaled by FEED_XP_REV percent with
	/// integer division; e.g. 400 at 125 gives 500.
	/// </summary>
	public int GetFeedExp() {
		return DSTableDB.Pet_Level_Up.rowsByLEVEL[m_level].G_FEED_EXP[m_grade-1] * m_tabledata.FEED_XP_REV / 100;
	}

	/// 경험치 노하우 적용용.
	public int GetExpectedLevel(int exp) {
		int level = (int)this.m_level;
		int curExp = (int)this.m_EXP + exp;
		int maxExp = DSTableDB.Pet_Level_Up.rowsByLEVEL[level].G_REQ_EXP[m_grade-1] * m_tabledata.REQUIRE_XP_REV / 100;

		while( level < Limit_Level && curExp >= maxExp ) {
			level++;
			curExp -= maxExp;
			maxExp = DSTableDB.Pet_Level_Up.rowsByLEVEL[level].G_REQ_EXP[m_grade-1] * m_tabledata.REQUIRE_XP_REV / 100;
		}

		return level;
	}

	/// <summary>
	/// Sums the requirement of every level below the current one plus current EXP, which is ignored
	/// at Limit_Level; e.g. level 3 gives req(1) + req(2) + EXP.
	/// </summary>
	public int GetTotalExp() {
		int totalexp = m_level >= Limit_Level ? 0 : (int)m_EXP;
		for(int i = 1 ; i < (int)m_level ; i++) {
			totalexp += DSTableDB.Pet_Level_Up.rowsByLEVEL[i].G_REQ_EXP[m_grade-1] * m_tabledata.REQUIRE_XP_REV / 100;
		}
		return totalexp;
	}
}
