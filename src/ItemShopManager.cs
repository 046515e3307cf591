/*
 * Builds the shop's weapon, armor and other item lists for the player's current level from the
 * sale tables. It also tracks whether each list holds items flagged as new, and it is a singleton
 * set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using DSEnum;
using System;

public class ItemShopManager : MonoBehaviour {

    public bool isNewWeapon = false;
    public bool isNewArmor = false;
    public bool isNewEtc = false;

    public List<ItemData> listWeapon = new List<ItemData>();
    public List<ItemData> listArmor = new List<ItemData>();
    public List<ItemData> listEtc = new List<ItemData>();

    public int lastLevel = 0;

    private static ItemShopManager instance;
    public static ItemShopManager Instance { get { return instance; } }

	// Use this for initialization
	public void Awake () {
        instance = this;
	}

    public bool IsNew()
    {
        return (isNewWeapon || isNewArmor || isNewEtc);
    }

    public void UpdateData()
    {        
        if (PlayerData.Instance == null) return;

        int pcLv = (int)PlayerData.Instance.m_level;
        // The lists are rebuilt only when the level differs from lastLevel, which starts at 0; the
        // new-item flags below are recomputed on every call.
        if (pcLv != lastLevel)
        {
            lastLevel = pcLv;
            listWeapon.Clear();
            listArmor.Clear();
            listEtc.Clear();

            Sale_List_Data saleData = DSTableDB.Sale_List.rowsByLEVEL[pcLv];
            foreach (string str in saleData.SALE_SLOT)
            {
                // A slot name of "0" means an empty slot; inside each sale list, the first zero
                // count ends that list's entries.
                if (str == "0") continue;

                Sale_Item_List_Data itemList = DSTableDB.Sale_Item_List.rowsByNAME[str];
                for (int i = 0; i < itemList.SALE_NUMBER_.Length; ++i)
                {
                    if (itemList.SALE_NUMBER_[i] == 0) break;

                    string itemName = itemList.SALE[i];
                    int rate = itemList.SALE_NUMBER_[i];

                    // The player data decides whether the item is new and is then given its name
                    // through ShownShopItem, while this copy keeps its IsNew flag for the badges.
                    ItemData data = ItemData.CreateItem(itemName, 0, 1, 0, rate);
                    data.IsNew = PlayerData.Instance.IsNewShopItem(data.Name);
                    if (data.IsNew) PlayerData.Instance.ShownShopItem(data.Name);

                    // Shields share the weapon list, and anything that is neither weapon, shield
                    // nor armor goes into the other list.
                    if (data.IsWeapon || data.IsShield) listWeapon.Add(data);
                    else if (data.IsArmor) listArmor.Add(data);
                    else listEtc.Add(data);
                }
            }

            listWeapon.Sort(CompareItemByLevel);
            listArmor.Sort(CompareItemByLevel);
            listEtc.Sort(CompareItemByLevel);
        }

        isNewWeapon = false;
        isNewArmor = false;
        isNewEtc = false;

        foreach (ItemData data in listWeapon)
        {
            if (data.IsNew)
            {
                isNewWeapon = true; break;
            }
        }

        foreach (ItemData data in listArmor)
        {
            if (data.IsNew)
            {
                isNewArmor = true; break;
            }
        }

        foreach (ItemData data in listEtc)
        {
            if (data.IsNew)
            {
                isNewEtc = true; break;
            }
        }
    }

    /// <summary>
    /// Sorts by required level, highest first, so an item needing 30 comes before one needing 10;
    /// List.Sort is unstable, so items with equal levels may swap.
    /// </summary>
    static int CompareItemByLevel(ItemData x, ItemData y)
    {
        if (x.m_RequestLevel > y.m_RequestLevel) return -1;
        if (x.m_RequestLevel < y.m_RequestLevel) return 1;
        return 0;
    }
}
