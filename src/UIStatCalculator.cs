/*
 * Computes the player stats a UI shows from PlayerData base stats, six equipment slots and
 * equipped pets, passing most results through PlayerData.Instance.ApplyPassive. UpdateStat fills
 * stat with three families: totals with gear and pets, the E-prefixed ones with pets but no gear,
 * and the P-prefixed ones with gear but no pets. The constructor copies the currently equipped
 * items; Equip and UnEquip change one local slot and recompute, so a page can preview a change
 * without touching PlayerData. Both return this for chaining, and every call recomputes all stats
 * from scratch.
 */
using UnityEngine;
using DS_ServerClient;

public class UIStatCalculator
{
    /// <summary>
    /// Output of UpdateStat. Each recompute that passes the PlayerData check overwrites every field
    /// it lists.
    /// </summary>
    public UIPlayerStat stat;
    /// <summary>
    /// Local copies of the item in each slot; null means empty, and every formula checks for it.
    /// Changing these affects only this calculator.
    /// </summary>
    public ItemData itemPrimary;
    public ItemData itemSecondary;
    public ItemData itemUpper;
    public ItemData itemLower;
    public ItemData itemAcc1;
    public ItemData itemAcc2;


    /// <summary>
    /// Without PlayerData.Instance the slots stay null and UpdateStat returns at once, leaving stat
    /// as it was.
    /// </summary>
    public UIStatCalculator()
    {
        if (PlayerData.Instance != null)
        {
            // Chest and leggings map to itemUpper and itemLower; the other four fields keep their
            // slot names.
            this.itemPrimary = PlayerData.Instance.GetEquipedItemInfo(ItemEquipType.PRIMARY);
            this.itemSecondary = PlayerData.Instance.GetEquipedItemInfo(ItemEquipType.SECONDARY);
            this.itemUpper = PlayerData.Instance.GetEquipedItemInfo(ItemEquipType.CHEST);
            this.itemLower = PlayerData.Instance.GetEquipedItemInfo(ItemEquipType.LEGGINGS);
            this.itemAcc1 = PlayerData.Instance.GetEquipedItemInfo(ItemEquipType.ACCESSORIES1);
            this.itemAcc2 = PlayerData.Instance.GetEquipedItemInfo(ItemEquipType.ACCESSORIES2);
        }

        UpdateStat();
    }

    private void UpdateStat()
    {
        // GetPetStat reads PlayerData.Instance without a check, so it relies on this guard and on
        // the one at the top of each stat method.
        if (PlayerData.Instance == null) return;

        // Full stats: base, all gear and pets.
        stat.attack = Attack();
        stat.defence = Defence();
        stat.accuracy = Accuracy();
        stat.evade = Evade();
        stat.boostLight = BoostLight();
        stat.boostNeutral = BoostNeutral();
        stat.boostDark = BoostDark();
        stat.hp = HP();
        // Level is copied straight from PlayerData, with no slot or pet input.
        stat.level = PlayerData.Instance.m_level;
        // Both sides are cast to float, so 150 of 600 gives 0.25 instead of integer 0.
        stat.expRatio = (float)PlayerData.Instance.EXP / (float)(PlayerData.Instance.MaxEXP);

        // Pets only: base stats plus pets, with no equipped items.
        stat.ehp = EHP();
        stat.eattack = EAttack();
        stat.edefence = EDefence();
        stat.eaccuracy = EAccuracy();
        stat.eevade = EEvade();

        // Items only: base stats plus the six slots, with no pets.
        stat.php = PHP();
        stat.pattack = PAttack();
        stat.pdefence = PDefence();
        stat.paccuracy = PAccuracy();
        stat.pevade = PEvade();

        // Rubit is cast to int here, and stamina shows the maximum, not the current value.
        stat.rubit = (int)PlayerData.Instance.Rubit;
        stat.stamina = PlayerData.Instance.MaxStamina;
    }


    /// <summary>
    /// A slot outside the six listed leaves every field unchanged but still triggers a recompute.
    /// For example, new UIStatCalculator().Equip(item, ItemEquipType.CHEST).stat previews a chest
    /// change.
    /// </summary>
    public UIStatCalculator Equip(ItemData item, ItemEquipType slot)
    {
        switch (slot)
        {
            case ItemEquipType.PRIMARY: itemPrimary = item; break;
            case ItemEquipType.SECONDARY: itemSecondary = item; break;
            case ItemEquipType.CHEST: itemUpper = item; break;
            case ItemEquipType.LEGGINGS: itemLower = item; break;
            case ItemEquipType.ACCESSORIES1: itemAcc1 = item; break;
            case ItemEquipType.ACCESSORIES2: itemAcc2 = item; break;
        }
        // Recomputes every stat, not just the ones this slot affects.
        UpdateStat();
        return this;
    }


    /// <summary>
    /// Uses the same slot mapping as Equip; a cleared slot is treated as empty by every formula.
    /// </summary>
    public UIStatCalculator UnEquip(ItemEquipType slot)
    {
        switch (slot)
        {
            case ItemEquipType.PRIMARY: itemPrimary = null; break;
            case ItemEquipType.SECONDARY: itemSecondary = null; break;
            case ItemEquipType.CHEST: itemUpper = null; break;
            case ItemEquipType.LEGGINGS: itemLower = null; break;
            case ItemEquipType.ACCESSORIES1: itemAcc1 = null; break;
            case ItemEquipType.ACCESSORIES2: itemAcc2 = null; break;
        }
        // Returns this, so an unequip can chain into further Equip calls.
        UpdateStat();
        return this;
    }

    /// <summary>
    /// Sums attack, accuracy, defence, evade and max HP over the pets in play into a new UnitBase.
    /// It rebuilds the list on every call, several times per UpdateStat.
    /// </summary>
    UnitBase GetPetStat()
    {
        UnitBase _StatBasePet = new UnitBase();
        System.Collections.Generic.List<PetData> _PetData = new System.Collections.Generic.List<PetData>();
        // On the Pet_Equip page the pending selection counts instead of the saved pets: group g
        // uses temp list entries 6g to 6g+5, so group 2 reads indices 12 to 17.
        if (GALRALIX.UI.GetCurrentPage() == "Pet_Equip")
        {
            for(int i  = 0; i < 6; i++)
            {
                _PetData.Add(PlayerData.Instance.GetPetData(UIPetEquip.m_temppetlist[(UIPetEquip.m_temppetgroup * 6) + i]));
            }
        }
        else
        {
            // On any other page, the pets PlayerData lists as equipped are used.
            foreach(PetData pet in PlayerData.Instance.EquipPet)
            {
                _PetData.Add(pet);
            }
        }


        foreach(PetData pet in _PetData)
        {
            // Null entries add nothing.
            if (pet == null)
                continue;

            _StatBasePet.m_atk += pet.m_basestat.m_atk;
            _StatBasePet.m_accuracy += pet.m_basestat.m_accuracy;
            _StatBasePet.m_def += pet.m_basestat.m_def;
            _StatBasePet.m_evade += pet.m_basestat.m_evade;
            _StatBasePet.m_maxhp += pet.m_basestat.m_maxhp;
        }

        return _StatBasePet;
    }

    /// <summary>
    /// Adds non-weapon gear and pets to base attack, then picks a formula based on what fills the
    /// two weapon slots. No passive is applied, and the float result is truncated to int.
    /// </summary>
    int Attack()
    {
        if (PlayerData.Instance == null) return 0;

        float finalAttack = 0.0f;
        float charAttack = PlayerData.Instance.m_basestat.m_atk;
        float equipAttack = Attack_ItemsNotWeapon();
        // Pet attack joins the same sum, so the weapon formulas halve or scale it along with base
        // and gear.
        equipAttack += GetPetStat().m_atk;

        // Bare hands and a lone shield both halve the combined sum, so 60 becomes 30.
        if (itemPrimary == null && itemSecondary == null) //무기 없음
        {
            finalAttack = (charAttack + equipAttack) * 0.5f * 1; //맨손
        }
        else if (itemPrimary != null && itemSecondary == null) //Primary
        {
            ItemData i = itemPrimary;
            finalAttack = PrimaryAttack( i, charAttack + equipAttack);
        }
        else if (itemPrimary == null && itemSecondary != null) //Secondary
        {
            // A shield does not count as a weapon; its m_ATK is already in equipAttack.
            if( itemSecondary.ItemCategory == ItemCategory.SHIELD)
            {
                finalAttack = (charAttack + equipAttack) * 0.5f * 1; //방패
            }
            else
            {
                ItemData i = itemSecondary;
                // A lone non-shield secondary uses the dual-wield rate even with the primary slot
                // empty, for example 0.3 of the whole sum.
                finalAttack = SecondaryAttack(i, charAttack + equipAttack);
            }
        }
        else if (itemPrimary != null && itemSecondary != null) //(Both)
        {
            // A shield beside a weapon leaves only the primary formula.
            if( itemSecondary.ItemCategory == ItemCategory.SHIELD )
            {
                ItemData i = itemPrimary;
                finalAttack = PrimaryAttack( i, charAttack + equipAttack);
            }
            else
            {
                //Primary
                ItemData i = itemPrimary;
                float primary = PrimaryAttack(i, charAttack + equipAttack);

                //Secondary
                ItemData k = itemSecondary;
                float secondary = SecondaryAttack(k, charAttack + equipAttack);

                // Each hand adds the full base, gear and pet sum again, scaled by its own formula.
                finalAttack = primary + secondary;
            }
        }

        // Truncation toward zero: 29.9 becomes 29.
        return (int)finalAttack;
    }


    float PrimaryAttack(ItemData p_Item, float p_State)
    {
        // (Max + ATK + Min + ATK) * 0.5 is the midpoint of Min and Max plus ATK. With Max 20, Min
        // 10 and ATK 10, this gives 25; with p_State 35 and m_ATKTurn 2, the result is (25 + 35) /
        // 2 = 30.
        float atk = (p_Item.m_MaxATK + p_Item.m_ATK + p_Item.m_MinATK + p_Item.m_ATK) * 0.5f;
        // m_ATKTurn divides the whole sum, including base, gear and pets.
        atk = (atk + p_State) / p_Item.m_ATKTurn;
        return atk;
    }


    float SecondaryAttack(ItemData p_Item, float p_State)
    {
        float atk = (p_Item.m_MaxATK + p_Item.m_ATK + p_Item.m_MinATK + p_Item.m_ATK) * 0.5f;
        // DualWieldRate is a percentage: 60 with m_ATKTurn 2 gives 0.3, so the secondary hand adds
        // (25 + 35) * 0.3 = 18.
        float rate = (((float)p_Item.DualWieldRate * 0.01f) / p_Item.m_ATKTurn);
        atk = (atk + p_State) * rate;
        return atk;
    }

    /// <summary>
    /// Uses the same slot cases as Attack, but weapon accuracy is added to the sum instead of
    /// scaling it, and the result goes through ApplyPassive.
    /// </summary>
    int Accuracy()
    {
        if (PlayerData.Instance == null) return 0;

        float finalAccuracy = 0.0f;
        float charAccuracy = PlayerData.Instance.m_basestat.m_accuracy;
        float equipAccuracy = Accuracy_ItemsNotWeapon();
        equipAccuracy += GetPetStat().m_accuracy;

        if (itemPrimary == null && itemSecondary == null) //무기 없음
        {
            finalAccuracy = charAccuracy + equipAccuracy;
        }
        else if (itemPrimary != null && itemSecondary == null) //Primary
        {
            ItemData i = itemPrimary;
            finalAccuracy = i.m_ACC + charAccuracy + equipAccuracy ;
        }
        else if (itemPrimary == null && itemSecondary != null) //Secondary
        {
            if( itemSecondary.ItemCategory == ItemCategory.SHIELD)
            {
                finalAccuracy = charAccuracy + equipAccuracy;
            }
            else
            {
                ItemData i = itemSecondary;
                finalAccuracy = i.m_ACC + charAccuracy + equipAccuracy ;
            }
        }
        else if (itemPrimary != null && itemSecondary != null) //(Both)
        {
            if(itemSecondary.ItemCategory == ItemCategory.SHIELD )
            {
                ItemData i = itemPrimary;
                finalAccuracy = i.m_ACC + charAccuracy + equipAccuracy ;
            }
            else
            {
                ItemData i = itemPrimary, k = itemSecondary;
                // Two weapons average the two hand totals, which keeps base and gear whole: m_ACC
                // 10 and 20 with a base-plus-gear of 35 give (45 + 55) * 0.5 = 50.
                finalAccuracy = (i.m_ACC + charAccuracy + equipAccuracy + k.m_ACC + charAccuracy + equipAccuracy) * 0.5f;
            }
        }

        // ApplyPassive gets a fresh UnitBase carrying only accuracy, and the field read back
        // afterwards is the result.
        UnitBase playerStats = new UnitBase();
        playerStats.m_accuracy = (DSInt)finalAccuracy;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_accuracy;
    }

    /// <summary>
    /// Attack from everything except weapons; the secondary slot counts only when it holds a
    /// shield.
    /// </summary>
    float Attack_ItemsNotWeapon()
    {
        float result = 0;

        // A non-shield secondary is handled by the weapon formulas instead, so this category check
        // keeps it from counting twice.
        if (itemSecondary != null && itemSecondary.ItemCategory == ItemCategory.SHIELD )
        {
            result += itemSecondary.m_ATK;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_ATK;
        }
        if (itemLower != null)
        {
            result += itemLower.m_ATK;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_ATK;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_ATK;
        }

        return result;
    }


    /// <summary>
    /// Mirrors Attack_ItemsNotWeapon for m_ACC.
    /// </summary>
    float Accuracy_ItemsNotWeapon()
    {
        float result = 0;
        if (itemSecondary != null && itemSecondary.ItemCategory == ItemCategory.SHIELD )
        {
            result += itemSecondary.m_ACC;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_ACC;
        }
        if (itemLower != null)
        {
            result += itemLower.m_ACC;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_ACC;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_ACC;
        }
        return result;
    }


    /// <summary>
    /// Unlike attack and accuracy, all six slots add their m_DEF directly, weapons included, before
    /// pets and passives.
    /// </summary>
    int Defence()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_def;

        if (itemPrimary != null)
        {
            result += itemPrimary.m_DEF;
        }
        if (itemSecondary != null)
        {
            result += itemSecondary.m_DEF;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_DEF;
        }
        if (itemLower != null)
        {
            result += itemLower.m_DEF;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_DEF;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_DEF;
        }
        // Pet defence is added before ApplyPassive, so passives see the full total.
        result += GetPetStat().m_def;

        UnitBase playerStats = new UnitBase();
        playerStats.m_def = result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_def;
    }

    /// <summary>
    /// Follows the Defence pattern: base, every slot's m_Evade, pets, then passives.
    /// </summary>
    int Evade()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_evade;
        if (itemPrimary != null)
        {
            result += itemPrimary.m_Evade;
        }
        if (itemSecondary != null)
        {
            result += itemSecondary.m_Evade;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_Evade;
        }
        if (itemLower != null)
        {
            result += itemLower.m_Evade;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_Evade;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_Evade;
        }
        result += GetPetStat().m_evade;

        UnitBase playerStats = new UnitBase();
        playerStats.m_evade = result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_evade;
    }


    int BoostLight()
    {
        return 0;
    }

    int BoostNeutral()
    {
        return 0;
    }

    int BoostDark()
    {
        return 0;
    }

    /// <summary>
    /// Max HP: base, pets and each slot's m_HP, then passives.
    /// </summary>
    int HP()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_maxhp;
        // Pets are added before items; order does not change the integer sum.
        result += GetPetStat().m_maxhp;

        if (itemPrimary != null)
        {
            result += itemPrimary.m_HP;
        }
        if (itemSecondary != null)
        {
            result += itemSecondary.m_HP;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_HP;
        }
        if (itemLower != null)
        {
            result += itemLower.m_HP;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_HP;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_HP;
        }

        UnitBase playerStats = new UnitBase();
        playerStats.m_maxhp = (DSInt)result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_maxhp;
    }

    /// <summary>
    /// Same as HP with the item loop removed.
    /// </summary>
    int EHP()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_maxhp;
        result += GetPetStat().m_maxhp;

        UnitBase playerStats = new UnitBase();
        playerStats.m_maxhp = (DSInt)result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_maxhp;
    }

    int EAttack()
    {
        if (PlayerData.Instance == null) return 0;

        float finalAttack = 0.0f;
        float charAttack = PlayerData.Instance.m_basestat.m_atk;
        float petAttack = GetPetStat().m_atk;
        // Matches the bare-handed formula without gear and, unlike EAccuracy, skips ApplyPassive:
        // base 40 and pets 20 give 30.
        finalAttack = (charAttack + petAttack) * 0.5f;

        return (int)finalAttack;
    }

    /// <summary>
    /// Base plus pet accuracy, through passives; the weapon cases do not apply.
    /// </summary>
    int EAccuracy()
    {
        if (PlayerData.Instance == null) return 0;

        float finalAccuracy = 0.0f;
        float charAccuracy = PlayerData.Instance.m_basestat.m_accuracy;
        float petAccuracy = GetPetStat().m_accuracy;
        finalAccuracy = charAccuracy + petAccuracy;

        UnitBase playerStats = new UnitBase();
        playerStats.m_accuracy = (DSInt)finalAccuracy;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_accuracy;
    }

    /// <summary>
    /// Base plus pet defence, through passives.
    /// </summary>
    int EDefence()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_def;
        result += GetPetStat().m_def;

        UnitBase playerStats = new UnitBase();
        playerStats.m_def = result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_def;
    }

    /// <summary>
    /// Base plus pet evade, through passives.
    /// </summary>
    int EEvade()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_evade;
        result += GetPetStat().m_evade;

        UnitBase playerStats = new UnitBase();
        playerStats.m_evade = result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_evade;
    }
    /// <summary>
    /// HP without pets: base plus every slot's m_HP, then passives.
    /// </summary>
    int PHP()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_maxhp;

        if (itemPrimary != null)
        {
            result += itemPrimary.m_HP;
        }
        if (itemSecondary != null)
        {
            result += itemSecondary.m_HP;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_HP;
        }
        if (itemLower != null)
        {
            result += itemLower.m_HP;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_HP;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_HP;
        }

        UnitBase playerStats = new UnitBase();
        playerStats.m_maxhp = (DSInt)result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_maxhp;
    }
    
    /// <summary>
    /// Attack's slot logic with the pet term removed; there is still no passive, and the result is
    /// truncated to int.
    /// </summary>
    int PAttack()
    {
        if (PlayerData.Instance == null) return 0;

        float finalAttack = 0.0f;
        float charAttack = PlayerData.Instance.m_basestat.m_atk;
        float equipAttack = Attack_ItemsNotWeapon();

        if (itemPrimary == null && itemSecondary == null) //무기 없음
        {
            finalAttack = (charAttack + equipAttack) * 0.5f * 1; //맨손
        }
        else if (itemPrimary != null && itemSecondary == null) //Primary
        {
            ItemData i = itemPrimary;
            finalAttack = PrimaryAttack( i, charAttack + equipAttack);
        }
        else if (itemPrimary == null && itemSecondary != null) //Secondary
        {
            if( itemSecondary.ItemCategory == ItemCategory.SHIELD)
            {
                finalAttack = (charAttack + equipAttack) * 0.5f * 1; //방패
            }
            else
            {
                ItemData i = itemSecondary;
                finalAttack = SecondaryAttack(i, charAttack + equipAttack);
            }
        }
        else if (itemPrimary != null && itemSecondary != null) //(Both)
        {
            if( itemSecondary.ItemCategory == ItemCategory.SHIELD )
            {
                ItemData i = itemPrimary;
                finalAttack = PrimaryAttack( i, charAttack + equipAttack);
            }
            else
            {
                //Primary
                ItemData i = itemPrimary;
                float primary = PrimaryAttack(i, charAttack + equipAttack);

                //Secondary
                ItemData k = itemSecondary;
                float secondary = SecondaryAttack(k, charAttack + equipAttack);

                finalAttack = primary + secondary;
            }
        }

        return (int)finalAttack;
    }

    /// <summary>
    /// Accuracy without pets, with the same slot cases and averaging.
    /// </summary>
    int PAccuracy()
    {
        if (PlayerData.Instance == null) return 0;

        float finalAccuracy = 0.0f;
        float charAccuracy = PlayerData.Instance.m_basestat.m_accuracy;
        float equipAccuracy = Accuracy_ItemsNotWeapon();

        if (itemPrimary == null && itemSecondary == null) //무기 없음
        {
            finalAccuracy = charAccuracy + equipAccuracy;
        }
        else if (itemPrimary != null && itemSecondary == null) //Primary
        {
            ItemData i = itemPrimary;
            finalAccuracy = i.m_ACC + charAccuracy + equipAccuracy;
        }
        else if (itemPrimary == null && itemSecondary != null) //Secondary
        {
            if( itemSecondary.ItemCategory == ItemCategory.SHIELD)
            {
                finalAccuracy = charAccuracy + equipAccuracy;
            }
            else
            {
                ItemData i = itemSecondary;
                finalAccuracy = i.m_ACC + charAccuracy + equipAccuracy;
            }
        }
        else if (itemPrimary != null && itemSecondary != null) //(Both)
        {
            if(itemSecondary.ItemCategory == ItemCategory.SHIELD )
            {
                ItemData i = itemPrimary;
                finalAccuracy = i.m_ACC + charAccuracy + equipAccuracy;
            }
            else
            {
                ItemData i = itemPrimary, k = itemSecondary;
                finalAccuracy = (i.m_ACC + charAccuracy + equipAccuracy + k.m_ACC + charAccuracy + equipAccuracy) * 0.5f;
            }
        }

        UnitBase playerStats = new UnitBase();
        playerStats.m_accuracy = (DSInt)finalAccuracy;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_accuracy;
    }

    /// <summary>
    /// Defence without the pet term.
    /// </summary>
    int PDefence()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_def;

        if (itemPrimary != null)
        {
            result += itemPrimary.m_DEF;
        }
        if (itemSecondary != null)
        {
            result += itemSecondary.m_DEF;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_DEF;
        }
        if (itemLower != null)
        {
            result += itemLower.m_DEF;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_DEF;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_DEF;
        }

        UnitBase playerStats = new UnitBase();
        playerStats.m_def = result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_def;
    }

    /// <summary>
    /// Evade without the pet term.
    /// </summary>
    int PEvade()
    {
        if (PlayerData.Instance == null) return 0;

        int result = 0;
        result += PlayerData.Instance.m_basestat.m_evade;

        if (itemPrimary != null)
        {
            result += itemPrimary.m_Evade;
        }
        if (itemSecondary != null)
        {
            result += itemSecondary.m_Evade;
        }
        if (itemUpper != null)
        {
            result += itemUpper.m_Evade;
        }
        if (itemLower != null)
        {
            result += itemLower.m_Evade;
        }
        if (itemAcc1 != null)
        {
            result += itemAcc1.m_Evade;
        }
        if (itemAcc2 != null)
        {
            result += itemAcc2.m_Evade;
        }

        UnitBase playerStats = new UnitBase();
        playerStats.m_evade = result;
        PlayerData.Instance.ApplyPassive(ref playerStats);

        return playerStats.m_evade;
    }
}
