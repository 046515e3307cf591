/*
 * Turns another player's shared data, or a mercenary preset from the tables, into a battle enemy
 * that fights with weapons and six pet slots the way a player character does. Setup fills
 * m_EquipItem and m_EquipPet first, then SetParameters and StartDungeon derive stats, then
 * SetPrefab builds the sprite and HP bar. Stats flow from the level table through equipment, pets
 * and passives into m_equipstat, and then through buffs into m_adjustedstat and m_defencestat.
 * Each turn, Attack tries pet skills in the order chain, DP, active, and then the main or sub
 * weapon. Actions are queued on DungeonBattle on queue 0 while m_counterattack is set, otherwise
 * on queue 1.
 */
using UnityEngine;
using System;
using DS_ServerClient;

public class PCEnemy : Enemy
{
    /// <summary>
    /// Holds the opponent's UserId after SetPCEnemy; SetMecernaryEnemyData stores 0, which
    /// IsMercenery reads as the mercenary marker.
    /// </summary>
    private long m_UniqueID = 0;
    public PCEnemy() { }

    public bool IsMercenery
    {
        // True after mercenary setup, and also for a shared-data opponent whose UserId is 0.
        get { return m_UniqueID == 0; }
    }

    /// <summary>
    /// Resets the per-turn flags and puts the weapon phase back to CheckMainWeapon, so Attack's
    /// weapon state machine starts from the main weapon each turn.
    /// </summary>
    public override void StartTurn()
    {
        base.StartTurn();
        foreach (PetData petdata in m_EquipPet)
        {
            if (petdata != null)
                petdata.StartTurn();
        }
        m_turnend = false;
        m_counterattack = false;
        m_phase = PlayerPhase.CheckMainWeapon;
    }

    /// <summary>
    /// Loads the body texture and sizes the shadow and HP bar from its pixel size, so m_width and
    /// m_height are only valid after this runs; every overlay is left hidden.
    /// </summary>
    void SetPrefab(string texname)
    {
        Texture2D tex2d = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, texname) as Texture2D;

        m_body.mainTexture = tex2d;


        // The texture lookup must succeed, because its size is read straight away.
        m_width = tex2d.width;
        m_height = tex2d.height;
        m_body.MakePixelPerfect();
        bool flag = true;
        if (DungeonManager.Instance.m_stagetabledata != null)
            flag = DungeonManager.Instance.m_stagetabledata.SHADOW == "TRUE";
        m_shadow.gameObject.SetActive(flag);
        if (flag)
        {
            // The shadow rises with sprite height: a 400-pixel-tall sprite puts it at y = -145 +
            // 20 = -125.
            m_shadow.transform.localPosition = new Vector3(0, -145.0f + m_height / 20.0f, 5);
            m_shadow.width = m_width;
            // The shadow is a quarter as tall as the sprite is wide, truncated: width 300 gives
            // 75.
            m_shadow.height = (int)(m_width * 0.25f);
        }

        // hp bar control
        if (DungeonManager.Instance.IsUserBattle)
        {
            m_hpbackground.width = 420;
            m_hpforeground.width = 397;
            m_hpmidground.width = 397;
        }
        else
        {
            // Outside user battles, the bar grows 125 pixels for each started 160 pixels of width:
            // width 300 gives ceil(1.875) = 2, so 250 for the fill bars and 250 + 23 = 273 for the
            // background.
            m_hpbackground.width = (int)(Mathf.CeilToInt(m_width / 160.0f) * 125.0f + 148.0f - 125.0f);
            m_hpforeground.width = (int)(Mathf.CeilToInt(m_width / 160.0f) * 125.0f);
            m_hpmidground.width = (int)(Mathf.CeilToInt(m_width / 160.0f) * 125.0f);
        }
        m_hpbackground.height = 16;
        m_hpforeground.height = 5;
        m_hpmidground.height = 5;
        m_leveltext.text = "Lv." + m_level;
        m_leveltext.color = GetSubgradeColor(m_subgrade);
        // The level text and class icon are placed from the left end of the foreground bar, at
        // minus half its width, so they follow whichever width was chosen above.
        m_leveltext.transform.localPosition = new Vector3(35 - m_hpforeground.width / 2, -140, -1);
        m_classicon.spriteName = DSUtil.ClassSprName(m_class);

        m_classicon.transform.localPosition = new Vector3(-m_hpforeground.width / 2, -140, -1);
        //
        m_turnui.gameObject.SetActive(false);
        m_ready.gameObject.SetActive(false);
        m_hpslider.gameObject.SetActive(false);
        m_leveltext.gameObject.SetActive(false);
        m_classicon.gameObject.SetActive(false);
        m_finger.gameObject.SetActive(false);
        SetLight(false);
        SetCounterIcon(false);
    }

    /// <summary>
    /// Builds the enemy from another user's SharedUserData and returns without any change when it
    /// is null. Null entries are added as null slots, so an item or pet keeps its position:
    /// SetParameters reads items 0 and 1 as weapons, and the pet loops index slots 0 to 5. The
    /// loops append, so the positions line up only when both lists start empty.
    /// </summary>
    public void SetPCEnemy(SharedUserData opponentinfo)
    {
        if (opponentinfo == null)
            return;

        m_skilltext = string.Empty;
        m_level = opponentinfo.Level;
        m_grade = 1;
        m_name = opponentinfo.Name;
        m_subgrade = DS_ServerClient.MonsterSubgrade.COMMON;
        m_boss = true;
        m_UniqueID = opponentinfo.UserId;
        foreach (var itemdata in opponentinfo.EquippedItemList) {
            if (itemdata == null){
                m_EquipItem.Add(null);
                continue;
            }
            ItemData equipitem = ItemData.CreateItem (itemdata.TableId, itemdata.ItemUniqueId, itemdata.Level, itemdata.Exp,itemdata.Amount);
            m_EquipItem.Add(equipitem);
        }
        foreach (var petinfo in opponentinfo.PetList){
            if (petinfo == null){
                m_EquipPet.Add(null);
                continue;
            }
            PetData pet = new PetData ();
            // CreatePet fills the PetData passed by ref. The owner is set before StartDungeon, so
            // the pet is bound to this enemy when its dungeon state starts.
            PetData.CreatePet (ref pet, petinfo);
            pet.SetOwner(this);
            pet.StartDungeon();
            m_EquipPet.Add(pet);
        }
        // Items must be in place before this, since SetParameters reads m_EquipItem[0] and [1].
        // StartDungeon runs SetParameters again and then sets HP to the final maximum.
        SetParameters();
        StartDungeon();
        // The texture comes from the character id and the class of the first equipped item, so
        // EquippedItemList needs at least one entry.
        string texturepath = UserData.BattleTextureIndexToPath (opponentinfo.CharId, DSUtil.ItemID2Class(opponentinfo.EquippedItemList[0]));
     
        SetPrefab(texturepath);
        // SetPrefab wrote "Lv." plus the level; the name is appended after a space.
        m_leveltext.text += " " + m_name;
        SetAction(Action.Create,0.6f);
    }


    /// <summary>
    /// Turns a pet name and level into a PetInfo; any name not found in the Pet table gives null,
    /// which becomes an empty pet slot.
    /// </summary>
    DS_ServerClient.PetInfo SetMerceneryPet(string petname, int level)
    {
        Pet_Data pdata;
        if (!DSTableDB.Pet.rowsByNAME.TryGetValue (petname, out pdata))
            return null;
        var petinfo = new DS_ServerClient.PetInfo {
            PetTableID = (short)pdata.ID,
            Lv = (byte)level
        };
        return petinfo;
    }

    /// <summary>
    /// Same as the pet lookup, for equipment: the refine value is stored as the item's Level with
    /// Amount 1, and an unknown name gives an empty slot.
    /// </summary>
    DS_ServerClient.SharedItemData SetMerceneryEquip(string equipname, int refine)
    {
        Item_Data idata;
        if (!DSTableDB.Item.rowsByNAME.TryGetValue (equipname, out idata))
            return null;
        var itemdata = new DS_ServerClient.SharedItemData{
            TableId =(int)idata.ID,
            Amount = 1,
            Level = (short)refine
        };
        return itemdata;
    }

    /// <summary>
    /// Builds a SharedUserData from the mercenary preset, with six pet slots and six item slots in
    /// the order main, sub, chest, leg, then two accessories at refine 0. It then fills the lists
    /// the same way SetPCEnemy does, but creates pets from table id and level. Unlike SetPCEnemy,
    /// this sets no texture or UI, and it reads the dialogue, grade and subgrade from the mercenary
    /// row.
    /// </summary>
    public void SetMecernaryEnemyData(Mercenary_Data mercenary, Preset_Data preset, int dialogid)
    {
        SharedUserData opponentinfo = new SharedUserData();
        opponentinfo.Name = DSUtil.OutputString( mercenary.STRING_NAME, StringTableType.NORMAL );
        opponentinfo.Level = (short)preset.PC_LEVEL;

        opponentinfo.PetList = new DS_ServerClient.PetInfo[6];
        opponentinfo.PetList[0] = SetMerceneryPet (preset.PET[0],(int)preset.PET1_LEVEL);
        opponentinfo.PetList[1] = SetMerceneryPet (preset.PET[1],(int)preset.PET2_LEVEL);
        opponentinfo.PetList[2] = SetMerceneryPet (preset.PET[2],(int)preset.PET3_LEVEL);
        opponentinfo.PetList[3] = SetMerceneryPet (preset.PET[3],(int)preset.PET4_LEVEL);
        opponentinfo.PetList[4] = SetMerceneryPet (preset.PET[4],(int)preset.PET5_LEVEL);
        opponentinfo.PetList[5] = SetMerceneryPet (preset.PET[5],(int)preset.PET6_LEVEL);


        opponentinfo.EquippedItemList = new DS_ServerClient.SharedItemData[6] ;
        opponentinfo.EquippedItemList[0] = SetMerceneryEquip (preset.MAIN,(int)preset.MAIN_REFINE);
        opponentinfo.EquippedItemList[1] = SetMerceneryEquip (preset.SUB,(int)preset.SUB_REFINE);
        opponentinfo.EquippedItemList[2] = SetMerceneryEquip (preset.CHEST,(int)preset.CHEST_REFINE);
        opponentinfo.EquippedItemList[3] = SetMerceneryEquip (preset.LEG,(int)preset.LEG_REFINE);
        opponentinfo.EquippedItemList[4] = SetMerceneryEquip (preset.ACC[0],0);
        opponentinfo.EquippedItemList[5] = SetMerceneryEquip (preset.ACC[1],0);

        // Unlike the TryGetValue lookups, this indexer has no fallback for a voice set name that
        // is not in the table.
        m_voiceset = DSTableDB.Voice_Set.rowsByNAME[mercenary.VOICE_SET];
        m_skilltext = string.Empty;
        m_level = opponentinfo.Level;
        m_grade = mercenary.GRADE;
        m_name = opponentinfo.Name;
        m_subgrade =  DSUtil.ParseEnum<DS_ServerClient.MonsterSubgrade>(mercenary.SUB_GRADE );
        // A dialogue id that is not in the table leaves no dialogue, instead of failing.
        if (!DSTableDB.Monster_Dialogue_Group.rowsByID.TryGetValue(dialogid, out m_dialogdata))
            m_dialogdata = null;
        m_boss = mercenary.BOSS>0;
        m_UniqueID = 0;
        foreach (var itemdata in opponentinfo.EquippedItemList) {
            if (itemdata == null){
                m_EquipItem.Add(null);
                continue;
            }
            ItemData equipitem = ItemData.CreateItem (itemdata.TableId, itemdata.ItemUniqueId, itemdata.Level, itemdata.Exp,itemdata.Amount);
            m_EquipItem.Add(equipitem);
        }
        foreach (var petinfo in opponentinfo.PetList){
            if (petinfo == null){
                m_EquipPet.Add(null);
                continue;
            }
            PetData pet = PetData.Create (petinfo.PetTableID,petinfo.Lv);
            pet.SetOwner(this);
            pet.StartDungeon();
            m_EquipPet.Add(pet);
        }
        SetParameters();
        StartDungeon();
    }

    /// <summary>
    /// Runs the data setup, then builds the visuals from the mercenary's own texture name, in the
    /// same order as SetPCEnemy.
    /// </summary>
    public void SetMecernaryEnemy(Mercenary_Data mercenary, Preset_Data preset, int dialogid)
    {
        SetMecernaryEnemyData (mercenary, preset, dialogid);
        SetPrefab(mercenary.TEXTURE);
        m_leveltext.text += " " + m_name;
        SetAction(Action.Create,0.6f);
    }

    /// <summary>
    /// Prepares a fresh fight: DP starts at 0 of 1000, which is the level CheckDPSkill needs. Buffs
    /// are cleared before SetParameters, so UpdateParameters does not re-apply old buffs. HP is
    /// then set to the maximum after equipment, pets and passives.
    /// </summary>
    public override void StartDungeon()
    {
        m_dp = 0;
        m_dpmax = 1000;
        ClearBuffs();
        //update parameter
        SetParameters();
        m_hp = m_adjustedstat.m_maxhp;

        foreach (PetData p in this.EquipPet)
        {
            if (p != null)
                p.StartDungeon();
        }
        UpdatePetSet();
    }

    public override void SetParameters()
    {
        // The level must exist in PC_Stat. The HP set here is only the base value; StartDungeon
        // replaces it with the adjusted maximum.
        PC_Stat_Data baseStat = DSTableDB.PC_Stat.rowsByLEVEL[(int)m_level];
        m_basestat.m_maxhp = m_hp = baseStat.HP;
        m_basestat.m_atk = baseStat.ATK;
        m_basestat.m_def = baseStat.DEF;
        m_basestat.m_defrate = 0;
        m_basestat.m_accuracy = baseStat.ACCURACY;
        m_basestat.m_evade = baseStat.EVADE;
        m_basestat.m_block = baseStat.BLK;
        m_basestat.m_dr = baseStat.DR;
        m_basestat.m_cdef = 0;

        m_hp_regen = baseStat.HP_REGEN;

        m_evaderate = 0.3f;

        m_classdominant = true;
        m_classrecessive = true;

        // Requires at least two item slots. A non-weapon in slot 1, such as a shield, is dropped
        // as the sub weapon but stays in m_EquipItem, where GetShield still finds it.
        m_mainweapon = m_EquipItem[0];
        m_subweapon = m_EquipItem[1];

        //
        if (m_subweapon != null)
        {
            if (!m_subweapon.IsWeapon)
                m_subweapon = null;
        }

        // Without a main weapon, the main turn count defaults to 2. Range(0, n) gives 0 to n-1, so
        // the first countdown is 1 to n: ATKTurn 3 gives 1, 2 or 3. The sub countdown changes only
        // when a sub weapon exists.
        m_basestat.m_mainturn = 2;
        m_basestat.m_subturn = 0;
        if (m_mainweapon != null) m_basestat.m_mainturn = m_mainweapon.m_ATKTurn;
        m_mainremain = UnityEngine.Random.Range(0, (int)m_basestat.m_mainturn) + 1;
        if (m_subweapon != null)
        {
            m_basestat.m_subturn = m_subweapon.m_ATKTurn;
            m_subremain = UnityEngine.Random.Range(0, (int)m_basestat.m_subturn) + 1;
        }

        UpdateEquip();

        UpdatePetSet();
    }

    /// <summary>
    /// m_equipstat keeps the stats after equipment, pets and passives, so UpdateParameters can
    /// re-apply buffs from it without stacking equipment twice.
    /// </summary>
    public override void UpdateEquip()
    {
        m_adjustedstat = m_basestat;
        ApplyEquip(ref m_adjustedstat);
        ApplyPet(ref m_adjustedstat);
        ApplyPassive(ref m_adjustedstat);
        //
        m_equipstat = m_adjustedstat;
        UpdateParameters();
    }

    /// <summary>
    /// Rebuilds the buffed stats from the m_equipstat snapshot, copies them into m_defencestat for
    /// defence, and clamps current HP if a buff lowered the maximum.
    /// </summary>
    public override void UpdateParameters()
    {
        m_adjustedstat = m_equipstat;
        ApplyBuff(ref m_adjustedstat, false);
        ApplyBuff(ref m_adjustedstat, true);

        m_defencestat = m_adjustedstat;
        if (m_hp > m_adjustedstat.m_maxhp)
            m_hp = m_adjustedstat.m_maxhp;
        string atk, acc;
        atk = m_adjustedstat.m_atk.ToString();
        acc = m_adjustedstat.m_accuracy.ToString();
        if (this.m_mainweapon != null && this.m_subweapon != null)
        {
            atk += "(" + m_mainweapon.m_ATK + "/" + m_subweapon.m_ATK + ")";
            acc += "(" + m_mainweapon.m_ACC + "/" + m_subweapon.m_ACC + ")";
        }
        else if (this.m_mainweapon != null || this.m_subweapon != null)
        {
            atk += "(" + ((m_mainweapon != null) ? m_mainweapon.m_ATK : m_subweapon.m_ATK) + ")";
            acc += "(" + ((m_mainweapon != null) ? m_mainweapon.m_ACC : m_subweapon.m_ACC) + ")";
        }
        // The enemy's class follows the main weapon and falls back to WAR when there is none; DP
        // gain and DP-skill choice use this class.
        if (m_mainweapon != null) m_class = m_mainweapon.m_class;
        else m_class = PetClass.WAR;
    }

    /// <summary>
    /// Counters only after the prologue tutorial flag is set and while this enemy is not stunned or
    /// asleep. The first pet in slot order 0 to 5 whose own CheckCounter passes takes the counter.
    /// m_counterattack is set first, so PrepareToUseSkill queues everything on queue 0. Needs at
    /// least six pet slots.
    /// </summary>
    public override bool CheckCounter()
    {
        if (PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE) == false)
            return false;
        if (IsStunOrSleep)
            return false;

        int eidx = EnemyLayer.Instance.GetIndex(this);
        for (int i = 0; i < 6; ++i)
        {
            PetData pet = m_EquipPet[i];
            if (pet == null)
                continue;
            if (pet.CheckCounter() == false)
                continue;
            // 
            m_counterattack = true;
			DungeonBattle.Instance.AddBattleMsg(0, BattleMsg.EnemyCounter, EnemyLayer.Instance.GetIndex(this));
			PrepareToUseSkill( eidx, i );
            UIDungeon.SetEnemyPetUI(i, false, true);
            SetLight(true);

            return true;
        }
        m_counterattack = false;
        return false;
    }

    /// <summary>
    /// Puts every pet back on its default active skill, which ends any chain in progress, and
    /// clears the counter flag.
    /// </summary>
    public void ChainCounterSkillEnd()
    {
        foreach (PetData pet in m_EquipPet)
        {
            if (pet != null)
                pet.m_currentactiveskill = pet.m_defaultactiveskill;
        }
        m_counterattack = false;
    }
	
	/// <summary>
	/// Queues the melee sequence on queue 0 for a counter and on queue 1 otherwise. The weapon for
	/// the current phase may roll a second EnemyMelee after a delay. The counter flag is cleared at
	/// the end, so the next action goes back to queue 1.
	/// </summary>
	protected override void PreMeleeAttack()
	{
		int eidx = EnemyLayer.Instance.GetIndex(this);
        DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyAtkFX, eidx, 0);
        DungeonBattle.Instance.WaitReady(m_counterattack ? 0 : 1);
        DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyMelee,eidx);
        ItemData itemdata = null ;
        if( m_phase == PlayerPhase.MainWeapon && m_mainweapon != null)
            itemdata = m_mainweapon ;
        else if( m_phase == PlayerPhase.SubWeapon && m_subweapon != null)
            itemdata = m_subweapon ;
        if( itemdata != null && DSUtil.CheckDice(100,(int)itemdata.m_DoubleATKRate))
        {	// 아직 공격 받기 전에 더블어택이니... 엇... 기본 공격에서만 더블 해준다.
            DungeonBattle.Instance.DelayMsg(m_counterattack ? 0 : 1,BattleConstValue.DoubleAttackInterval);
            DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyMelee,eidx,1);
        }
        DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyAfterAttack, eidx);
		//
		if(m_counterattack) DungeonBattle.Instance.WaitReady(0);
		//
		m_counterattack = false;
	}
	
    /// <summary>
    /// Passes m_equipstat, the stats before buffs. In the main phase the call runs even if there is
    /// no main weapon, while the sub phase needs a sub weapon.
    /// </summary>
    public override void MeleeAttack()
    {
        //sub
        if (m_phase == PlayerPhase.SubWeapon && m_subweapon != null)
        {
            MeleeAttack(PlayerData.Instance, m_equipstat, m_subweapon);
        }
        else if (m_phase == PlayerPhase.MainWeapon)
        {
            MeleeAttack(PlayerData.Instance, m_equipstat, m_mainweapon);
        }
    }

    /// <summary>
    /// Builds a stat with only attack and accuracy. Example: equip atk 100 with a main weapon of
    /// ATK 20, Min 10, Max 30 and ATKTurn 2 gives (100 + 20 + 20) / 2 = 70. A sub weapon with ATK
    /// 10, Min 4, Max 8, ATKTurn 2 and DualWieldRate 50 adds (10 + 6) / 2 * 50 / 100 = 4, for 74 in
    /// total. With no main weapon, the equip attack is halved.
    /// </summary>
    protected override void SkillAttack()
    {
        SkillInfo info = this.m_EquipPet[this.m_skilltouseindex].m_currentactiveskill;

        UnitBase use_stat = new UnitBase();
        UnitBase sub_stat = new UnitBase();
        UnitBase main_stat = m_equipstat;
        bool main_use = true;
        bool sub_use = false;
        if (m_subweapon != null && m_subweapon.IsWeapon)
            sub_use = true;
        if (m_mainweapon != null)
        {
            if (main_use)
            {
                main_stat.m_atk += m_mainweapon.m_ATK + Mathf.FloorToInt((m_mainweapon.m_MinATK + m_mainweapon.m_MaxATK) / 2.0f);
                main_stat.m_atk = Mathf.FloorToInt((float)main_stat.m_atk / m_mainweapon.m_ATKTurn);
            }
            // When a sub weapon is used, each weapon adds half of its accuracy.
            main_stat.m_accuracy += m_mainweapon.m_ACC / (sub_use ? 2 : 1);
        }
        else if (main_use)
            main_stat.m_atk = Mathf.FloorToInt(main_stat.m_atk / 2.0f);

        if (sub_use)
        {
            if (main_use)
            {
                sub_stat.m_atk = m_subweapon.m_ATK + Mathf.FloorToInt((m_subweapon.m_MinATK + m_subweapon.m_MaxATK) / 2.0f);
                sub_stat.m_atk = Mathf.FloorToInt((float)sub_stat.m_atk / m_subweapon.m_ATKTurn * m_subweapon.DualWieldRate / 100.0f);
            }
            sub_stat.m_accuracy = m_subweapon.m_ACC / 2;
        }
        if (main_use)
            use_stat.m_atk = main_stat.m_atk + sub_stat.m_atk;
        use_stat.m_accuracy = main_stat.m_accuracy + sub_stat.m_accuracy;

        // use_stat starts as a new UnitBase, so buffs apply to just the attack and accuracy set
        // above.
        ApplyBuff(ref use_stat, false);

        bool bAttacked = false;
        // Own-side single target: m_targetindex picks an ally enemy, and otherwise the target is
        // this enemy.
        if ((int)info.m_skilldata.TARGET == (int)SkillTaget.SELF_SINGLE)
        {
            // A counter skill's defence gains go into m_defencestat until the next
            // UpdateParameters. Defence, block, DR and cdef are added together, while evade takes
            // the larger value.
            if (info.m_skilldata.SKILL_TYPE == SkillType.COUNTER)
            {
                ApplyBuff(ref use_stat, true);
                // 카운터 스킬인 경우, 카운터 스킬의 이펙트만 방어력에 적용해준다.
                BuffInfo d_buff = new BuffInfo(info, use_stat, use_stat, this);
                d_buff.ApplyBuff(ref use_stat, false);
                d_buff.ApplyBuff(ref use_stat, true);

                m_defencestat.m_def += use_stat.m_def;
                m_defencestat.m_evade = (int)Mathf.Max(m_defencestat.m_evade, use_stat.m_evade);
                m_defencestat.m_block += use_stat.m_block;
                m_defencestat.m_dr += use_stat.m_dr;
                m_defencestat.m_cdef += use_stat.m_cdef;
            }

            bAttacked = true;
            Unit target = (this as Unit);
            if (m_targetindex > -1)
                target = EnemyLayer.Instance.GetEnemy(m_targetindex);
            if (target != null && target.IsDead == false)
                SkillAttack(target, use_stat, info);
        }
        else if ((int)info.m_skilldata.TARGET == (int)SkillTaget.SELF_AREA)
        {
            // Hits every living enemy on this side, by EnemyLayer index.
            bAttacked = true;
            for (int idx = 0; idx < EnemyLayer.Instance.EnemyCount; ++idx)
            {
                Enemy enemy = EnemyLayer.Instance.GetEnemy(idx);
                if (enemy.IsDead == true)
                    continue;
                SkillAttack(enemy, use_stat, info);
            }
        }
        else if ((int)info.m_skilldata.TARGET == (int)SkillTaget.TARGET_SINGLE)
        {
            // 개인일때
			bAttacked = SkillAttack(PlayerData.Instance, use_stat, info);
        }
        else if ((int)info.m_skilldata.TARGET == (int)SkillTaget.TARGET_AREA)
        {
            // Hits living party members and then the player; bAttacked is true if any hit lands.
            foreach (PartyMember p in DungeonManager.Instance.m_partymember)
            {
                if (p.IsDead == true)
                    continue;
                if (SkillAttack(p, use_stat, info) == true)
                    bAttacked = true;
            }
            if (SkillAttack(PlayerData.Instance, use_stat, info) == true)
                bAttacked = true;
        }

        bool bChainSkill = false;
        // A chain follows only after a hit, with m_chainrate rolled out of 1000. Swapping the
        // pet's current skill makes CheckChainSkill pick the chain step on a later action.
        if (bAttacked == true && info.m_chainskillinfo != null && info.m_chainskillinfo.IsReady == true)
        {
            if (DSUtil.CheckDice(1000, (int)info.m_chainskillinfo.m_chainrate))
            {
                m_EquipPet[m_skilltouseindex].m_currentactiveskill = info.m_chainskillinfo;
                bChainSkill = true;
            }
        }

        // Use runs after the chain choice, so it uses up the skill that just fired, not the chain
        // skill.
        info.Use();

        // Slot 3 holds the DP skill, which gives no DP; other skills gain DP from the DP_Gain row
        // for this enemy's class.
        if (this.m_EquipPet[m_skilltouseindex].m_skilllist[3] != info)
            AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[m_class.ToString()].SKILL);

        // A continuing chain keeps the swapped skill; a counter or an unchained skill resets every
        // pet to its default.
        if (m_counterattack == true || bChainSkill == false)
            ChainCounterSkillEnd();
    }
#region ShowPcEnemySkillEffect
    /// <summary>
    /// Shows a cut-in only for fire effects whose name ends in "_C". It uses the pet's "_CUT"
    /// texture for 1.0f, or else the plain pet texture for 2.0f.
    /// </summary>
    public override void ShowSkillCutIn()
    {
        if(IsDead) return;
        DSSkillTableData skilldata = m_EquipPet[m_skilltouseindex].m_currentactiveskill.m_skilldata;
        if( skilldata.FIRE_FX.Length > 2 && skilldata.FIRE_FX.Substring(skilldata.FIRE_FX.Length-2,2) == "_C" )
        {
            Texture cuttex = ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, m_EquipPet[m_skilltouseindex].Texture + "_CUT") as Texture;
            if (cuttex == null)
                EffectLayer.Instance.AddEnemyCutIn(ResourceMgr.Instance.GetCachingBundleData(ResourceType.MONSTER_IMAGE, m_EquipPet[m_skilltouseindex].Texture) as Texture, 2.0f);
            else
                EffectLayer.Instance.AddEnemyCutIn(cuttex, 1.0f);
        }
    }
    /// <summary>
    /// Places the fire effect like SkillAttack picks targets. The last branch covers both
    /// player-side target types but draws on the player only.
    /// </summary>
    public override void ShowSkillFire()
    {
        if(IsDead) return;
        DSSkillTableData skilldata = m_EquipPet[m_skilltouseindex].m_currentactiveskill.m_skilldata;
        if((int)skilldata.TARGET == (int)SkillTaget.SELF_SINGLE)
        {
            Vector2 tpos = m_center;
            if(m_targetindex>-1) tpos = EnemyLayer.Instance.GetEnemy(m_targetindex).m_center;
            EffectLayer.Instance.AddEffect(skilldata.FIRE_FX,tpos.x,tpos.y,0);
        }
        else if((int)skilldata.TARGET == (int)SkillTaget.SELF_AREA)
        {
            for(int i=0;i<EnemyLayer.Instance.EnemyCount;++i)
            {
                Enemy enemy = EnemyLayer.Instance.GetEnemy(i);
                if(enemy==null || enemy.IsDead==true) continue;
                EffectLayer.Instance.AddEffect(skilldata.FIRE_FX,enemy.m_center.x,enemy.m_center.y,0);
            }
        }
        else
        {
            Vector2 ppos = PlayerData.Instance.m_center;
            EffectLayer.Instance.AddEffect(skilldata.FIRE_FX,ppos.x,ppos.y,0);
        }
    }
#endregion

    /// <summary>
    /// Makes the pet in petindex the acting skill user and queues fire, attack and after-attack
    /// steps with waits. For a normal skill that targets the player's side, it first checks stun
    /// counters and lets the player counter. A counter plays the Counter action and waits on queue
    /// 0 first.
    /// </summary>
    void PrepareToUseSkill( int enemyindex, int petindex)
    {
        m_skilltouseindex = petindex;
        DSSkillTableData skilldata = m_EquipPet[m_skilltouseindex].m_currentactiveskill.m_skilldata;
        if(!m_counterattack)
        {
            if(skilldata.TARGET == SkillTaget.TARGET_SINGLE || skilldata.TARGET == SkillTaget.TARGET_AREA)
            {
                DungeonBattle.CheckStunCounter(m_EquipPet[m_skilltouseindex].m_currentactiveskill);
                DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.CheckPlayerCounter, enemyindex);
            }
        }
        if (m_counterattack)
        {
            SetAction(Action.Counter, 0.3f);
            DungeonBattle.Instance.WaitReady(0);
        }
        DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1,BattleMsg.EnemySkillFire, enemyindex);
        DungeonBattle.Instance.WaitReady(m_counterattack ? 0 : 1);
        DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1,BattleMsg.EnemySkillAttack, enemyindex);
        DungeonBattle.Instance.WaitReady(m_counterattack ? 0 : 1);
        if (skilldata.TARGET == SkillTaget.TARGET_SINGLE || skilldata.TARGET == SkillTaget.TARGET_AREA)
        {
            DungeonBattle.Instance.AddBattleMsg(m_counterattack ? 0 : 1, BattleMsg.EnemyAfterAttack, enemyindex);
        }
		if(m_counterattack) DungeonBattle.Instance.WaitReady(0);
		//
        UIDungeon.SetEnemyPetUI(petindex, false, true);
    }

    /// <summary>
    /// Runs only at 1000 DP or more, choosing among pets with a ready slot-3 skill. A ROG pick
    /// gives way to a later WAR or MAG, and a WAR pick gives way to a later MAG, so slots ROG, WAR,
    /// MAG end on MAG. Ties keep the lowest slot, and a first pick of any other class is never
    /// replaced.
    /// </summary>
    private bool CheckDPSkill()
    {
        int eidx = EnemyLayer.Instance.GetIndex(this);
        PetData dPetData = null;
        int petindex = 0;

        if (this.m_dp >= 1000)
        {
            for (int i = 0; i < 6; ++i)
            {
                PetData pet = m_EquipPet[i];
                if (pet == null)
                    continue;
                if (pet.m_skilllist[3] == null)
                    continue;
                if (pet.m_skilllist[3].IsReady == false)
                    continue;
                if (dPetData == null)
                {
                    dPetData = pet;
                    petindex = i;
                }
                else
                {
                    if (dPetData.m_class == PetClass.ROG)
                    {
                        if (pet.m_class == PetClass.WAR || pet.m_class == PetClass.MAG)
                        {
                            dPetData = pet;
                            petindex = i;
                        }
                    }
                    else if (dPetData.m_class == PetClass.WAR)
                    {
                        if (pet.m_class == PetClass.MAG)
                        {
                            dPetData = pet;
                            petindex = i;
                        }
                    }
                }
            }
        }

        if (dPetData != null)
        {
            // The DP skill must become the current skill before PrepareToUseSkill reads it; DP is
            // used up only after it is queued.
            dPetData.m_currentactiveskill = dPetData.m_skilllist[3];
            PrepareToUseSkill( eidx, petindex);
            UIDungeon.SetEnemyPetUI(petindex, true, true);

            ConsumeDp();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Picks the first pet, in slot order, whose current skill is ready. A heal is skipped when HP
    /// is above half and the heal exceeds the missing HP: at 600 of 1000 HP, 400 is missing, so a
    /// 500 heal waits and a 300 heal fires. Self-target buffs are skipped unless
    /// CheckAIBuffOverwritable allows them.
    /// </summary>
    private bool CheckActiveSkill()
    {
        int eidx = EnemyLayer.Instance.GetIndex(this);
        for (int i = 0; i < 6; ++i)
        {
            PetData pet = m_EquipPet[i];
            if (pet == null) continue;
            if (pet.m_currentactiveskill != null && pet.m_currentactiveskill.IsReady)
            {
                if (pet.m_currentactiveskill.IsContainHeal)
                {
                    int maxhp = (int)this.m_adjustedstat.m_maxhp;
                    int hp = (int)this.m_hp;
                    if (hp * 2 > maxhp && pet.m_currentactiveskill.CalculateHeal(maxhp) > maxhp - hp)
                        continue;
                }
                if (pet.m_currentactiveskill.IsSelfTarget && !CheckAIBuffOverwritable(pet.m_currentactiveskill.m_skilldata))
                    continue;
                PrepareToUseSkill(eidx, i);
                UIDungeon.SetEnemyPetUI(i, false, true);
                return true;
            }
        }
        return false;
    }
    private bool CheckChainSkill()  // 체인 단계가 있는 스킬인지 확인함
    {
        int eidx = EnemyLayer.Instance.GetIndex(this);
        for (int i = 0; i < 6; ++i)
        {
            PetData pet = m_EquipPet[i];
            if (pet != null && pet.m_currentactiveskill != null && pet.m_currentactiveskill.IsReady
                && pet.m_currentactiveskill.m_skilldata.SKILL_TYPE == SkillType.CHAIN)
            {
                if (pet.m_currentactiveskill.IsContainHeal)
                {
                    int maxhp = (int)this.m_adjustedstat.m_maxhp;
                    int hp = (int)this.m_hp;
                    if (hp * 2 > maxhp && pet.m_currentactiveskill.CalculateHeal(maxhp) > maxhp - hp)
                        continue;
                }
                if (pet.m_currentactiveskill.IsSelfTarget && !CheckAIBuffOverwritable(pet.m_currentactiveskill.m_skilldata))
                    continue;
                PrepareToUseSkill(eidx, i);
                UIDungeon.SetEnemyPetUI(i, false, true);
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// The first check that queues a skill ends the search, so chain steps come before DP skills
    /// and DP skills before ordinary active skills.
    /// </summary>
    private bool CheckPet()
    {
        if (CheckChainSkill())
            return true;
        if (CheckDPSkill())
            return true;
        if (CheckActiveSkill())
            return true;
        return false;
    }

    /// <summary>
    /// Matches by reference and returns -1 when the pet is in no slot.
    /// </summary>
    int GetPetIndex(PetData petdata)
    {
        for (int i = 0; i < m_EquipPet.Count; ++i)
        {
            if (m_EquipPet[i] == petdata)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Returns true when an action was queued and false after ending the turn. Pet skills come
    /// first. The weapon phases then move from CheckMainWeapon to MainWeapon, or from
    /// CheckSubWeapon to SubWeapon, only when that weapon's remaining count is 0; this method reads
    /// the counters but never changes them.
    /// </summary>
    public override bool Attack()
    {
        if (IsDead == false && IsStunOrSleep == false && PlayerData.Instance.IsContain(SkillEffectName.SLEEP) == false && PlayerData.Instance.IsDead == false)
        {
            //
            int eidx = EnemyLayer.Instance.GetIndex(this);
            UIDungeon.UpdateEnemyPetUI(false, false);
            // 스킬은 웨폰 보다 우선순위를 높임.
            if (CheckPet())
            {
                return true;
            }
            // main attack
            if (m_phase == PlayerPhase.CheckMainWeapon && m_mainremain == 0)
            {
                m_phase = PlayerPhase.MainWeapon;
                if (m_mainweapon != null)
                {
                    SkillInfo weaponinfo = new SkillInfo(m_mainweapon.ProcSkillName);
                    DungeonBattle.CheckStunCounter(weaponinfo);
                }
                // Weapon attacks queue on queue 1, because a weapon turn is never a counter.
                DungeonBattle.Instance.AddBattleMsg(1,BattleMsg.CheckPlayerCounter,eidx);
                DungeonBattle.Instance.AddBattleMsg(1, BattleMsg.EnemyJump, eidx);
                DungeonBattle.Instance.WaitReady(1);
                UIDungeon.SetPVPEnemyUI(m_mainweapon);
                return true;
            }
            else if (m_phase == PlayerPhase.CheckSubWeapon && m_subweapon != null && m_subremain == 0)
            {
                m_phase = PlayerPhase.SubWeapon;
                if (m_subweapon != null)
                {
                    SkillInfo weaponinfo = new SkillInfo(m_subweapon.ProcSkillName);
                    DungeonBattle.CheckStunCounter(weaponinfo);
                }
                DungeonBattle.Instance.AddBattleMsg(1,BattleMsg.CheckPlayerCounter,eidx);
                DungeonBattle.Instance.AddBattleMsg(1, BattleMsg.EnemyJump, eidx);
                DungeonBattle.Instance.WaitReady(1);
                UIDungeon.SetPVPEnemyUI(m_subweapon);
                return true;
            }
            else if (m_phase == PlayerPhase.MainWeapon && m_subweapon != null && m_subremain == 0)
            {	// 두무기 계속 사용
                // Range(0, 100) gives 0 to 99, so DualWieldRate 30 switches to the sub weapon 30%
                // of the time; true is returned either way, without queueing anything.
                if (UnityEngine.Random.Range(0, 100) < (int)m_subweapon.DualWieldRate)
                {
                    m_phase = PlayerPhase.SubWeapon;
                }
                return true;
            }
        }
        // Also reached when this enemy is dead, stunned or asleep, or when the player is asleep or
        // dead.
        EndTurn();
        m_turnend = true;
        return false;
    }
	

    /// <summary>
    /// In arena mode, records a result for the duel opponent with true, then plays the player's win
    /// voice.
    /// </summary>
    protected override void Die()
    {
		if(DungeonManager.Instance.IsArena)
		{
			DungeonManager.Instance.m_arenaresult.AddResult( DungeonManager.Instance.m_duelopponent , true );
		}
        PlayerData.Instance.PlayVoice(VoiceType.BattleWin);
    }

    /// <summary>
    /// A stunned or sleeping enemy blocks nothing. Otherwise, block and DR come from m_defencestat,
    /// which includes counter-skill gains, and the first shield in slot order is returned; index is
    /// always -1.
    /// </summary>
    public override ItemData GetShield(int level, out int blk, out int dr, out int index)
    {
        // 이번에는 방패를 리턴한다.
        index = -1;

        if (IsStunOrSleep)
        {
            blk = 0; // not shield
            dr = 0; // not shield
            return null;
        }
        blk = (int)m_defencestat.m_block;
        dr = (int)m_defencestat.m_dr;
        foreach (ItemData equip in EquipItem)
        {
            if (equip != null)
            {
                if (equip.IsShield)
                    return equip;
            }
        }
        return null;
    }

    public override UnitType  GetUnitType {
        get { return UnitType.PCEnemy;}
    
    }
}
