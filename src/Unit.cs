/*
 * Holds the combat state and rules for one battle unit: hit points, DP, weapon wait counters,
 * equipped items and pets, the active buff list, and the pet set bonus. MeleeAttack and
 * SkillAttack run on the attacker and change the target. Each one rolls an outcome, builds damage
 * from the attack, class, buff, defence and pet-set multipliers, then calls the target's virtual
 * AttackedByMelee or AttackedBySkill hooks, voice lines, DP gain and battle texts. Buffs enter
 * through AddBuff and leave through CheckDeleteBuff, DeleteBuff or ClearBuffs. Reference-counted
 * status icons and effects, and the turn counters, follow those changes. The turn flow is
 * StartTurn (decrement counters, tick and expire buffs), then the actions, then EndTurn (refill
 * spent counters).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base class for player, party member and enemy units. Subclasses supply GetUnitType, stat
/// recalculation (SetParameters, UpdateParameters), damage presentation and UI hooks. The default
/// GetUnitType returns None, so type-gated branches such as pet sets and DP gain do nothing unless
/// a subclass overrides it.
/// </summary>
public class Unit : MonoBehaviour
{
    public string m_name;
    /// <summary>
    /// Indexed as six fixed slots by ApplyEquip. The constructor argument only sets capacity, so
    /// callers must fill six entries (null for empty) before those loops run.
    /// </summary>
    protected List<ItemData> m_EquipItem = new List<ItemData>(6);
    /// <summary>
    /// Slot 0 is the leader pet and slots 1–5 are support pets. UpdatePetSet and CancelChainExcept
    /// index six entries directly, so the list must hold at least six elements, using nulls for
    /// empty slots.
    /// </summary>
    protected List<PetData> m_EquipPet = new List<PetData>(6);
    public Vector2 m_center;
    public Voice_Set_Data m_voiceset;
    /// <summary>
    /// Stat layers. m_equipstat is the baseline that DEFBUFF and DEFDEBUFF handling rebuilds
    /// m_adjustedstat from. m_defencestat is what attackers read for defence. Each attack copies
    /// m_adjustedstat back into m_defencestat afterwards.
    /// </summary>
    public UnitBase m_basestat;
    public UnitBase m_equipstat;
    public UnitBase m_adjustedstat;
    public UnitBase m_defencestat;
    public DSFloat m_evaderate = 0.3f;
    /// <summary>
    /// Damage multiplier for a DefenceAttack result that has no shield rate; 0.85 leaves 85% of the
    /// damage.
    /// </summary>
    public DSFloat m_defencerate = 0.85f;
    public bool m_turnend;
    public bool m_counterattack;
    public ItemData m_mainweapon;
    public ItemData m_subweapon;

    public PlayerPhase m_phase;
    public Transform m_statusiconroot;
    public Transform m_statusfxroot;

    public Pet_Set_Data m_petsetdata;

    /// <summary>
    /// Assigning zero or less makes IsDead and the default IsNontarget report true.
    /// </summary>
    public DSInt m_hp { get; set; }           // 現在のHP
    public DSInt m_mainremain { get; set; }   // メイン武器の待機ターン残り
    public DSInt m_subremain { get; set; }    // サブ武器の待機ターン残り
    public DSInt m_hp_regen { get; set; }     // 回復スキルで回復するHP量
    public DSInt m_abnormalresist { get; set; } // 状態異常抵抗力
    public DSInt m_dp { get; set; }            // 現在のDP
    public DSInt m_dpmax { get; set; }         // MAXのDP
    public DSInt m_dpskillbonus { get; set; }  // スキル使用による増加のDP
    public virtual DSInt m_level { get; set; }         // レベル
    public DSInt m_grade { get; set; }         // 課金 ver.4.1以降
    public DSBool m_classdominant { get; set; }    // ver.4.1以降 フェアリーの支援補正
    public DSBool m_classrecessive { get; set; }   // ver.4.1以降 フェアリーの支援補正
    public DSInt m_remainpurify { get; set; }  // 浄化可能残り回数
    public DS_ServerClient.PetClass m_class { get; set; }
    public DS_ServerClient.Gender m_gender { get; set; }
    /// <summary>
    /// Exposes the live lists for mutation; EquipItem and EquipPet below wrap the same lists
    /// read-only.
    /// </summary>
    public List<ItemData> equipitemlist { get { return m_EquipItem; } }
    public List<PetData> equippetlist { get { return m_EquipPet; } }
    public IList<ItemData> EquipItem { get { return m_EquipItem.AsReadOnly(); } }
    public IList<PetData> EquipPet { get { return m_EquipPet.AsReadOnly(); } }

    /// <summary>
    /// Default for units with no shield: no block, no damage reduction, and index -1 as the "none"
    /// marker. Subclasses override it to report a real shield.
    /// </summary>
    public virtual ItemData GetShield(int level, out int blk, out int dr, out int index)
    {
        blk = 0;
        dr = 0;
        index = -1;
        return null;
    }

    /// <summary>
    /// True if any of the first five supplied pets belongs to setgroup with grade at least the
    /// given grade. Null slots are skipped, and the array must have at least five elements.
    /// </summary>
    public static bool CheckCurrentGroup2(string setgroup, int grade, PetData[] equippedlist)
    {
        for (var n = 0; n < 5; ++n)
        {
            if (equippedlist[n] == null) continue;
            if (equippedlist[n].m_tabledata.SET_GROUP == setgroup && (int)equippedlist[n].m_grade >= grade)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the support requirements of a pet set row: PET_GROUP and PET_GRADE entries 1–5, with
    /// "0" meaning the slot has no requirement. Every listed group must be matched. One equipped
    /// pet can satisfy several identical requirements, because each requirement scans the whole
    /// array on its own.
    /// </summary>
    public static bool CheckCurrentGroup(Pet_Set_Data petsetdata, PetData[] equippedlist)
    {
        for (var index = 1; index < 6; ++index)
        {
            if (petsetdata.PET_GROUP[index] == "0")
                continue;
            if (!Unit.CheckCurrentGroup2(petsetdata.PET_GROUP[index], (int)petsetdata.PET_GRADE[index], equippedlist))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Recomputes which pet set is active from the current pet slots. The set is cleared first, so
    /// non-player units and units with no leader end up with none. Only the first table row (in the
    /// table's enumeration order) whose leader group and grade match, and whose support
    /// requirements all pass, is applied.
    /// </summary>
    public void UpdatePetSet()
    {
        this.m_petsetdata = (Pet_Set_Data)null;

        if (this.GetUnitType != UnitType.Player && this.GetUnitType != UnitType.PCEnemy)
            return;

        // Leader is slot 0; slots 1–5 are copied into a five-element array for CheckCurrentGroup.
        var leader = this.EquipPet[0];
        var list = new PetData[5];
        for (var n = 0; n < 5; ++n)
        {
            list[n] = this.EquipPet[n + 1];
        }

        if (leader != null)
        {
            foreach (var keyValuePair in DSTableDB.Pet_Set.rowsByID)
            {
                // Entry 0 of the row is the leader requirement: same SET_GROUP and at least the
                // given grade, e.g. a grade 3 leader meets a row requiring grade 2 or 3.
                if (keyValuePair.Value.PET_GROUP[0] == leader.m_tabledata.SET_GROUP && (int)leader.m_grade >= (int)keyValuePair.Value.PET_GRADE[0])
                {
                    if (Unit.CheckCurrentGroup(keyValuePair.Value, list))
                    {
                        this.m_petsetdata = keyValuePair.Value;
                        this.ReplacePetSetSkill();
                        return;
                    }
                }
            }
            // Reached only when no row matched, so the leader's skills replaced by an earlier set
            // are put back.
            leader.RestorePetSetSkill();
        }
    }

    /// <summary>
    /// Applies the active set's skill swap to the leader pet and raises the DP cap. It does nothing
    /// in user battles, or when no set or no leader exists.
    /// </summary>
    public void ReplacePetSetSkill()
    {
        if (DungeonManager.Instance.IsUserBattle)
            return;

        if (this.m_petsetdata != null)
        {
            var leader = this.EquipPet[0];
            if (leader != null)
            {
                if (this.m_petsetdata.REPLACE_SKILL_SLOT == "LEADER")
                    leader.ReplaceSkill(7, this.m_petsetdata.REPLACE_SKILL_GROUP);
                else if (this.m_petsetdata.REPLACE_SKILL_SLOT == "CLASS1")
                    leader.ReplaceSkill(3, this.m_petsetdata.REPLACE_SKILL_GROUP);

                // MAX_DF above 100 is scaled by ten into the DP cap, e.g. 120 gives m_dpmax 1200
                // instead of the 1000 set in StartDungeon.
                if ((int)this.m_petsetdata.MAX_DF > 100)
                {
                    this.m_dpmax = (DSInt)((int)this.m_petsetdata.MAX_DF * 10);
                }
            }
        }
    }

    /// <summary>
    /// Resolves class buffs into an extra damage reduction fraction and possibly a forced outcome.
    /// IRONWALL on the target gives a reduction. FLASH on the target rolls a dodge and sets
    /// EvadeAttack or NormalAttack. Without FLASH, the attacker's HITTHEMARK2 or HITTHEMARK can
    /// remove or lower IRONWALL. battleevent stays None when no FLASH is present.
    /// </summary>
    private float CheckClassSkill(int skilltier, Unit target, out BattleEvent battleevent)
    {
        battleevent = BattleEvent.None;
        float ratemultiplier = 0.0f;

        BuffEffectInfo buff1 = target.GetBuffEffect(SkillEffectName.IRONWALL);
        BuffEffectInfo buff2 = this.GetBuffEffect(SkillEffectName.HITTHEMARK);
        BuffEffectInfo buff3 = target.GetBuffEffect(SkillEffectName.FLASH);
        BuffEffectInfo buff4 = this.GetBuffEffect(SkillEffectName.HITTHEMARK2);

        if (buff1 != null)
        {
            // Reduction is param/100 minus 0.2 for each tier the attacker is above the buff,
            // floored at zero for the tier term only. Example: param 50, attacker tier 3, buff
            // tier 1 gives 0.5 − 0.4 = 0.1, so 10% less damage.
            ratemultiplier = (int)buff1.m_effect.m_param[0] / 100f - Mathf.Max((float)(skilltier - (int)buff1.m_buffinfo.m_skillinfo.m_tier) * 0.2f, 0.0f);
        }

        if (buff3 != null)
        {
            int ratio = (int)buff3.m_effect.m_param[0];
            // Monsters use their grade as the tier. Each grade or tier above the FLASH buff's tier
            // cuts the dodge chance by 20 points, e.g. ratio 60, grade 4 against tier 2 leaves 20,
            // so a 20% dodge.
            if (this.GetUnitType == UnitType.MonsterEnemy)
            {
                ratio -= Mathf.Max(((int)this.m_grade - (int)buff3.m_buffinfo.m_skillinfo.m_tier) * 20, 0);
            }
            else
            {
                ratio -= Mathf.Max((skilltier - (int)buff3.m_buffinfo.m_skillinfo.m_tier) * 20, 0);
            }
            if (UnityEngine.Random.Range(0, 100) < ratio)
                battleevent = BattleEvent.EvadeAttack;
            else
                battleevent = BattleEvent.NormalAttack;
        }
        else if (buff1 != null)
        {
            // A HITTHEMARK2 of equal or higher tier strips IRONWALL from the target and cancels
            // its reduction for this hit.
            if (buff4 != null && (int)buff4.m_buffinfo.m_skillinfo.m_tier >= (int)buff1.m_buffinfo.m_skillinfo.m_tier)
            {
                target.DeleteBuff(SkillEffectName.IRONWALL);
                ratemultiplier = 0.0f;
            }

            if (buff2 != null)
            {
                // With HITTHEMARK present, the reduction is recalculated from both buffs and then
                // raised by 0.2 for each tier IRONWALL is above HITTHEMARK, floored at zero.
                ratemultiplier = Mathf.Max((int)buff1.m_effect.m_param[0] / 100f - (int)buff2.m_effect.m_param[0], 0.0f);
                ratemultiplier = Mathf.Max(ratemultiplier + ((int)buff1.m_buffinfo.m_skillinfo.m_tier - (int)buff2.m_buffinfo.m_skillinfo.m_tier) * 0.2f, 0.0f);
            }
        }

        return ratemultiplier;
    }

    /// <summary>
    /// Guard break chance out of 1000 from the main weapon; zero without one. MeleeAttack compares
    /// it against Random.Range(0, 1000), so 50 means a 5% chance.
    /// </summary>
    public virtual int GetItemGuardBreak()
    {
        if (this.m_mainweapon != null)
            return (int)this.m_mainweapon.m_guardbreak;
        else
            return 0;
    }

    /// <summary>
    /// Resolves one weapon or bare attack against target and returns the outcome. The stat argument
    /// is overwritten with the rolled attack, so callers pass a working copy of the attacker's
    /// stats. Dead attackers or untargetable targets return EvadeAttack before anything is rolled
    /// or changed.
    /// </summary>
    public BattleEvent MeleeAttack(Unit target, UnitBase stat, ItemData weapon = null, float multiplier = 1f)
    {
        DungeonManager.Instance.CheckSendPvpStartedPacket();

        if (this.IsDead || target.IsNontarget)
            return BattleEvent.EvadeAttack;

        float atk = 0;
        if (weapon != null)
        {
            // Weapon damage is a uniform roll between MinATK and MaxATK inclusive, plus the stat
            // attack, then scaled. Example: 10–20 weapon, atk 30, multiplier 1 gives 40–50.
            stat.m_atk = Mathf.FloorToInt((UnityEngine.Random.Range((int)weapon.m_MinATK, (int)weapon.m_MaxATK + 1) + (int)stat.m_atk) * multiplier);
            stat.m_accuracy += weapon.m_ACC;
        }
        else
        {
            // Without a weapon the stat attack varies by ±dmgwidth (±10%).
            stat.m_atk = Mathf.FloorToInt((int)stat.m_atk * UnityEngine.Random.Range(1 - this.dmgwidth, 1 + this.dmgwidth) * multiplier);
        }
        // Relative buff parts are applied before absolute ones, the same order ApplyPassive uses.
        this.ApplyBuff(ref stat, false);
        this.ApplyBuff(ref stat, true);

        atk = (int)stat.m_atk;

        float p_multiplier = DungeonManager.Instance.GetClassMeleeAtk(this, target, weapon);
        // The class multiplier from DungeonManager is combined additively with the pet set PvP
        // adjustments, which are zero outside user battles.
        atk *= p_multiplier + this.GetPetSetPvpAtkMultiplier() - target.GetPetSetPvpDefMultiplier();

        float defenceRate = 0f;
        int reducer = -1;

        BattleEvent battleevent = BattleEvent.None;

        // Players attack at tier 1 for class-buff checks; monsters use their grade.
        int skilltier = 1;
        if (this.GetUnitType == UnitType.MonsterEnemy)
            skilltier = this.m_grade;

        float ratemultiplier = CheckClassSkill(skilltier, target, out battleevent);
        // None means no FLASH decided the outcome, so the normal probability roll runs.
        // NormalAttack means FLASH was dodged, and the roll runs with its last flag set to true.
        // An EvadeAttack from FLASH is kept as is.
        if (battleevent == BattleEvent.None)
        {
            battleevent = ProbabilityCalculation.ResultAttackType(stat, (int)this.m_level, target, out defenceRate, out reducer, false);
        }
        else if (battleevent == BattleEvent.NormalAttack)
        {
            battleevent = ProbabilityCalculation.ResultAttackType(stat, (int)this.m_level, target, out defenceRate, out reducer, true);
        }

        // A guarded hit can become a guard break, which also drops any shield rate and party UI
        // index.
        if (battleevent == BattleEvent.DefenceAttack || battleevent == BattleEvent.ShieldDefence)
        {
            if (UnityEngine.Random.Range(0, 1000) < this.GetItemGuardBreak())
            {
                battleevent = BattleEvent.GuardBreak;
                defenceRate = 0;
                reducer = -1;
            }
        }

        float crit = 0f;
        // A critical adds criticalmultiplier (0.5) of the attack, so 100 becomes 150 before the
        // other adjustments.
        if (battleevent == BattleEvent.CriticalAttack)
            crit = atk * this.criticalmultiplier;

        atk += this.GetDmgBuff(this.m_class, (int)atk) + crit;

        // m_cdef is a percentage cut, e.g. 20 keeps 80% of the damage.
        if ((int)target.m_defencestat.m_cdef > 0)
            atk *= 1.0f - (int)target.m_defencestat.m_cdef / 100.0f;

        // A positive shield rate takes priority over the plain DefenceAttack multiplier. reducer,
        // when 0 or more, picks the party UI entry to flash.
        if (defenceRate > 0)
        {
            target.AddBattleText(BattleEvent.ShieldDefence);
            if (reducer >= 0)
                UIDungeon.SetPartyUI(reducer, false, true, null, null, true);
            atk *= 1.0f - defenceRate;
        }
        else if (battleevent == BattleEvent.DefenceAttack)
        {
            atk *= target.m_defencerate;
        }

        // Flat defence is def/10, capped at defrate percent of the current damage. Example: def
        // 200 and damage 100 with defrate 15 gives min(20, 15) = 15 removed.
        int def = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.FloorToInt((int)target.m_defencestat.m_def / 10f), 0, UnityEngine.Mathf.FloorToInt(atk * (int)target.m_defencestat.m_defrate / 100.0f));
        atk -= def;

        atk *= 1.0f - ratemultiplier;

        atk -= target.GetDmgReduce(this.m_class, (int)atk);

        // Every non-evaded hit deals at least 1.
        if (atk < 1.0f)
            atk = 1.0f;

        // ダメージ処理
        if (battleevent != BattleEvent.EvadeAttack)
        {
            // Only damage dealt to enemies is added to the running total shown by UIDungeon.
            if (target.GetUnitType == UnitType.MonsterEnemy || target.GetUnitType == UnitType.PCEnemy)
            {
                DungeonManager dm = DungeonManager.Instance;
                dm.m_totalattack += UnityEngine.Mathf.CeilToInt(atk);
                UIDungeon.UpdateTotalDamage();
            }

            int damageclass = 0;
            // Exact 1.5 or 0.5 class multipliers mark the hit as strong (1) or weak (2) for
            // DamageInfo; other values are 0.
            if (p_multiplier == 1.5f)
                damageclass = 1;
            else if (p_multiplier == 0.5f)
                damageclass = 2;

            target.AttackedByMelee(new DamageInfo(UnityEngine.Mathf.CeilToInt(atk), damageclass, (DS_ServerClient.PetClass)(weapon == null ? 0 : (int)weapon.m_class)), battleevent, weapon, (defenceRate > 0));

            // Voice priority: death, then a hit of at least half max HP, then critical, guard, and
            // normal.
            if (target.IsDead)
            {
                if (battleevent == BattleEvent.CriticalAttack)
                    target.PlayVoice(VoiceType.CriticalDeath);
                else
                    target.PlayVoice(VoiceType.Death);
            }
            else if (UnityEngine.Mathf.CeilToInt(atk) >= (int)target.m_adjustedstat.m_maxhp / 2)
            {
                target.PlayVoice(VoiceType.MaxHit);
            }
            else if (battleevent == BattleEvent.CriticalAttack)
            {
                target.PlayVoice(VoiceType.CriticalHit);
            }
            else if (battleevent == BattleEvent.DefenceAttack || defenceRate > 0)
            {
                target.PlayVoice(VoiceType.Guard);
            }
            else
            {
                target.PlayVoice(VoiceType.NormalHit);
            }

            // The weapon's proc skill can fire only on a non-guarded weapon hit against a
            // targetable unit; "0" marks no proc skill.
            if (battleevent != BattleEvent.DefenceAttack &&
                weapon != null &&
                !target.IsNontarget &&
                weapon.ProcSkillName != "0")
            {
                BuffEffectInfo hitthemarkbuff = this.GetBuffEffect(SkillEffectName.HITTHEMARK);
                SkillInfo info = new SkillInfo(weapon.ProcSkillName);
                bool purified = false;
                if (info.IsContain(SkillEffectName.STUN) ||
                    info.IsContain(SkillEffectName.SLEEP) ||
                    info.IsContain(SkillEffectName.SLOW))
                {
                    // A stun, sleep or slow proc is absorbed by one remaining purify charge
                    // instead of firing.
                    if (target.m_remainpurify > 0)
                    {
                        target.AddBattleText(BattleEvent.AbnormalResist);
                        target.m_remainpurify--;
                        purified = true;
                    }
                }

                // Attacker's HITTHEMARK makes the proc fire without a roll. Otherwise the chance
                // is ProcSkillRate percent, plus 10 points in user battles.
                if (!purified && hitthemarkbuff != null)
                {
                    this.SkillAttack(target, this.m_basestat, info, weapon, multiplier);
                }
                else if (!purified && UnityEngine.Random.Range(0, 100) < (int)weapon.m_ProcSkillRate +
                         (DungeonManager.Instance.IsUserBattle ? 10 : 0))
                {
                    this.SkillAttack(target, this.m_basestat, info, weapon, multiplier);
                }
            }

            // DP gain comes from the DP_Gain row keyed by the target's class name; a missing row
            // throws.
            target.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[target.m_class.ToString()].DAMAGED);
        }
        else
        {
            target.Evade();
            target.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[target.m_class.ToString()].EVADE);
            target.PlayVoice(VoiceType.Evade);
        }

        // Resets any temporary defence layer so the next attack starts from the target's adjusted
        // stats.
        target.m_defencestat = target.m_adjustedstat;

        target.ShowBattleTexts();
        // Lets the target's buffs react to being hit, then expires and recalculates them.
        target.OnAttacked();

        return battleevent;
    }

    /// <summary>
    /// Convenience overload for skills that have no weapon involved.
    /// </summary>
    public bool SkillAttack(Unit target, UnitBase monsterstat, SkillInfo skillinfo, float multiplier = 1f)
    {
        return this.SkillAttack(target, monsterstat, skillinfo, (ItemData)null, multiplier);
    }

    /// <summary>
    /// Runs every effect of skillinfo against target and returns whether the chain continues. It
    /// returns false when the last damage roll was evaded, a HITTHEMARK buff roll failed, or a pure
    /// buff skill was resisted. monsterstat is buffed in place. A supplied weapon also marks a
    /// proc, which skips OnAttacked and DP gain at the end.
    /// </summary>
    public bool SkillAttack(Unit target, UnitBase monsterstat, SkillInfo skillinfo, ItemData weapon, float multiplier)
    {
        DungeonManager.Instance.CheckSendPvpStartedPacket();

        if (this.IsDead || target.IsNontarget)
            return false;

        BattleEvent attacktype = BattleEvent.None;
        UnitBase weaponstat = monsterstat;
        if (weapon != null)
        {
            // Weapon stat uses the average of the weapon's attack range plus its accuracy, plus
            // the skill's accuracy adjustment.
            weaponstat.m_atk = weaponstat.m_atk + (weapon.m_MinATK + weapon.m_MaxATK) / 2;
            weaponstat.m_accuracy += weapon.m_ACC;
            weaponstat.m_accuracy = weaponstat.m_accuracy + (int)skillinfo.m_skilldata.ACCURACY_ADJ;
        }

        this.ApplyBuff(ref monsterstat, true);

        monsterstat.m_accuracy += (int)skillinfo.m_skilldata.ACCURACY_ADJ;
        float damage = 0;

        // attacktype is shared across effects, so the chain and buff logic after the loop see only
        // the last damage effect's outcome. It stays None if the skill has no damage effect.
        foreach (SkillEffectInfo effect in skillinfo.m_effectlist)
        {
            float eft_damage = 0f;
            switch (effect.m_effectdata.EffectName)
            {
                case SkillEffectName.AUTO_BATTLE:
                    DungeonManager.Instance.SetAuto((int)effect.m_param[0]);
                    break;
                case SkillEffectName.INSTANT_PURIFY:
                    // Sets rather than adds purify charges, replacing any remaining count.
                    target.m_remainpurify = effect.m_param[0];
                    target.AddBattleText(BattleEvent.Purify);
                    break;

                case SkillEffectName.INSTANT_DAMAGE:
                case SkillEffectName.INSTANT_DAMAGE_WEAPON:
                    float defenceRate = 0f;
                    int reducer = -1;

                    // INSTANT_DAMAGE_WEAPON computes from the weapon-augmented stat; the plain
                    // form uses the buffed skill user stat.
                    UnitBase calcstat = monsterstat;
                    if (effect.m_effectdata.EffectName == SkillEffectName.INSTANT_DAMAGE_WEAPON)
                        calcstat = weaponstat;

                    int tier = (int)skillinfo.m_tier;
                    if (this.GetUnitType == UnitType.MonsterEnemy)
                    {
                        tier = (int)this.m_grade;
                    }

                    float ratemultiplier = CheckClassSkill(tier, target, out attacktype);
                    if (attacktype == BattleEvent.None)
                    {
                        attacktype = ProbabilityCalculation.ResultAttackType(calcstat, (int)this.m_level, target, out defenceRate, out reducer, false);
                    }
                    else if (attacktype == BattleEvent.NormalAttack)
                    {
                        attacktype = ProbabilityCalculation.ResultAttackType(calcstat, (int)this.m_level, target, out defenceRate, out reducer, true);
                    }

                    // While the tutorial chain check is on, player skill hits are forced to
                    // NormalAttack, which removes criticals, guards and evades.
                    if (this.GetUnitType == UnitType.Player && UISystemPage.Instance.m_tutorial.GetChain100())
                    {
                        attacktype = BattleEvent.NormalAttack;
                    }

                    // SELF_ABSOLUTE adds the parameter to attack. SELF_RELATIVE is a percentage of
                    // attack. TARGET_RELATIVE is a percentage of the target's current HP, e.g. 20
                    // on 500 HP gives 100.
                    if (effect.m_effectdata.EffectType == SkillEffectType.SELF_ABSOLUTE)
                        eft_damage = (int)calcstat.m_atk + (int)effect.m_param[0];
                    else if (effect.m_effectdata.EffectType == SkillEffectType.SELF_RELATIVE)
                        eft_damage = (int)calcstat.m_atk * (int)effect.m_param[0] / 100f;
                    else if (effect.m_effectdata.EffectType == SkillEffectType.TARGET_RELATIVE)
                        eft_damage = (int)target.m_hp * (int)effect.m_param[0] / 100f;

                    // Only attack-based damage gets the ±10% spread; HP-based damage stays exact.
                    if (effect.m_effectdata.EffectType != SkillEffectType.TARGET_RELATIVE)
                        eft_damage *= UnityEngine.Random.Range(1 - this.dmgwidth, 1 + this.dmgwidth);

                    eft_damage *= multiplier;

                    if (skillinfo.m_owner != null)
                    {
                        // Pet skill bonus: 5 points when the pet's class matches this unit's,
                        // raised to 10, 15 or 20 by a RARE, LEGEND or UNIQUE main weapon. It is
                        // added to the pet power-up percentage, e.g. power-up 100 with bonus 10
                        // gives ×1.1.
                        int buff = 0;
                        if (skillinfo.m_owner.m_class == this.m_class)
                        {
                            buff = 5;

                            // i1 : パワーアップ＋5％
                            // i2 : ＋10%
                            // i3 : ＋15%
                            // i4 : ＋20%
                            if (this.m_mainweapon != null)
                            {
                                if (this.m_mainweapon.ItemGrade == DS_ServerClient.ItemGrade.RARE)
                                    buff = 10;
                                if (this.m_mainweapon.ItemGrade == DS_ServerClient.ItemGrade.LEGEND)
                                    buff = 15;
                                if (this.m_mainweapon.ItemGrade == DS_ServerClient.ItemGrade.UNIQUE)
                                    buff = 20;
                            }
                        }

                        eft_damage = eft_damage * (DungeonManager.Instance.GetPetPowerUp((int)skillinfo.m_owner.m_tableid) + buff) / 100f;
                    }

                    float p_multiplier = skillinfo.GetClassSkillAtk(target);
                    eft_damage *= p_multiplier + this.GetPetSetPvpAtkMultiplier() - target.GetPetSetPvpDefMultiplier();

                    float crit = 0f;
                    if (attacktype == BattleEvent.CriticalAttack)
                        crit = eft_damage * this.criticalmultiplier;

                    // The DF damage buff is computed first and then feeds the base of the general
                    // damage buff, so the two stack.
                    eft_damage += this.GetDfDmgBuff(skillinfo, (int)eft_damage);
                    eft_damage += this.GetDmgBuff(skillinfo, (int)eft_damage) + crit;

                    if ((int)target.m_defencestat.m_cdef > 0)
                        eft_damage *= 1.0f - (int)target.m_defencestat.m_cdef / 100.0f;

                    if (defenceRate > 0)
                    {
                        target.AddBattleText(BattleEvent.ShieldDefence);
                        if (reducer >= 0)
                            UIDungeon.SetPartyUI(reducer, false, true, null, null, true);
                        eft_damage *= 1.0f - defenceRate;
                    }
                    else if (attacktype == BattleEvent.DefenceAttack)
                    {
                        eft_damage *= (float)target.m_defencerate;
                    }

                    // スキル攻撃ダメージの大幅変動防止のためターゲットを弱体化から除外
                    if (effect.m_effectdata.EffectType != SkillEffectType.TARGET_RELATIVE &&
                        effect.m_effectdata.EffectName != SkillEffectName.INSTANT_DAMAGE_WEAPON)
                    {
                        int def = 0;

                        eft_damage -= def;
                    }

                    // Class-buff reduction is applied after defence, so IRONWALL scales what
                    // survives guarding.
                    eft_damage *= 1.0f - ratemultiplier;

                    eft_damage -= target.GetDmgReduce(this.m_class, (int)eft_damage);

                    if (eft_damage < 1.0f)
                        eft_damage = 1.0f;

                    // ダメージ処理
                    if (attacktype != BattleEvent.EvadeAttack)
                    {
                        int damageclass = 0;
                        if (p_multiplier == 1.5f)
                            damageclass = 1;
                        else if (p_multiplier == 0.5f)
                            damageclass = 2;

                        target.AttackedBySkill(new DamageInfo(UnityEngine.Mathf.CeilToInt(eft_damage), damageclass, skillinfo.GetOwnerClass()), attacktype, skillinfo, (defenceRate > 0));

                        if (target.IsDead)
                        {
                            if (attacktype == BattleEvent.CriticalAttack)
                                target.PlayVoice(VoiceType.CriticalDeath);
                            else
                                target.PlayVoice(VoiceType.Death);
                        }
                        else if (UnityEngine.Mathf.CeilToInt(eft_damage) >= (int)target.m_adjustedstat.m_maxhp / 2)
                        {
                            target.PlayVoice(VoiceType.MaxHit);
                        }
                        else if (attacktype == BattleEvent.CriticalAttack)
                        {
                            target.PlayVoice(VoiceType.CriticalHit);
                        }
                        else if (attacktype == BattleEvent.DefenceAttack)
                        {
                            target.PlayVoice(VoiceType.Guard);
                        }
                        else
                        {
                            target.PlayVoice(VoiceType.NormalHit);
                        }

                        // Damage is summed over all damage effects for the enemy total after the
                        // loop; evaded effects add nothing.
                        damage += UnityEngine.Mathf.CeilToInt(eft_damage);
                    }
                    else
                    {
                        target.Evade();
                        target.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[target.m_class.ToString()].EVADE);
                        target.PlayVoice(VoiceType.Evade);
                    }
                    break;

                case SkillEffectName.INSTANT_HEAL:
                    // Heal amount comes from parameter 0 relative to the target's max HP, then is
                    // scaled by pet power-up. It is boosted by this unit's skill or potion heal
                    // buff depending on IsUnitOwner, and halved in user battles.
                    eft_damage = effect.GetParam(0, (int)target.m_adjustedstat.m_maxhp);
                    if (skillinfo.m_owner != null)
                    {
                        eft_damage = eft_damage * DungeonManager.Instance.GetPetPowerUp((int)skillinfo.m_owner.m_tableid) / 100f;
                    }

                    if (skillinfo.IsUnitOwner)
                        eft_damage += this.GetBoostSkillHeal((int)eft_damage);
                    else
                        eft_damage += this.GetBoostPotionHeal((int)eft_damage);
                    if (DungeonManager.Instance.IsUserBattle)
                        eft_damage *= 0.5f;
                    target.AddBattleText(SkillEffectName.HEAL);
                    target.HealedBySkill(UnityEngine.Mathf.CeilToInt(eft_damage), skillinfo);
                    break;

                case SkillEffectName.INSTANT_REGEN_HEAL:
                    // Regen heal is this unit's m_hp_regen times the parameter, e.g. regen 40 × 3
                    // = 120, halved in user battles.
                    eft_damage = (int)this.m_hp_regen * (int)effect.m_param[0];
                    if (DungeonManager.Instance.IsUserBattle)
                        eft_damage *= 0.5f;
                    target.AddBattleText(SkillEffectName.HEAL);
                    target.HealedBySkill(UnityEngine.Mathf.CeilToInt(eft_damage), skillinfo);
                    break;

                case SkillEffectName.REDUCE_SKILL_COOLTURN:
                    // Cooldown reduction goes to this unit's own pets whose class matches
                    // parameter 0.
                    foreach (PetData pet in this.EquipPet)
                    {
                        if (pet == null)
                            continue;

                        if (DSUtil.CheckPetClass(pet.m_class, (int)effect.m_param[0]))
                        {
                            pet.ReduceCool();
                        }
                    }
                    break;

                case SkillEffectName.INITIALIZE_SKILL_COOLTURN:
                    // Cooldown reset goes to the target's pets whose class matches parameter 0.
                    foreach (PetData pet in target.EquipPet)
                    {
                        if (pet == null)
                            continue;

                        if (DSUtil.CheckPetClass(pet.m_class, (int)effect.m_param[0]))
                        {
                            pet.InitializeCool();
                        }
                    }
                    break;
            }
        }

        // スキルバフ付与処理
        bool chain = (attacktype != BattleEvent.EvadeAttack);

        if (chain)
        {
            if (target.GetUnitType == UnitType.MonsterEnemy || target.GetUnitType == UnitType.PCEnemy)
            {
                DungeonManager dm = DungeonManager.Instance;
                dm.m_totalattack += (int)damage;
                UIDungeon.UpdateTotalDamage();
            }

            bool evade = false;

            // An attacker with HITTHEMARK forces a buff roll. The chance is the buff's parameter,
            // lowered by 20 for each grade a monster target is above the buff tier. A miss ends
            // the chain and counts as an evade.
            BuffEffectInfo hitthemarkbuff = this.GetBuffEffect(SkillEffectName.HITTHEMARK);
            if (hitthemarkbuff != null)
            {
                int ratio = (int)hitthemarkbuff.m_effect.m_param[0];
                if (target.GetUnitType == UnitType.MonsterEnemy)
                {
                    ratio -= Mathf.Max(((int)target.m_grade - (int)hitthemarkbuff.m_buffinfo.m_skillinfo.m_tier) * 20, 0);
                }
                
                if (UnityEngine.Random.Range(0, 100) < ratio)
                    target.AddBuff(skillinfo, monsterstat, weaponstat, true);
                else
                {
                    if (skillinfo.IsContain(SkillEffectName.STUN) ||
                        skillinfo.IsContain(SkillEffectName.SLEEP) ||
                        skillinfo.IsContain(SkillEffectName.SLOW))
                    {
                        target.AddBattleText(BattleEvent.AbnormalResist);
                    }
                    chain = false;
                    evade = true;
                }
            }
                                                
            else if (skillinfo.IsContainBuff && attacktype != BattleEvent.DefenceAttack && !target.IsNontarget)
            {
                // FLASH on the target can dodge buffs only from area skills or skills whose TARGET
                // is 0, with the same 20-per-tier penalty as in CheckClassSkill.
                if (skillinfo.m_skilldata.TARGET == SkillTaget.TARGET_AREA ||
                    skillinfo.m_skilldata.TARGET == 0)
                {
                    BuffEffectInfo flashbuff = target.GetBuffEffect(SkillEffectName.FLASH);
                    if (flashbuff != null)
                    {
                        int ratio = (int)flashbuff.m_effect.m_param[0];
                        if (this.GetUnitType == UnitType.MonsterEnemy)
                        {
                            ratio -= Mathf.Max(((int)this.m_grade - (int)flashbuff.m_buffinfo.m_skillinfo.m_tier) * 20, 0);
                        }
                        else
                        {
                            ratio -= Mathf.Max(((int)skillinfo.m_tier - (int)flashbuff.m_buffinfo.m_skillinfo.m_tier) * 20, 0);
                        }
                        if (UnityEngine.Random.Range(0, 100) < ratio)
                        {
                            evade = true;
                        }
                    }
                }

                if (evade)
                {
                    target.Evade();
                }
                else if (target.AddBuff(skillinfo, monsterstat, weaponstat, false, multiplier + this.GetPetSetPvpAtkMultiplier() - target.GetPetSetPvpDefMultiplier()) && attacktype == BattleEvent.None)
                {
                    chain = false;
                }
            }

            if (!evade)
            {
                if (target.GetUnitType != UnitType.PartyMember)
                    EffectLayer.Instance.AddEffect(skillinfo.m_skilldata.HIT_FX, target.m_center.x, target.m_center.y, 0f);
            }
        }

        // 反撃のときはターゲットのdefencestatを更新しない(ダメージを数値表示するため)
        if (skillinfo.m_skilldata.SKILL_TYPE != SkillType.COUNTER)
            target.m_defencestat = target.m_adjustedstat;

        target.ShowBattleTexts();

        // Only weapon-free area or TARGET 0 skills trigger OnAttacked and DP gain here; proc calls
        // from MeleeAttack leave that to the melee path.
        if (weapon == null)
        {
            // 反撃はここでチェックしない
            if (skillinfo.m_skilldata.TARGET == SkillTaget.TARGET_AREA ||
                skillinfo.m_skilldata.TARGET == 0)
            {
                target.OnAttacked();

                if (chain)
                    target.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[target.m_class.ToString()].DAMAGED);
            }
        }

        return chain;
    }

    /// <summary>
    /// Queues a battle text once per event until ShowBattleTexts clears the list. None and
    /// NormalAttack produce no text.
    /// </summary>
    public void AddBattleText(BattleEvent battleevent)
    {
        if (battleevent == BattleEvent.None || battleevent == BattleEvent.NormalAttack)
            return;

        foreach (BattleEvent e in this.m_battletexts)
        {
            if (e == battleevent)
                return;
        }

        this.m_battletexts.Add(battleevent);
    }

    /// <summary>
    /// Maps skill effect names to their battle text events; unlisted effects add nothing.
    /// </summary>
    public void AddBattleText(SkillEffectName skilleffect)
    {
        if (skilleffect == SkillEffectName.ATKBUFF)
            this.AddBattleText(BattleEvent.ATKBUFF);
        else if (skilleffect == SkillEffectName.DEFBUFF)
            this.AddBattleText(BattleEvent.DEFBUFF);
        else if (skilleffect == SkillEffectName.DEFDEBUFF)
            this.AddBattleText(BattleEvent.DEFDEBUFF);
        else if (skilleffect == SkillEffectName.HEAL)
            this.AddBattleText(BattleEvent.HEAL);
        else if (skilleffect == SkillEffectName.HASTE)
            this.AddBattleText(BattleEvent.HASTE);
        else if (skilleffect == SkillEffectName.SLOW)
            this.AddBattleText(BattleEvent.SLOW);
        else if (skilleffect == SkillEffectName.SLEEP)
            this.AddBattleText(BattleEvent.SLEEP);
        else if (skilleffect == SkillEffectName.STUN)
            this.AddBattleText(BattleEvent.STUN);
        else if (skilleffect == SkillEffectName.DMG_BUFF)
            this.AddBattleText(BattleEvent.DmgUp);
        else if (skilleffect == SkillEffectName.HP_BUFF)
            this.AddBattleText(BattleEvent.HpUp);
        else if (skilleffect == SkillEffectName.REDUCE_SKILL_COOLTURN)
            this.AddBattleText(BattleEvent.CtReset);
        else if (skilleffect == SkillEffectName.INITIALIZE_SKILL_COOLTURN)
            this.AddBattleText(BattleEvent.CtFull);
        else if (skilleffect == SkillEffectName.RESIST_BUFF)
            this.AddBattleText(BattleEvent.ResistUp);
        else if (skilleffect == SkillEffectName.INSTANT_PURIFY)
            this.AddBattleText(BattleEvent.Purify);
    }

    /// <summary>
    /// Shows the queued texts stacked upward from the unit's centre at offsets 70, 130, 190 and so
    /// on, then clears the queue. The last argument tells EffectLayer whether the unit is on the
    /// player's side.
    /// </summary>
    public void ShowBattleTexts()
    {
        float y = 70;

        foreach (BattleEvent e in this.m_battletexts)
        {
            // バトルイベント画像を表示
            EffectLayer.Instance.AddBattleText(e, this.m_center.x, this.m_center.y + y, this.GetUnitType == UnitType.Player || GetUnitType == UnitType.PartyMember);
            y += 60;
        }

        this.m_battletexts.Clear();
    }

    /// <summary>
    /// Ready only for units that have a main weapon cycle (mainturn above 0) whose wait counter has
    /// reached zero.
    /// </summary>
    public bool IsMainActive
    {
        get
        {
            return (int)this.m_adjustedstat.m_mainturn > 0 && this.m_mainremain == 0;
        }
    }

    public bool IsSubActive
    {
        get
        {
            return (int)this.m_adjustedstat.m_subturn > 0 && this.m_subremain == 0;
        }
    }

    public bool IsMeleeActive
    {
        get
        {
            if (this.IsMainActive) return true;
            if (this.IsSubActive) return true;
            return false;
        }
    }

    /// <summary>
    /// True when any equipped pet's current active skill reports IsReady; empty slots and pets
    /// without an active skill are skipped.
    /// </summary>
    public virtual bool IsPetActive
    {
        get
        {
            int index = -1;
            foreach (var skill in this.EquipPet)
            {
                index++;
                if (skill == null)
                    continue;

                if (skill.m_currentactiveskill == null)
                    continue;

                if (skill.m_currentactiveskill.IsReady)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Stun or sleep blocks the turn even when a weapon or pet skill is ready.
    /// </summary>
    public bool IsActiveTurn
    {
        get
        {
            if (this.IsStunOrSleep)
                return false;
            return this.IsMeleeActive || this.IsPetActive;
        }
    }

    private float m_damagetime = 0;
    /// <summary>
    /// Random spread for damage rolls, ±10%.
    /// </summary>
    private DSFloat dmgwidth = 0.1f;
    /// <summary>
    /// Fraction of damage a critical adds on top, 50%.
    /// </summary>
    private DSFloat criticalmultiplier = 0.5f;
    public List<BuffInfo> m_bufflist = new List<BuffInfo>();
    /// <summary>
    /// Reference counts per status effect and icon name, so one visual object is shared by every
    /// buff that uses the same name.
    /// </summary>
    public Dictionary<string, int> m_statusfxcount = new Dictionary<string, int>();
    public Dictionary<string, int> m_statusiconcount = new Dictionary<string, int>();
    private List<BattleEvent> m_battletexts = new List<BattleEvent>();
    private float m_damageinterval = 0.3f;
    /// <summary>
    /// Damage numbers waiting to be shown, drained one at a time by UpdateDamageQueue.
    /// </summary>
    protected Queue<DamageInfo> m_damagequeue = new Queue<DamageInfo>();

    public virtual void AttackedByMelee(DamageInfo damageinfo, BattleEvent battleevent = BattleEvent.NormalAttack, ItemData weapon = null, bool guard = false) { }

    public virtual void AttackedBySkill(DamageInfo damageinfo, BattleEvent battleevent, SkillInfo skillinfo, bool guard) { }

    public virtual void HealedBySkill(int heal, SkillInfo skillinfo) { }

    public virtual void AttackedByInterval(int damage) { }

    public virtual void Evade() { }

    /// <summary>
    /// Shows at most one queued damage number per m_damageinterval. The timer is clamped to 0–0.3
    /// s, so after an idle period the first queued number appears on the next call, and three
    /// queued hits appear about 0.3 s apart.
    /// </summary>
    protected void UpdateDamageQueue()
    {
        this.m_damagetime -= Time.deltaTime;
        this.m_damagetime = Mathf.Clamp(this.m_damagetime, 0, this.m_damageinterval);
        if (this.m_damagetime <= 0 && this.m_damagequeue.Count > 0)
        {
            this.m_damagetime = this.m_damageinterval;
            this.AddDamageNumber(this.m_damagequeue.Dequeue());
        }
    }

    public virtual void AddDamageNumber(DamageInfo damage) { }

    public virtual void UpdateHpSlider() { }

    /// <summary>
    /// Subtracts damage, clamping HP at 0, and returns true when HP reaches 0 (also for a unit
    /// already at 0). In the arena the amount is first scaled by ArenaDamageRate and written back
    /// into damageinfo.
    /// </summary>
    public virtual bool Damage(DamageInfo damageinfo)
    {
        if (DungeonManager.Instance.IsArena)
        {
            damageinfo.damage = Mathf.CeilToInt((int)damageinfo.damage * BattleConstValue.ArenaDamageRate);
        }

        bool flag = false;
        this.m_hp -= damageinfo.damage;
        if (this.m_hp <= 0)
        {
            this.m_hp = 0;
            flag = true;
        }

        // Taking damage removes any sleep buff. When one was removed, both wait counters restart
        // from their full turn count, so a woken unit waits a full cycle.
        if (CheckReplaceBuff(SkillEffectName.SLEEP))
        {
            if (this.m_adjustedstat.m_mainturn > 0)
                this.m_mainremain = this.m_adjustedstat.m_mainturn;
            if (this.m_adjustedstat.m_subturn > 0)
                this.m_subremain = this.m_adjustedstat.m_subturn;
            UpdateTurnUI(true);
        }

        return flag;
    }

    /// <summary>
    /// Returns the HP actually gained after the max HP cap, e.g. 90/100 healed by 30 returns 10.
    /// Dead units gain nothing.
    /// </summary>
    public virtual int Heal(int amount)
    {
        if (this.IsDead)
            return 0;

        int hp = this.m_hp;
        this.m_hp += amount;
        if (this.m_hp > this.m_adjustedstat.m_maxhp)
            this.m_hp = this.m_adjustedstat.m_maxhp;

        return this.m_hp - hp;
    }

    /// <summary>
    /// Returns true when an abnormal status is resisted. A purify charge is spent first and always
    /// resists. A HITTHEMARK attempt cannot be resisted otherwise. Otherwise rate (out of 1000) is
    /// raised by 100 in user battles, lowered by resistance and resist buffs, and the status lands
    /// only if a roll in 0–999 is at most rate. Example: rate 600, resist 100 gives 500, so
    /// 499/1000 resist.
    /// </summary>
    public bool CheckResistAbnormal(int rate, int skilltier, bool hitthemark)
    {
        if (this.m_remainpurify > 0)
        {
            this.m_remainpurify--;
            return true;
        }

        if (hitthemark)
            return false;

        if (DungeonManager.Instance.IsUserBattle)
            rate += 100;

        rate = this.GetResistBuff(rate - this.m_abnormalresist);

        if (UnityEngine.Random.Range(0, 1000) > rate)
            return true;

        return false;
    }

    protected bool AddBuff(SkillInfo skillinfo, UnitBase skilluser, UnitBase weaponstat, bool hitthemark)
    {
        return this.AddBuff(skillinfo, skilluser, weaponstat, hitthemark, 1.0f);
    }

    /// <summary>
    /// Builds a buff from the skill and adds it unless the target resisted it. The return value is
    /// the resist flag, not success. An invalid buff returns false without being added.
    /// </summary>
    protected bool AddBuff(SkillInfo skillinfo, UnitBase skilluser, UnitBase weaponstat, bool hitthemark, float multiplier)
    {
        BuffInfo buff = new BuffInfo();
        bool resist = buff.SetBuff(skillinfo, skilluser, weaponstat, this, hitthemark, multiplier);

        if (resist)
        {
            this.AddBattleText(BattleEvent.AbnormalResist);
        }
        else if (buff.IsValid)
        {
            // Existing buffs sharing the new skill's non-"0" EFFECT_ID are removed first, so
            // same-family buffs replace rather than stack.
            if (CheckReplaceBuff(skillinfo))
            {
                // Order matters. The buff joins the list before OnAddBuff so DEFBUFF and DEFDEBUFF
                // rebuilds include it, and its intervals are primed before stats are recalculated.
                this.m_bufflist.Add(buff);

                this.OnAddBuff(buff);

                buff.UpdateInterval(SkillEffectName.DAMAGE);
                buff.UpdateInterval(SkillEffectName.DAMAGE_WEAPON);
                buff.UpdateInterval(SkillEffectName.HEAL);

                this.UpdateParameters();

                foreach (BuffEffectInfo effect in buff.m_effectlist)
                {
                    // An ATKBUFF with parameter 2 above 0 shows the double attack text.
                    // Damage-over-time buffs pick their text from parameter 1: 1, 2 and 3 choose
                    // poison, burn and freeze.
                    if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.ATKBUFF &&
                        (int)effect.m_effect.m_param[2] > 0)
                    {
                        this.AddBattleText(BattleEvent.DoubleAttackUp);
                    }
                    else if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.DAMAGE ||
                        effect.m_effect.m_effectdata.EffectName == SkillEffectName.DAMAGE_WEAPON)
                    {
                        if ((int)effect.m_effect.m_param[1] == 1)
                        {
                            AddBattleText(BattleEvent.DOT_POISON);
                        }
                        else if ((int)effect.m_effect.m_param[1] == 2)
                        {
                            AddBattleText(BattleEvent.DOT_BURN);
                        }
                        else if ((int)effect.m_effect.m_param[1] == 3)
                        {
                            AddBattleText(BattleEvent.DOT_FREEZE);
                        }
                    }
                    else
                    {
                        this.AddBattleText(effect.m_effect.m_effectdata.EffectName);
                    }
                }
            }
            else if (skillinfo.IsContain(SkillEffectName.DEFBUFF))
            {
                int heal = 0;
                foreach (SkillEffectInfo effect in skillinfo.m_effectlist)
                {
                    if (effect.m_effectdata.EffectName == SkillEffectName.DEFBUFF)
                    {
                        float atk = effect.GetParam(0, (int)this.m_equipstat.m_maxhp);
                        if (DungeonManager.Instance.IsUserBattle)
                            atk = Mathf.CeilToInt(atk * 0.5f);
                        heal += (int)atk;
                    }
                }

                if (heal > 0)
                {
                    this.Heal(heal);
                    this.AddBattleText(SkillEffectName.HEAL);
                }
            }
        }

        return resist;
    }

    /// <summary>
    /// Adds each equipped item's stats into stat. Weapons contribute HP, defence, evade, block and
    /// reduction here, but their attack and accuracy are left out because attacks add them per
    /// swing.
    /// </summary>
    public void ApplyEquip(ref UnitBase stat)
    {
        for (int n = 0; n < 6; ++n)
        {
            ItemData item = this.m_EquipItem[n];
            if (item == null)
                continue;

            stat.m_maxhp += item.m_HP;
            stat.m_def += item.m_DEF;
            stat.m_defrate += item.m_DEFRate;

            if (!item.IsWeapon)
            {
                stat.m_atk += item.m_ATK;
                stat.m_accuracy += item.m_ACC;
            }

            stat.m_evade += item.m_Evade;
            stat.m_block += item.m_BLK;
            stat.m_dr += item.m_DR;
        }
    }

    /// <summary>
    /// Adds each pet's base stats; null slots and pets named "0" are skipped.
    /// </summary>
    public void ApplyPet(ref UnitBase stat)
    {
        for(int index = 0; index < this.m_EquipPet.Count; index++)  //モンスターのペットを追加
        {
            PetData pet = this.m_EquipPet[index];
            if (pet == null)
            {
                continue;
            }

            if (pet.Name == "0")
            {
                continue;
            }

            stat.m_maxhp += pet.m_basestat.m_maxhp;
            stat.m_atk += pet.m_basestat.m_atk;
            stat.m_def += pet.m_basestat.m_def;
            stat.m_defrate += pet.m_basestat.m_defrate;
            stat.m_accuracy += pet.m_basestat.m_accuracy;
            stat.m_evade += pet.m_basestat.m_evade;
        }
    }

    /// <summary>
    /// Monsters have no leader skills. Enemy PCs use the enemy leader list only in user battles.
    /// Every other type gets the player list. The returned lists are DungeonManager's own fields,
    /// not copies.
    /// </summary>
    public List<SkillInfo> GetLeaderSkillList()
    {
        if (this.GetUnitType == UnitType.MonsterEnemy)
        {
            return new List<SkillInfo>();
        }
        else if (this.GetUnitType == UnitType.PCEnemy)
        {
            if (!DungeonManager.Instance.IsUserBattle)
                return new List<SkillInfo>();

            return DungeonManager.Instance.m_enemyleaderskill;
        }

        return DungeonManager.Instance.m_playerleaderskill;
    }

    /// <summary>
    /// Collects the matching effect from each leader skill, skipping skills without one; empty when
    /// nothing matches.
    /// </summary>
    public List<SkillEffectInfo> GetLeaderSkillEffectList(SkillEffectName effectname)
    {
        List<SkillEffectInfo> list = new List<SkillEffectInfo>();

        List<SkillInfo> leaderskilllist = this.GetLeaderSkillList();

        foreach (SkillInfo skillinfo in leaderskilllist)
        {
            SkillEffectInfo effect = skillinfo.GetEffectInfo(effectname);

            if (effect != null)
                list.Add(effect);
        }

        return list;
    }

    /// <summary>
    /// Folds leader skills into stat as passive buffs. All relative parts are applied before any
    /// absolute parts. Each pet then adds the HP buff for its class, computed on that pet's base
    /// max HP.
    /// </summary>
    public void ApplyPassive(ref UnitBase stat)
    {
        List<SkillInfo> leaderskilllist = this.GetLeaderSkillList();

        List<BuffInfo> buffinfolist = new List<BuffInfo>();
        foreach (SkillInfo skillinfo in leaderskilllist)
        {
            buffinfolist.Add(new BuffInfo(skillinfo, stat, stat, this));
        }

        foreach (BuffInfo buff in buffinfolist)
        {
            buff.ApplyBuff(ref stat, false);
        }

        foreach (BuffInfo buff in buffinfolist)
        {
            buff.ApplyBuff(ref stat, true);
        }

        foreach (PetData pet in this.EquipPet)
        {
            if (pet == null)
                continue;

            stat.m_maxhp += this.GetHpBuff(pet.m_class, (int)pet.m_basestat.m_maxhp);
        }
    }

    /// <summary>
    /// absolute selects which half of each buff is applied; callers apply false then true.
    /// </summary>
    public void ApplyBuff(ref UnitBase stat, bool absolute = false)
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            buff.ApplyBuff(ref stat, absolute);
        }
    }

    private void OnAddDeleteBuff(BuffInfo buffinfo, bool delete)
    {
        foreach (BuffEffectInfo effect in buffinfo.m_effectlist)
        {
            if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.SLOW)
            {
                if (this.m_adjustedstat.m_mainturn > 0)
                    this.m_mainremain -= (int)effect.m_effect.m_param[1] * (delete ? 1 : -1);
                if (this.m_adjustedstat.m_subturn > 0)
                    this.m_subremain -= (int)effect.m_effect.m_param[1] * (delete ? 1 : -1);
            }
            else if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.DEFBUFF)
            {
                float atk = 0;
                this.m_adjustedstat = this.m_equipstat;  // 一時的に取り急ぎ防御力を元に戻す
                if (!delete)
                {
                    buffinfo.ApplyBuff(ref this.m_adjustedstat, false);
                    buffinfo.ApplyBuff(ref this.m_adjustedstat, true);

                    atk = effect.m_effect.GetParam(0, this.m_equipstat.m_maxhp);
                    if (DungeonManager.Instance.IsUserBattle)
                        atk = Mathf.CeilToInt(atk * 0.5f);
                }
                this.m_defencestat = this.m_adjustedstat;
                if (!delete)
                {
                    this.Heal((int)atk);
                }
            }
            else if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.DEFDEBUFF)
            {
                this.m_adjustedstat = this.m_equipstat;  // 一時的に取り急ぎ防御力を元に戻す
                if (!delete)
                {
                    buffinfo.ApplyBuff(ref this.m_adjustedstat, false);
                    buffinfo.ApplyBuff(ref this.m_adjustedstat, true);
                }
                this.m_defencestat = this.m_adjustedstat;
            }

            if (!delete)
            {
                if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.STUN)
                {
                    if (this.m_adjustedstat.m_mainturn > 0)
                        this.m_mainremain += (int)effect.m_effect.m_effectdata.Duration;
                    // The main and sub counters both go up by the duration. OnAddBuff does the
                    // same, so the two paths stay in step.
                    if (this.m_adjustedstat.m_subturn > 0)
                        this.m_subremain += (int)effect.m_effect.m_effectdata.Duration;
                }
                else if (effect.m_effect.m_effectdata.EffectName == SkillEffectName.SLEEP)
                {
                    if (this.m_adjustedstat.m_mainturn > 0)
                        this.m_mainremain += (int)effect.m_effect.m_effectdata.Duration;
                    if (this.m_adjustedstat.m_subturn > 0)
                        this.m_subremain += (int)effect.m_effect.m_effectdata.Duration;
                }
                else
                {
                    // 全アビリティはSkillmanagerの使用ターンループで初期化されるとあわない
                    // よって第1ターン目での弱体化・強化処理をこっちで持つ
                    effect.StartTurn();
                }
            }
        }

        if (buffinfo.m_skillinfo.m_skilldata.STATUS_FX != "0")
        {
            this.OnAddDeleteStatusFX(buffinfo.m_skillinfo.m_skilldata.STATUS_FX, delete);
        }
        if (buffinfo.m_skillinfo.m_skilldata.STATUS_ICON != "0")
        {
            this.OnAddDeleteStatusIcon(buffinfo.m_skillinfo.m_skilldata.STATUS_ICON, delete);
        }

        if (delete)
        {
            this.UpdateTurnUI(true);
        }
    }

    /// <summary>
    /// Reference-counts a status icon. The widget is created on the first add and destroyed when
    /// the count drops to zero, so two buffs sharing an icon keep it until both are gone.
    /// </summary>
    private void OnAddDeleteStatusIcon(string name, bool delete)
    {
        if (delete)
        {
            if (this.m_statusiconcount.ContainsKey(name))
            {
                this.m_statusiconcount[name]--;
                if (this.m_statusiconcount[name] <= 0)
                {
                    this.m_statusiconcount.Remove(name);

                    Transform statusicontransform = this.GetStatusIconRoot().FindChild(name);
                    if (statusicontransform != null)
                        UnityEngine.Object.DestroyImmediate(statusicontransform.gameObject);
                }
            }
        }
        else
        {
            if (this.m_statusiconcount.ContainsKey(name))
            {
                this.m_statusiconcount[name]++;
            }
            else
            {
                this.m_statusiconcount.Add(name, 1);
                this.AddStatusIcon(name);
            }
        }

        this.UpdateStatusIcon();
    }

    /// <summary>
    /// Looks up the child named "statusicon" on first use and caches it.
    /// </summary>
    public virtual Transform GetStatusIconRoot()
    {
        if (this.m_statusiconroot == null)
            m_statusiconroot = transform.FindChild("statusicon");
        return m_statusiconroot;
    }

    public virtual Transform GetStatusFXRoot()
    {
        if (this.m_statusfxroot == null)
            m_statusfxroot = transform.FindChild("statusfx");
        return m_statusfxroot;
    }

    /// <summary>
    /// Adds a bottom-pivoted texture widget named after the icon, loaded from Resources; it starts
    /// with alpha 0.
    /// </summary>
    private void AddStatusIcon(string name)
    {
        UITexture icon = NGUITools.AddWidget<UITexture>(this.GetStatusIconRoot().gameObject);
        icon.mainTexture = Resources.Load("UI/Texture/StatusIcon/" + name, typeof(Texture2D)) as Texture2D;
        icon.pivot = UIWidget.Pivot.Bottom;
        icon.transform.localPosition = Vector3.zero;
        icon.depth = 35;
        icon.name = name;
        icon.alpha = 0;
        icon.shader = Shader.Find("Unlit/Transparent Colored");
        icon.MakePixelPerfect();
    }

    /// <summary>
    /// Party members get no status effects.
    /// </summary>
    private void AddStatusFX(string name)
    {
        if (GetUnitType == UnitType.PartyMember)
            return;
        EffectLayer.Instance.AddStatusFX(this.GetStatusFXRoot().gameObject, name, 0f, this.m_center.y, 0f, Vector3.one);
    }

    public virtual void UpdateStatusIcon()
    {
    }

    /// <summary>
    /// Same counting scheme as status icons, but party members are skipped and the object is
    /// removed with Destroy rather than DestroyImmediate.
    /// </summary>
    private void OnAddDeleteStatusFX(string name, bool delete)
    {
        if (GetUnitType == UnitType.PartyMember)
            return;

        if (delete)
        {
            if (this.m_statusfxcount.ContainsKey(name))
            {
                this.m_statusfxcount[name]--;
                if (this.m_statusfxcount[name] <= 0)
                {
                    this.m_statusfxcount.Remove(name);

                    Transform statusfxtransform = this.GetStatusFXRoot().FindChild(name);
                    if (statusfxtransform != null)
                        UnityEngine.Object.Destroy(statusfxtransform.gameObject);
                }
            }
        }
        else
        {
            if (this.m_statusfxcount.ContainsKey(name))
            {
                this.m_statusfxcount[name]++;
            }
            else
            {
                this.m_statusfxcount.Add(name, 1);
                this.AddStatusFX(name);
            }
        }
    }

    /// <summary>
    /// Removes every buff containing the effect. Matches are collected first because the list
    /// cannot change while it is enumerated. Returns true whether or not anything was removed.
    /// </summary>
    public bool DeleteBuff(SkillEffectName effectname)
    {
        List<BuffInfo> removed = new List<BuffInfo>();
        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (buff.IsContain(effectname))
                removed.Add(buff);
        }

        foreach (BuffInfo buff in removed)
        {
            buff.Delete();
            this.OnDeleteBuff(buff);
            this.m_bufflist.Remove(buff);
        }

        return true;
    }

    /// <summary>
    /// Removes buffs whose non-"0" EFFECT_ID equals the incoming skill's and returns true in every
    /// case.
    /// </summary>
    private bool CheckReplaceBuff(SkillInfo skillinfo)
    {
        List<BuffInfo> removed = new List<BuffInfo>();
        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (buff.m_skillinfo.m_skilldata.EFFECT_ID == "0")
                continue;
            if (buff.m_skillinfo.m_skilldata.EFFECT_ID == skillinfo.m_skilldata.EFFECT_ID)
                removed.Add(buff);
        }

        foreach (BuffInfo buff in removed)
        {
            buff.Delete();
            this.OnDeleteBuff(buff);
            this.m_bufflist.Remove(buff);
        }

        return true;
    }

    /// <summary>
    /// Removes every buff containing the effect and reports whether any was found. Removed buffs go
    /// through OnDeleteBuff but not BuffInfo.Delete.
    /// </summary>
    private bool CheckReplaceBuff(SkillEffectName name)
    {
        bool replacoverwrite = false;
        List<BuffInfo> removed = new List<BuffInfo>();

        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (buff.IsContain(name))
            {
                removed.Add(buff);
                replacoverwrite = true;
            }
        }

        foreach (BuffInfo buff in removed)
        {
            this.OnDeleteBuff(buff);
            this.m_bufflist.Remove(buff);
        }

        return replacoverwrite;
    }

    public bool IsContain(SkillEffectName name)
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (buff.IsContain(name))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Lets AI check that a skill would not replace a live buff of the same EFFECT_ID; skills with
    /// ID "0" are always allowed.
    /// </summary>
    public bool CheckAIBuffOverwritable(DSSkillTableData skilldata)
    {
        if (skilldata.EFFECT_ID == "0")
            return true;

        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (buff.m_skillinfo.m_skilldata.EFFECT_ID == "0")
                continue;

            if (buff.m_skillinfo.m_skilldata.EFFECT_ID == skilldata.EFFECT_ID)
                return false;
        }

        return true;
    }

    public bool IsStunOrSleep
    {
        get
        {
            return this.IsContain(SkillEffectName.STUN) || this.IsContain(SkillEffectName.SLEEP);
        }
    }

    public bool IsClassBuff
    {
        get
        {
            return this.IsContain(SkillEffectName.IRONWALL) ||
                    this.IsContain(SkillEffectName.FLASH) ||
                    this.IsContain(SkillEffectName.HITTHEMARK);
        }
    }

    /// <summary>
    /// Clears visual effects for each buff, then empties the list and purify charges before
    /// recalculating stats.
    /// </summary>
    public void ClearBuffs()
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            this.OnDeleteBuff(buff);
        }
        this.m_bufflist.Clear();

        this.m_remainpurify = 0;
        this.UpdateParameters();
    }

    /// <summary>
    /// Resets DP to 0 with cap 1000 and clears buffs. Parameters are rebuilt before HP is set to
    /// the new max, so HP starts full.
    /// </summary>
    public virtual void StartDungeon()
    {
        this.m_dp = 0;
        this.m_dpmax = 1000;

        this.ClearBuffs();
        this.SetParameters();
        this.m_hp = this.m_adjustedstat.m_maxhp;

        foreach (PetData pet in this.EquipPet)
        {
            if (pet != null)
            {
                pet.StartDungeon();
            }
        }
    }

    /// <summary>
    /// Buffs tick before counters fall, and expired buffs are removed before stats are
    /// recalculated. Example: mainturn 3 refilled by EndTurn goes 2, 1, 0 over three StartTurns,
    /// making the main weapon ready on the third.
    /// </summary>
    public virtual void StartTurn()
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            buff.StartTurn();
        }

        if (this.m_adjustedstat.m_mainturn > 0)
            this.m_mainremain--;
        if (this.m_adjustedstat.m_subturn > 0)
            this.m_subremain--;

        // Clamps both counters at zero so HASTE or extra ticks cannot push them negative.
        this.m_mainremain = this.m_mainremain < 0 ? 0 : (int)this.m_mainremain;
        this.m_subremain = this.m_subremain < 0 ? 0 : (int)this.m_subremain;

        this.m_turnend = false;
        m_counterattack = false;
        this.CheckDeleteBuff();
        this.UpdateParameters();
    }

    /// <summary>
    /// Refills only counters that reached zero, so a weapon still waiting keeps its progress.
    /// </summary>
    public void EndTurn()
    {
        if (this.m_adjustedstat.m_mainturn > 0 && this.m_mainremain <= 0)
            this.m_mainremain = this.m_adjustedstat.m_mainturn;
        if (this.m_adjustedstat.m_subturn > 0 && this.m_subremain <= 0)
            this.m_subremain = this.m_adjustedstat.m_subturn;

        this.m_turnend = true;
    }

    /// <summary>
    /// Lets buffs react to this unit attacking, then removes expired ones and recalculates stats.
    /// </summary>
    public void OnAttack()
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            buff.OnAttack();
        }

        this.CheckDeleteBuff();
        this.UpdateParameters();
    }

    public void OnAttacked()
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            buff.OnAttacked();
        }

        this.CheckDeleteBuff();
        this.UpdateParameters();
    }

    public virtual void SetParameters() { }

    public virtual void UpdateEquip() { }

    /// <summary>
    /// Returns every other pet's active skill to its default, ending their chains; index is the
    /// slot to keep.
    /// </summary>
    public void CancelChainExcept(int index)
    {
        for(int n = 0 ; n < 6 ; n++)
        {
            if (n == index)
                continue;

            if (this.EquipPet[n] != null)
            {
                this.EquipPet[n].m_currentactiveskill = this.EquipPet[n].m_defaultactiveskill;
            }
        }
    }

    public virtual void UpdateParameters() { }

    public bool IsDead
    {
        get { return this.m_hp <= 0; }
    }

    public virtual bool IsNontarget
    {
        get { return this.m_hp <= 0; }
    }

    public virtual void UpdateTurnUI(bool flag) { }

    public virtual void AddEnlargeTurnUI() { }

    public virtual void EnlargeTurnUI() { }

    public virtual UnitType GetUnitType { get { return UnitType.None; } }

    /// <summary>
    /// Advances the first buff that accepts an interval tick for the effect and returns true; false
    /// if none did.
    /// </summary>
    public bool UpdateInterval(SkillEffectName effectname)
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (buff.UpdateInterval(effectname))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Processes one pending tick per call. Players take heal before damage, enemies damage before
    /// heal; other unit types return false.
    /// </summary>
    public bool UpdateNextInterval()
    {
        if (this.GetUnitType == UnitType.Player)
        {
            if (this.UpdateInterval(SkillEffectName.HEAL))
                return true;
            if (this.UpdateInterval(SkillEffectName.DAMAGE))
                return true;
            if (this.UpdateInterval(SkillEffectName.DAMAGE_WEAPON))
                return true;
        }
        else if (this.GetUnitType == UnitType.MonsterEnemy || this.GetUnitType == UnitType.PCEnemy)
        {
            if (this.UpdateInterval(SkillEffectName.DAMAGE_WEAPON))
                return true;
            if (this.UpdateInterval(SkillEffectName.DAMAGE))
                return true;
            if (this.UpdateInterval(SkillEffectName.HEAL))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Drops buffs that are no longer valid, running their removal visuals first.
    /// </summary>
    public void CheckDeleteBuff()
    {
        List<BuffInfo> removed = new List<BuffInfo>();

        foreach (BuffInfo buff in this.m_bufflist)
        {
            if (!buff.IsValid)
            {
                removed.Add(buff);
            }
        }

        foreach (BuffInfo buff in removed)
        {
            this.OnDeleteBuff(buff);
            this.m_bufflist.Remove(buff);
        }
    }

    /// <summary>
    /// Applies one-time effects of a newly added buff. SLOW adds parameter 1 to the wait counters.
    /// HASTE subtracts parameter 0, floored at 0. STUN and SLEEP add their duration, e.g. remaining
    /// 1 plus duration 2 gives 3. Each counter changes only if its weapon cycle exists.
    /// </summary>
    private void OnAddBuff(BuffInfo buffinfo)
    {
        if (buffinfo.m_skillinfo.m_skilldata.STATUS_FX != "0")
        {
            this.OnAddDeleteStatusFX(buffinfo.m_skillinfo.m_skilldata.STATUS_FX, false);
        }
        if (buffinfo.m_skillinfo.m_skilldata.STATUS_ICON != "0")
        {
            this.OnAddDeleteStatusIcon(buffinfo.m_skillinfo.m_skilldata.STATUS_ICON, false);
        }

        foreach (BuffEffectInfo effect in buffinfo.m_effectlist)
        {
            switch (effect.m_effect.m_effectdata.EffectName)
            {
                case SkillEffectName.SLOW:
                    if (this.m_adjustedstat.m_mainturn > 0)
                        this.m_mainremain += (int)effect.m_effect.m_param[1];
                    if (this.m_adjustedstat.m_subturn > 0)
                        this.m_subremain += (int)effect.m_effect.m_param[1];
                    this.AddEnlargeTurnUI();
                    break;

                case SkillEffectName.HASTE:
                    if (this.m_adjustedstat.m_mainturn > 0)
                    {
                        this.m_mainremain -= (int)effect.m_effect.m_param[0];
                        if (this.m_mainremain < 0)
                            this.m_mainremain = 0;
                    }
                    if (this.m_adjustedstat.m_subturn > 0)
                    {
                        this.m_subremain -= (int)effect.m_effect.m_param[0];
                        if (this.m_subremain < 0)
                            this.m_subremain = 0;
                    }
                    break;

                case SkillEffectName.DEFBUFF:
                    // Leader DEFBUFF and DEFDEBUFF are left to the passive stat path.
                    if (buffinfo.m_skillinfo.m_skilldata.SKILL_TYPE == SkillType.LEADER)
                        break;

                    float atk = 0;
                    // Rebuilds adjusted stats from the equipment baseline with all current buffs,
                    // including the new one, and syncs the defence layer. It then heals by
                    // parameter 0 relative to equipment max HP, halved in user battles.
                    this.m_adjustedstat = this.m_equipstat;  // 一時的に取り急ぎ防御力をなおす
                    this.ApplyBuff(ref this.m_adjustedstat, false);
                    this.ApplyBuff(ref this.m_adjustedstat, true);
                    atk = effect.m_effect.GetParam(0, this.m_equipstat.m_maxhp);
                    this.m_defencestat = this.m_adjustedstat;

                    if (DungeonManager.Instance.IsUserBattle)
                        atk = Mathf.CeilToInt(atk * 0.5f);
                    this.Heal((int)atk);
                    if (atk > 0)
                        this.AddBattleText(SkillEffectName.HEAL);
                    break;

                case SkillEffectName.DEFDEBUFF:
                    if (buffinfo.m_skillinfo.m_skilldata.SKILL_TYPE == SkillType.LEADER)
                        break;

                    this.m_adjustedstat = this.m_equipstat;  // 一時的に取り急ぎ防御力をなおす
                    this.ApplyBuff(ref this.m_adjustedstat, false);
                    this.ApplyBuff(ref this.m_adjustedstat, true);
                    this.m_defencestat = this.m_adjustedstat;
                    break;

                case SkillEffectName.STUN:
                    if (this.m_adjustedstat.m_mainturn > 0)
                        this.m_mainremain += (int)effect.m_effect.m_effectdata.Duration;
                    if (this.m_adjustedstat.m_subturn > 0)
                        this.m_subremain += (int)effect.m_effect.m_effectdata.Duration;
                    this.AddEnlargeTurnUI();
                    break;

                case SkillEffectName.SLEEP:
                    if (this.m_adjustedstat.m_mainturn > 0)
                        this.m_mainremain += (int)effect.m_effect.m_effectdata.Duration;
                    if (this.m_adjustedstat.m_subturn > 0)
                        this.m_subremain += (int)effect.m_effect.m_effectdata.Duration;
                    this.AddEnlargeTurnUI();
                    break;
            }
        }
    }

    /// <summary>
    /// Releases the buff's status effect and icon references and refreshes the turn UI.
    /// </summary>
    private void OnDeleteBuff(BuffInfo buffinfo)
    {
        if (buffinfo.m_skillinfo.m_skilldata.STATUS_FX != "0")
        {
            this.OnAddDeleteStatusFX(buffinfo.m_skillinfo.m_skilldata.STATUS_FX, true);
        }
        if (buffinfo.m_skillinfo.m_skilldata.STATUS_ICON != "0")
        {
            this.OnAddDeleteStatusIcon(buffinfo.m_skillinfo.m_skilldata.STATUS_ICON, true);
        }
        this.UpdateTurnUI(true);
    }

    public void PlayVoice(VoiceType type)
    {
        if (this.m_voiceset == null)
            return;

        SoundMgr.Instance.PlayVoice(this.m_voiceset, type);
    }

    /// <summary>
    /// Monsters and party members gain no DP. The DF buff bonus is computed from the raw amount. A
    /// set DF_GAIN_ADJ above 100 scales the base outside user battles, e.g. 50 at 150 gives 75,
    /// then the bonus is added. The result is capped at m_dpmax.
    /// </summary>
    public void AddDp(int amount)
    {
        if (this.GetUnitType == UnitType.MonsterEnemy || this.GetUnitType == UnitType.PartyMember)
            return;

        int olddp = this.m_dp;

        int bufferpoint = this.GetDfBuff(amount);

        if (!DungeonManager.Instance.IsUserBattle && this.m_petsetdata != null && (int)this.m_petsetdata.DF_GAIN_ADJ > 100)
            amount = amount * (int)this.m_petsetdata.DF_GAIN_ADJ / 100;

        amount += bufferpoint;

        this.m_dp = Mathf.Min(this.m_dp + amount, (int)this.m_dpmax);

        // For the player with the DP button shown, the gain is displayed divided by 10, and
        // crossing 1000 plays the DP icon effect.
        if (UIDungeon.instance != null &&
            UIDungeon.instance.m_dpbutton.activeSelf &&
            this.GetUnitType == UnitType.Player)
        {
            if (this.m_dp > olddp)
            {
                EffectLayer.Instance.AddDPNumber((this.m_dp - olddp) / 10);
            }

            if (olddp < 1000 && this.m_dp >= 1000)
            {
                EffectLayer.Instance.AddEffect("FX_DP_ICON_01", 250, -245, 0);
            }
        }
    }

    /// <summary>
    /// One DP use costs 1000; the result is floored at 0.
    /// </summary>
    public void ConsumeDp()
    {
        this.m_dp -= 1000;

        if (this.m_dp < 0)
            this.m_dp = 0;
    }

    public void ShowStatusIconFX(bool enable)
    {
        if (this.IsDead)
        {
            return;
        }

        if (this.GetStatusIconRoot() != null)
        {
            this.GetStatusIconRoot().gameObject.SetActive(enable);
        }

        if (this.GetStatusFXRoot() != null)
        {
            this.GetStatusFXRoot().gameObject.SetActive(enable);
        }
    }

    public string GetPowerRank()
    {
        return DSUtil.GetPowerRank((int)this.m_level, this.m_EquipItem, this.m_EquipPet);
    }

    /// <summary>
    /// Returns the first matching effect across all buffs in list order, or null.
    /// </summary>
    public BuffEffectInfo GetBuffEffect(SkillEffectName effectname)
    {
        foreach (BuffInfo buff in this.m_bufflist)
        {
            foreach (BuffEffectInfo buffeffect in buff.m_effectlist)
            {
                if (buffeffect.m_effect.m_effectdata.EffectName == effectname)
                    return buffeffect;
            }
        }

        return null;
    }

    public List<BuffEffectInfo> GetBuffEffectList(SkillEffectName effectname)
    {
        List<BuffEffectInfo> list = new List<BuffEffectInfo>();

        foreach (BuffInfo buff in this.m_bufflist)
        {
            foreach (BuffEffectInfo buffeffect in buff.m_effectlist)
            {
                if (buffeffect.m_effect.m_effectdata.EffectName == effectname)
                    list.Add(buffeffect);
            }
        }

        return list;
    }

    /// <summary>
    /// Sums the absolute and relative forms of parameter index over active buffs and leader skills,
    /// each queried against a base of 1.
    /// </summary>
    public void GetBuffParam(SkillEffectName skilleffectname, int index, out int abs, out float rel)
    {
        abs = 0;
        rel = 0f;

        List<BuffEffectInfo> bufflist = this.GetBuffEffectList(skilleffectname);

        foreach (BuffEffectInfo bufeffect in bufflist)
        {
            abs += (int)bufeffect.m_effect.GetParam(index, 1, true);
            rel += bufeffect.m_effect.GetParam(index, 1, false);
        }

        List<SkillEffectInfo> leaderskilllist = this.GetLeaderSkillEffectList(skilleffectname);

        foreach (SkillEffectInfo effect in leaderskilllist)
        {
            abs += (int)effect.GetParam(index, 1, true);
            rel += effect.GetParam(index, 1, false);
        }
    }

    /// <summary>
    /// Adds each matching buff and leader-skill effect whose parameter 0 class filter accepts
    /// petclass. Parameter index is evaluated against relativebase, and each contribution is
    /// rounded up separately.
    /// </summary>
    public int GetBuffParam(SkillEffectName skilleffectname, DS_ServerClient.PetClass petclass, int index, int relativebase)
    {
        int adjusted = 0;

        List<BuffEffectInfo> bufflist = this.GetBuffEffectList(skilleffectname);

        foreach (BuffEffectInfo bufeffect in bufflist)
        {
            if (DSUtil.CheckPetClass(petclass, (int)bufeffect.m_effect.m_param[0]))
                adjusted += Mathf.CeilToInt(bufeffect.m_effect.GetParam(index, relativebase));
        }

        List<SkillEffectInfo> leaderskilllist = this.GetLeaderSkillEffectList(skilleffectname);

        foreach (SkillEffectInfo effect in leaderskilllist)
        {
            if (DSUtil.CheckPetClass(petclass, (int)effect.m_param[0]))
                adjusted += Mathf.CeilToInt(effect.GetParam(index, relativebase));
        }

        return adjusted;
    }

    public int GetAtkBuffDblAtkAdj(int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.ATKBUFF, DS_ServerClient.PetClass.MAXCOUNT, 2, relativebase);
    }

    public int GetDmgBuff(DS_ServerClient.PetClass petclass, int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.DMG_BUFF, petclass, 1, relativebase);
    }

    /// <summary>
    /// A monster owner's class takes precedence over a pet owner's; a skill with neither gets no
    /// bonus.
    /// </summary>
    public int GetDmgBuff(SkillInfo skillinfo, int relativebase)
    {
        if (skillinfo.m_monsterowner != null)
            return this.GetBuffParam(SkillEffectName.DMG_BUFF, skillinfo.m_monsterowner.m_class, 1, relativebase);

        if (skillinfo.m_owner != null)
            return this.GetBuffParam(SkillEffectName.DMG_BUFF, skillinfo.m_owner.m_class, 1, relativebase);

        return 0;
    }

    public int GetHpBuff(DS_ServerClient.PetClass petclass, int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.HP_BUFF, petclass, 1, relativebase);
    }

    public int GetDefDebuff(int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.DEFDEBUFF, DS_ServerClient.PetClass.MAXCOUNT, 1, relativebase);
    }

    public int GetDmgReduce(DS_ServerClient.PetClass petclass, int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.DMG_REDUCE, petclass, 1, relativebase);
    }

    public int GetBoostSkillHeal(int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.BOOST_SKILL_HEAL, DS_ServerClient.PetClass.MAXCOUNT, 0, relativebase);
    }

    public int GetBoostPotionHeal(int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.BOOST_POTION_HEAL, DS_ServerClient.PetClass.MAXCOUNT, 0, relativebase);
    }

    /// <summary>
    /// Lowers the rate by absolute resist and then scales it by 1 − relative, rounding up, e.g.
    /// (500 − 50) × (1 − 0.2) = 360.
    /// </summary>
    public int GetResistBuff(int relativebase)
    {
        int abs;
        float rel;
        this.GetBuffParam(SkillEffectName.RESIST_BUFF, 0, out abs, out rel);
        return Mathf.CeilToInt((relativebase - abs) * (1.0f - rel));
    }

    public int GetDfBuff(int relativebase)
    {
        return this.GetBuffParam(SkillEffectName.DF_BUFF, DS_ServerClient.PetClass.MAXCOUNT, 0, relativebase);
    }

    /// <summary>
    /// Applies only to the skill stored in its owner pet's skill slot 3.
    /// </summary>
    public int GetDfDmgBuff(SkillInfo skillinfo, int relativebase)
    {
        if (skillinfo.m_owner != null && skillinfo.m_owner.m_skilllist[3] == skillinfo)
            return this.GetBuffParam(SkillEffectName.DFDMG_BUFF, skillinfo.m_owner.m_class, 1, relativebase);
        else
            return 0;
    }

    /// <summary>
    /// Adds PVP_ATK_ADJ/100 to attack multipliers, e.g. 10 gives +0.1, but only in user battles
    /// with an active pet set.
    /// </summary>
    public float GetPetSetPvpAtkMultiplier()
    {
        if (this.m_petsetdata == null)
            return 0.0f;

        if (!DungeonManager.Instance.IsUserBattle)
            return 0.0f;

        return (int)this.m_petsetdata.PVP_ATK_ADJ / 100.0f;
    }

    /// <summary>
    /// Subtracted from attackers' multipliers as PVP_DEF_ADJ/100, under the same user-battle and
    /// pet-set conditions.
    /// </summary>
    public float GetPetSetPvpDefMultiplier()
    {
        if (this.m_petsetdata == null)
            return 0.0f;

        if (!DungeonManager.Instance.IsUserBattle)
            return 0.0f;

        return (int)this.m_petsetdata.PVP_DEF_ADJ / 100.0f;
    }
}
