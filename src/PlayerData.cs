/*
 * Holds the local player's data and runs it in battle: stats built from the level table,
 * equipment, pets, passives and buffs, item cooldowns counted in player turns, and damage queued
 * for UpdateDamageQueue. Awake publishes Instance and empties the equipment; Update then refreshes
 * stamina once a level is set and forwards dirty and stamina changes to GALRALIX.UI. It also
 * builds the verification data that stage requests carry. It expands inventories or recovers
 * stamina by sending BuyCashItemReqPacket for a magic-stone Sale_Cash row and showing the server's
 * result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DS_ServerClient;
using DS_ServerClient.SCPacket;
using static DS_Client_Network.Network.Session;

public class PlayerData : UserData
{
    /// <summary>
    /// Set in Awake, so it is null until a PlayerData wakes and then refers to the latest one;
    /// RecoveryStamina runs its coroutines through it.
    /// </summary>
    public static PlayerData Instance { get; private set; }

    public bool m_init;
    public bool m_summaryinfoupdate;

    public enum InvenExpansionResult
    {
        POSSIBLE,
        FULL,
        ALL_FULL
    }

    public class InvenExpansionInfo
    {
        public int beforeCapacity;
        public int afterCapacity;
        public int stoneCost;
    }

    /// <summary>
    /// Turns left before items sharing a UseCoolID can be used again; set by UseItem, lowered in
    /// StartTurn down to 0, and cleared by StartDungeon and EndDungeon.
    /// </summary>
    private Dictionary<string, int> m_itemcoolturn = new Dictionary<string, int>();
    private Dictionary<string, int> m_itemcoolturnmax = new Dictionary<string, int>();

    /// <summary>
    /// Empties every equipment slot and appends 30 zero entries to m_petlist before marking the
    /// data initialized.
    /// </summary>
    void Awake()
    {
        Instance = this;
        RemoveAllEquipItem();
        RemoveAllEquipConsumeItem();
        RemoveAllEquipPet();
        for (int i = 0; i < 30; ++i) m_petlist.Add(0);
        m_init = true;
    }

    void Update()
    {
        // 로그인 데이터가 들어온 뒤부터 스태미나 충전 시간을 갱신한다
        if ((int)m_level > 0)
            ApUpdate(false);
        UpdateDamageQueue();
        // The flag is lowered before the UI callback, so a change made during the callback sets it
        // again and is reported next frame.
        if (Dirty)
        {
            Dirty = false;
            GALRALIX.UI.OnUserDataChanged(this);
        }
        if (updatestamina)
        {
            updatestamina = false;
            GALRALIX.UI.OnStaminaUpdated();
        }
    }

    /// <summary>
    /// Ignores all answers but the PvP summary, which replaces m_pvpSummaryInfo, the source of
    /// GetVerifyData's Tier.
    /// </summary>
    void OnAnsPacket(RecvPacket packet)
    {
        if (packet.ID != (int)PacketIdEnum.SC_PvpSummaryInfoId) return;
        m_pvpSummaryInfo = packet.PacketObject.ToObject<PvpSummaryInfoPacket>();
        m_summaryinfoupdate = true;
    }

    public bool IsMaxLevel
    {
        get { return (int)m_level >= (int)MaxLevel; }
    }

    public void SaveDataToFile()
    {
        SaveDataToFile(false);
    }

    public bool SetEquipItem(int p_UniqueId, ItemEquipType p_eItemEquipType)
    {
        return SetEquipItem(p_UniqueId, p_eItemEquipType, false);
    }

    #region 전투
    public override UnitType GetUnitType { get { return UnitType.Player; } }

    public override void StartDungeon()
    {
        // Cooldowns are cleared after the base setup so none carry over from an earlier dungeon;
        // the pet set is refreshed last.
        base.StartDungeon();
        m_itemcoolturn.Clear();
        UpdatePetSet();
    }

    public override void SetParameters()
    {
        // Base stats come from the PC_Stat row for the current level, with HP starting full.
        PC_Stat_Data statData = DSTableDB.PC_Stat.rowsByLEVEL[(int)m_level];
        m_basestat.m_maxhp = m_hp = statData.HP;
        m_basestat.m_atk = statData.ATK;
        m_basestat.m_def = statData.DEF;
        m_basestat.m_defrate = 0;
        m_basestat.m_accuracy = statData.ACCURACY;
        m_basestat.m_evade = statData.EVADE;
        m_basestat.m_block = statData.BLK;
        m_basestat.m_dr = statData.DR;
        m_basestat.m_cdef = 0;
        m_hp_regen = statData.HP_REGEN;
        m_evaderate = 0.3f;
        m_classdominant = true;
        m_classrecessive = true;

        // Slot 0 is the main weapon and slot 1 the sub weapon; a non-weapon in slot 1 counts as
        // none.
        m_mainweapon = m_EquipItem[0];
        m_subweapon = m_EquipItem[1];
        if (m_subweapon != null && !m_subweapon.IsWeapon)
            m_subweapon = null;

        // Turns default to 2 without a main weapon and 0 without a sub weapon; both remaining
        // counts start at their full value.
        m_basestat.m_mainturn = 2;
        m_basestat.m_subturn = 0;
        if (m_mainweapon != null) m_basestat.m_mainturn = m_mainweapon.m_ATKTurn;
        if (m_subweapon != null) m_basestat.m_subturn = m_subweapon.m_ATKTurn;
        m_mainremain = m_basestat.m_mainturn;
        m_subremain = m_basestat.m_subturn;

        UpdateEquip();
    }

    /// <summary>
    /// Layers equipment, pets and passives onto the base stats in that order and keeps the result
    /// as m_equipstat; buffs are added by UpdateParameters, which alone is enough when only buffs
    /// change.
    /// </summary>
    public override void UpdateEquip()
    {
        m_adjustedstat = m_basestat;
        ApplyEquip(ref m_adjustedstat);
        ApplyPet(ref m_adjustedstat);
        ApplyPassive(ref m_adjustedstat);
        m_equipstat = m_adjustedstat;
        UpdateParameters();
    }

    public override void UpdateParameters()
    {
        // Starting from m_equipstat every time keeps buffs from stacking across calls; the result
        // of both ApplyBuff passes is also kept as m_defencestat.
        m_adjustedstat = m_equipstat;
        ApplyBuff(ref m_adjustedstat, false);
        ApplyBuff(ref m_adjustedstat, true);
        m_defencestat = m_adjustedstat;
        // HP is cut to a lowered max: max 400 with HP 450 leaves 400.
        if (m_hp > m_adjustedstat.m_maxhp)
            m_hp = m_adjustedstat.m_maxhp;
        m_class = (m_mainweapon != null) ? m_mainweapon.m_class : PetClass.WAR;
    }

    public override void StartTurn()
    {
        base.StartTurn();
        foreach (PetData pet in m_EquipPet)
        {
            if (pet != null)
                pet.StartTurn();
        }
        // 아이템 쿨턴은 플레이어 턴마다 하나씩 줄어든다
        foreach (string coolid in new List<string>(m_itemcoolturn.Keys))
        {
            // Keys are copied into a list first so values can be written while looping. A cooldown
            // of 2 reaches 0 after two player turns, and 0 stays 0.
            if (m_itemcoolturn[coolid] > 0)
                m_itemcoolturn[coolid]--;
        }
        m_phase = PlayerPhase.CheckMainWeapon;
    }

    public bool CheckCounter()
    {
        if (!GetTutorialFlag(TutorialType.PROLOGUE))
            return false;
        bool ret = false;
        // Every pet's CheckCounter runs even after one returns true; the combined result is kept
        // in m_counterattack.
        foreach (PetData pet in m_EquipPet)
        {
            if (pet != null && pet.CheckCounter())
                ret = true;
        }
        m_counterattack = ret;
        return ret;
    }

    /// <summary>
    /// Ends a counter chain: stats are recomputed, every pet returns to its default active skill,
    /// and the counter flag clears.
    /// </summary>
    public void ChainCounterSkillEnd()
    {
        UpdateParameters();
        foreach (PetData pet in m_EquipPet)
        {
            if (pet != null)
                pet.m_currentactiveskill = pet.m_defaultactiveskill;
        }
        m_counterattack = false;
    }

    public override bool Damage(DamageInfo damageinfo)
    {
        // Death is decided by the base class; the DamageInfo is then queued for UpdateDamageQueue,
        // which Update calls each frame.
        bool dead = base.Damage(damageinfo);
        m_damagequeue.Enqueue(damageinfo);
        UpdateHpSlider();
        return dead;
    }

    public override int Heal(int amount)
    {
        int heal = base.Heal(amount);
        if (heal > 0)
            EffectLayer.Instance.AddNumber(heal, 6, m_center);
        UpdateHpSlider();
        return heal;
    }

    public override void AddDamageNumber(DamageInfo damage)
    {
        EffectLayer.Instance.AddNumber(damage, 3, m_center);
    }

    public override void AttackedByMelee(DamageInfo damageinfo, BattleEvent battleevent, ItemData weapon, bool guard)
    {
        // Hits on a dead player are ignored, as in the other Attacked and Healed handlers.
        if (IsDead) return;
        Damage(damageinfo);
        AddBattleText(battleevent);
    }

    public override void AttackedBySkill(DamageInfo damageinfo, BattleEvent battleevent, SkillInfo skillinfo, bool guard)
    {
        if (IsDead) return;
        Damage(damageinfo);
        AddBattleText(battleevent);
    }

    public override void HealedBySkill(int heal, SkillInfo skillinfo)
    {
        if (IsDead) return;
        Heal(heal);
    }

    public override void AttackedByInterval(int damage)
    {
        if (IsDead) return;
        Damage(new DamageInfo(damage, 0, PetClass.WAR));
    }

    public override void Evade()
    {
        AddBattleText(BattleEvent.EvadeAttack);
    }

    public override void UpdateStatusIcon()
    {
        if (GetStatusIconRoot() == null || m_statusiconcount.Count == 0)
            return;
        // 1초마다 아이콘 하나씩 돌아가며 보여준다
        int current = (int)Time.time % m_statusiconcount.Count;
        // alpha follows the fractional second f as 4f: it rises from 0 to 1 over the first
        // quarter, holds at 1, then falls as 4-4f back to 0 over the last quarter. At Time.time
        // 7.9 with three icons, icon 7 % 3 = 1 shows with alpha 4 - 3.6 = 0.4 and the rest get 0.
        float alpha = (Time.time - (int)Time.time) * 4;
        if (alpha > 3) alpha = 4 - alpha;
        else if (alpha > 1) alpha = 1;
        int index = 0;
        // Icons are indexed in key enumeration order; a name with no child under the root still
        // takes an index.
        foreach (string n in m_statusiconcount.Keys)
        {
            Transform target = m_statusiconroot.FindChild(n);
            if (target != null)
                target.GetComponent<UITexture>().alpha = (index == current) ? alpha : 0;
            index++;
        }
    }

    public void InstantHeal(int amount)
    {
        if (Heal(amount) > 0)
            AddBattleText(SkillEffectName.HEAL);
    }

    public void UpdateHeal()
    {
        ShowBattleTexts();
        Notify();
    }

    /// <summary>
    /// 던전 안의 포션 사용: 수량은 로컬에서 줄이고, 스테이지 종료 때 GetConsumeItemVerifyData로 서버에 보낸다.
    /// 프롤로그의 포션은 인벤토리에 없으므로 장착 슬롯에서 먼저 찾는다.
    /// </summary>
    public void UseItem(int p_UniqueId)
    {
        // Equipped slots are searched before the inventory. A missing item, an amount of 0 or an
        // active cooldown on its UseCoolID ends the call with no effect.
        ItemData item = m_EquipConsumeItem.Find((x) => { return x != null && x.UniqueId == p_UniqueId; }) ?? GetItem(p_UniqueId);
        if (item == null || item.Amount <= 0 || GetItemCoolTurn(item.UseCoolID) > 0)
            return;

        item.Amount = (int)item.Amount - 1;
        // An empty id or "0" sets no cooldown; otherwise both the remaining and the full cooldown
        // become UseCoolTurn.
        if (!string.IsNullOrEmpty(item.UseCoolID) && item.UseCoolID != "0")
        {
            m_itemcoolturn[item.UseCoolID] = (int)item.UseCoolTurn;
            m_itemcoolturnmax[item.UseCoolID] = (int)item.UseCoolTurn;
        }

        SkillInfo info = new SkillInfo(item.UseSkillName);
        // With skill data, SkillAttack runs for the player and, for an area skill, again for every
        // party member, using the player's adjusted stats; Notify runs either way.
        if (info.m_skilldata != null)
        {
            SkillAttack(this, m_adjustedstat, info, 1f);
            if (info.IsAreaTarget)
            {
                foreach (PartyMember member in DungeonManager.Instance.m_partymember)
                    SkillAttack(member, m_adjustedstat, info, 1f);
            }
            ShowBattleTexts();
        }
        Notify();
    }

    public int GetItemCoolTurn(string p_CoolId)
    {
        int turn;
        if (p_CoolId != null && m_itemcoolturn.TryGetValue(p_CoolId, out turn))
            return turn;
        return 0;
    }

    public int GetItemCoolTurnMax(string p_CoolId)
    {
        int turn;
        if (p_CoolId != null && m_itemcoolturnmax.TryGetValue(p_CoolId, out turn))
            return turn;
        return 0;
    }

    public void EndDungeon()
    {
        ClearBuffs();
        m_itemcoolturn.Clear();
        m_counterattack = false;
    }

    /// <summary>
    /// 프롤로그가 끝나면 튜토리얼용 장비를 벗기고 서버에서 실제 데이터를 다시 받는다.
    /// </summary>
    public void ResetAll()
    {
        RemoveAllEquipItem();
        RemoveAllEquipConsumeItem();
        RemoveAllEquipPet();
        ClearBuffs();

        // Reason NORMAL, with IsLogin and DataErrorType left at their defaults, false and 0, and
        // null passed as the second Send argument.
        CSPacket.RequestUserFullDataPacket req = new CSPacket.RequestUserFullDataPacket();
        req.Reason = FullDataReason.NORMAL;
        GALRALIX.Server.Send(req, null);
    }
    #endregion

    #region 튜토리얼 장비
    public void EquipTutorialItem(int p_Slot, int p_TableId, int p_Level)
    {
        m_EquipItem[p_Slot] = ItemData.CreateItem(p_TableId, 0, p_Level, 0, 1);
    }

    public void EquipTutorialPet(int p_Slot, int p_TableId, int p_Level)
    {
        PetData pet = PetData.Create(p_TableId, p_Level);
        if (pet != null)
            pet.SetOwner(this);
        m_EquipPet[p_Slot] = pet;
    }

    public void EquipTutorialPotion(int p_Slot, int p_TableId)
    {
        ItemData item = ItemData.CreateItem(p_TableId, 0, 0, 0, 1);
        m_EquipConsumeItem[p_Slot] = item;
    }
    #endregion

    #region 검증 데이터
    public SharedUserData GetVerifyData()
    {
        // Builds the SharedUserData type that stage enter and finish requests carry as VerifyData.
        SharedUserData data = new SharedUserData();
        data.UserId = ServerMgr.Instance.UserUniqueId;
        data.Name = m_name;
        data.CharId = m_charid;
        data.Level = (short)(int)m_level;
        // Tier is 0 until a PvP summary has arrived.
        data.Tier = (m_pvpSummaryInfo != null) ? m_pvpSummaryInfo.Tier : 0;
        // Both arrays follow the slot counts and positions: an empty slot leaves a null entry at
        // its index.
        data.EquippedItemList = new SharedItemData[m_EquipItem.Count];
        for (int i = 0; i < m_EquipItem.Count; ++i)
            data.EquippedItemList[i] = ToSharedItemData(m_EquipItem[i]);
        data.PetList = new PetInfo[m_EquipPet.Count];
        for (int i = 0; i < m_EquipPet.Count; ++i)
        {
            PetData pet = m_EquipPet[i];
            if (pet == null) continue;
            data.PetList[i] = new PetInfo()
            {
                PetUID = (int)pet.UniqueId,
                PetTableID = (int)pet.m_tableid,
                Lv = (byte)(int)pet.m_level,
                CurExp = (int)pet.m_EXP,
                Grade = (byte)(int)pet.m_grade,
                TrainingStep = (byte)(int)pet.m_trainingstep
            };
        }
        return data;
    }

    /// <summary>
    /// Unlike GetVerifyData, empty slots are skipped, so positions need not match slots; amounts
    /// reflect UseItem's local decrements to these slot items.
    /// </summary>
    public List<SharedItemData> GetConsumeItemVerifyData()
    {
        List<SharedItemData> list = new List<SharedItemData>();
        foreach (ItemData item in m_EquipConsumeItem)
        {
            if (item != null)
                list.Add(ToSharedItemData(item));
        }
        return list;
    }

    private static SharedItemData ToSharedItemData(ItemData item)
    {
        if (item == null) return null;
        return new SharedItemData()
        {
            ItemUniqueId = (int)item.UniqueId,
            TableId = (int)item.TableID,
            Amount = (int)item.Amount,
            Exp = (int)item.EXP,
            Level = (short)(int)item.RefineLevel
        };
    }
    #endregion

    #region 인벤토리 확장
    /// <summary>
    /// Returns the first row of the purchase type whose COST_TYPE equals the MAGICSTONE name, or
    /// null if there is none.
    /// </summary>
    private static Sale_Cash_Data GetSaleCash(SaleCashPurchaseType p_Type)
    {
        foreach (Sale_Cash_Data data in DSTableDB.Sale_Cash.SelectByPURCHASE_TYPE(p_Type.ToString()))
        {
            if (data.COST_TYPE == SaleCashCostType.MAGICSTONE.ToString())
                return data;
        }
        return null;
    }

    private int InventoryCount(DropItemType p_Type)
    {
        return (p_Type == DropItemType.PET) ? PetInventory.Count : ItemInventory.Count;
    }

    private int InventoryMax(DropItemType p_Type)
    {
        return (p_Type == DropItemType.PET) ? MaxPetInventory : MaxItemInventory;
    }

    public InvenExpansionInfo GetInventoryExpansionInfo(DropItemType p_Type)
    {
        Sale_Cash_Data data = GetSaleCash(p_Type == DropItemType.PET ? SaleCashPurchaseType.PET_INVEN : SaleCashPurchaseType.ITEM_INVEN);
        InvenExpansionInfo info = new InvenExpansionInfo();
        // With max 50, PURCHASE_AMOUNT 10 and COST_AMOUNT "20" this gives 50, 60 and 20; a
        // non-numeric COST_AMOUNT throws FormatException.
        info.beforeCapacity = InventoryMax(p_Type);
        info.afterCapacity = info.beforeCapacity + ((data != null) ? (int)data.PURCHASE_AMOUNT : 0);
        info.stoneCost = (data != null) ? int.Parse(data.COST_AMOUNT) : 0;
        return info;
    }

    /// <summary>
    /// 레벨별 최대 용량(PC_Level_Up ITEM_INVEN/PET_INVEN)을 넘게는 확장할 수 없다. FULL은 더 확장할 수 없을 때,
    /// ALL_FULL은 더 확장할 수도 없고 (받을 아이템을 넣을) 빈 칸도 없을 때.
    /// </summary>
    public InvenExpansionResult InventoryExpansionIsPossibleCheck(DropItemType p_Type, ItemData p_TakeItem = null)
    {
        InvenExpansionInfo info = GetInventoryExpansionInfo(p_Type);
        PC_Level_Up_Data leveldata;
        int limit = 0;
        // A level missing from PC_Level_Up leaves the limit at 0, so expansion is never possible.
        if (DSTableDB.PC_Level_Up.rowsByLEVEL.TryGetValue((int)m_level, out leveldata))
            limit = (p_Type == DropItemType.PET) ? (int)leveldata.PET_INVEN : (int)leveldata.ITEM_INVEN;

        // With before 50 and after 60, a limit of 60 allows expansion; with 55 the count decides:
        // 50 items plus a pending item gives 51 > 50, ALL_FULL, and 50 alone gives FULL.
        if (info.afterCapacity > info.beforeCapacity && info.afterCapacity <= limit)
            return InvenExpansionResult.POSSIBLE;

        int count = InventoryCount(p_Type) + ((p_TakeItem != null) ? 1 : 0);
        return (count > info.beforeCapacity) ? InvenExpansionResult.ALL_FULL : InvenExpansionResult.FULL;
    }

    public bool ItemInventoryExpansionCommon()
    {
        return InventoryExpansionCommon(DropItemType.ITEM, null);
    }

    public bool PetInventoryExpansionCommon()
    {
        return InventoryExpansionCommon(DropItemType.PET, null);
    }

    public bool ItemInventoryExpansionFromTake(ItemData p_Item)
    {
        return InventoryExpansionCommon(DropItemType.ITEM, p_Item);
    }

    /// <summary>
    /// 빈 칸이 있으면 true. 꽉 찼으면 확장/판매(확장할 수 없으면 판매만) 창을 띄우고 false.
    /// </summary>
    private bool InventoryExpansionCommon(DropItemType p_Type, ItemData p_TakeItem)
    {
        if (InventoryCount(p_Type) < InventoryMax(p_Type))
            return true;

        bool pet = (p_Type == DropItemType.PET);
        if (InventoryExpansionIsPossibleCheck(p_Type, p_TakeItem) == InvenExpansionResult.POSSIBLE)
        {
            InvenExpansionInfo info = GetInventoryExpansionInfo(p_Type);
            // The format gets the current capacity, the capacity after expanding and the stone
            // cost as its three arguments.
            string format = DSUtil.OutputString(pet ? "STR_CAUTION_PET_INVEN_FULL" : "STR_CAUTION_ITEM_INVEN_FULL", StringTableType.UI);
            GALRALIX.UI.ShowDialog(UIDialog.Type.EXPANDSELL, string.Format(format, info.beforeCapacity, info.afterCapacity, info.stoneCost), true,
                pet ? new UIDialog.Callback(OnPetInvenFull) : new UIDialog.Callback(OnItemInvenFull));
        }
        else
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.SELL, DSUtil.OutputString(pet ? "STR_CAUTION_PET_INVEN_FULL_CONFIRM" : "STR_CAUTION_ITEM_INVEN_FULL_CONFIRM", StringTableType.UI), true,
                pet ? new UIDialog.Callback(OnPetInvenSell) : new UIDialog.Callback(OnItemInvenSell));
        }
        return false;
    }

    public void OnItemInvenExpansion(bool bResult)
    {
        if (bResult) ItemInventoryExpansionProcess();
    }

    public void OnPetInvenExpansion(bool bResult)
    {
        if (bResult) PetInventoryExpansionProcess();
    }

    // 확장/판매 창: 확장 버튼이 true, 판매 버튼이 false
    void OnItemInvenFull(bool bExpand)
    {
        if (bExpand) ItemInventoryExpansionProcess();
        else OnItemInvenSell(false);
    }

    void OnPetInvenFull(bool bExpand)
    {
        if (bExpand) PetInventoryExpansionProcess();
        else OnPetInvenSell(false);
    }

    void OnItemInvenSell(bool bResult)
    {
        // The page's static filter and dirty flag are set before it is pushed. The flag argument
        // is not read, so the sell page also opens when OnItemInvenFull passes false.
        UIItemSelect.m_filter = ItemSelectMode.SELL;
        UIItemSelect.m_dirty = true;
        GALRALIX.UI.PushPage("Item_Select");
    }

    void OnPetInvenSell(bool bResult)
    {
        UIPetSelect.m_mode = PetSelectMode.SELL;
        UIPetSelect.m_dirty = true;
        UIPetSelect.m_selectedpetlist.Clear();
        GALRALIX.UI.PushPage("Pet_Select");
    }

    public void ItemInventoryExpansionProcess()
    {
        StartCoroutine(BuyCashItem(GetSaleCash(SaleCashPurchaseType.ITEM_INVEN), "STR_UI_INVEN_EXPANSION_COMPLETE"));
    }

    public void PetInventoryExpansionProcess()
    {
        StartCoroutine(BuyCashItem(GetSaleCash(SaleCashPurchaseType.PET_INVEN), "STR_UI_INVEN_EXPANSION_COMPLETE"));
    }
    #endregion

    #region 스태미나 회복
    /// <summary>
    /// Static coroutine that runs its waits through Instance and ends at once when there is no
    /// magic-stone stamina row or no Instance. The YES_NO dialog gets COST_AMOUNT as its format
    /// argument, and only a yes leads to the purchase, which shows no success message.
    /// </summary>
    public static IEnumerator RecoveryStamina()
    {
        Sale_Cash_Data data = GetSaleCash(SaleCashPurchaseType.RECOVER_STAMINA);
        if (data == null || Instance == null)
            yield break;

        bool confirm = false;
        string format = DSUtil.OutputString("STR_UI_COMMON_STAMINARECOVERY", StringTableType.UI);
        yield return Instance.StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.YES_NO, string.Format(format, data.COST_AMOUNT), true, x => confirm = x));
        if (!confirm)
            yield break;

        yield return Instance.StartCoroutine(Instance.BuyCashItem(data, null));
    }
    #endregion

    /// <summary>
    /// 마법석으로 사는 상품(Sale_Cash)을 산다. 결과(용량, 스태미나, 마법석)는 서버가 갱신 패킷으로 보내준다.
    /// </summary>
    private IEnumerator BuyCashItem(Sale_Cash_Data p_Data, string p_SuccessMsg)
    {
        if (p_Data == null)
            yield break;

        CSPacket.BuyCashItemReqPacket req = new CSPacket.BuyCashItemReqPacket();
        req.CashItemId = (int)p_Data.ID;
        JObject jobj = null;
        // jobj is null if the callback did not set it, and the coroutine then ends with no dialog.
        yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, x => jobj = x));
        if (jobj == null)
            yield break;

        BuyItemResultPacket ans = jobj.ToObject<BuyItemResultPacket>();
        // Checked before the general error so missing stones get their own dialog, which can lead
        // to the cash shop.
        if (ans.ErrorCode == ContentsErrorCode.NOT_ENOUGH_MAGICSTONE)
        {
            GALRALIX.UI.ShowDialog(UIDialog.Type.YES_NO, DSUtil.OutputString("STR_CAUTION_NOT_ENOUGH_MAGICSTONE", StringTableType.UI), true, OnStoreMagicStone);
            yield break;
        }
        if (ans.ErrorCode != ContentsErrorCode.SUCCESS)
        {
            DSUtil.ShowShareErrorMessage(ans.ErrorCode);
            yield break;
        }

        if (UICashMenu.Instance != null)
            UICashMenu.Instance.UpdateUI();
        if (p_SuccessMsg != null)
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString(p_SuccessMsg, StringTableType.UI), true, null);
    }

    void OnStoreMagicStone(bool bResult)
    {
        if (!bResult)
            return;
        // A yes opens the cash shop page unless payment is locked or ended, in which case a
        // message is shown instead.
        if (OptionData.Instance.LockPayment || OptionData.Instance.EndPayment)
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSStr.Get(DSStrID.STR_CAUTION_LOCK_PAYMENT_MSG), true, null);
        else
            GALRALIX.UI.PushPage("ItemShop_Cash");
    }
}
