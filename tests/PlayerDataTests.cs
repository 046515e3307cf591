/*
 * Unit tests of PlayerData, each run on a freshly initialised engine host with a player built by
 * NewPlayer. The inventory tests swap the shared DSTableDB level and cash-shop tables for
 * hand-made rows and put the originals back in finally. They then compare capacity checks against
 * the level row's cap and step the full-inventory dialog with EngineHost.Frame. The stamina test
 * backdates LastApRegenTime and lets one frame apply the regeneration.
 */
using System;
using System.IO;
using DS_ServerClient;
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
    /// <summary>
    /// Walks up from the test binary's folder through each parent until one holds data/Resources,
    /// and returns that ancestor's data folder. Reaching the root with no match throws, so a test
    /// fails before booting without resources.
    /// </summary>
    static string DataRoot()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (Directory.Exists(Path.Combine(d.FullName, "data", "Resources")))
                return Path.Combine(d.FullName, "data");
        }
        throw new DirectoryNotFoundException("data/Resources");
    }

    // the player object of the boot scene, logged in at level 1
    static PlayerData NewPlayer(string name)
    {
        // Each call gets a new temporary persistent folder named from the prefix, so saved player
        // state never carries over between tests.
        EngineHost.Init(DataRoot(), Directory.CreateTempSubdirectory(name).FullName);
        PlayerData player = new GameObject("PlayerData").AddComponent<PlayerData>();
        Assert.Same(player, PlayerData.Instance);
        player.m_level = 1;
        return player;
    }

    [Fact]
    public void InventoryExpansionIsOfferedUpToTheLevelCapOnly()
    {
        // DSTableDB tables are static and shared by every test, so the originals are kept here and
        // restored in finally even when an assertion throws.
        PC_Level_Up_Table levels = DSTableDB.PC_Level_Up;
        Sale_Cash_Table sales = DSTableDB.Sale_Cash;
        try
        {
            DSTableDB.PC_Level_Up = new PC_Level_Up_Table();
            DSTableDB.PC_Level_Up.rowsByLEVEL.Add(1, new PC_Level_Up_Data { LEVEL = 1, ITEM_INVEN = 30, PET_INVEN = 20 });
            DSTableDB.Sale_Cash = new Sale_Cash_Table();
            // Each cash row buys PURCHASE_AMOUNT 5 slots; COST_AMOUNT is text and comes back as
            // the integer stoneCost, for example "50" as 50.
            DSTableDB.Sale_Cash.rowsByNAME.Add("ITEM_SLOT_5", new Sale_Cash_Data { ID = 7, NAME = "ITEM_SLOT_5", PURCHASE_TYPE = "ITEM_INVEN", COST_TYPE = "MAGICSTONE", COST_AMOUNT = "50", PURCHASE_AMOUNT = 5 });
            DSTableDB.Sale_Cash.rowsByNAME.Add("PET_SLOT_5", new Sale_Cash_Data { ID = 8, NAME = "PET_SLOT_5", PURCHASE_TYPE = "PET_INVEN", COST_TYPE = "MAGICSTONE", COST_AMOUNT = "60", PURCHASE_AMOUNT = 5 });

            PlayerData player = NewPlayer("inven");
            player.MaxItemInventory = 25;
            player.MaxPetInventory = 20;

            // UICashMenu: item slots 25 -> 30 for 50 stones; the pet inventory is at its cap of 20 already
            Assert.Equal(PlayerData.InvenExpansionResult.POSSIBLE, player.InventoryExpansionIsPossibleCheck(DropItemType.ITEM));
            // Worked case: 25 slots plus the row's 5 gives 30, which equals the ITEM_INVEN cap of
            // 30, so expansion is allowed, going from 25 to 30 for 50 stones.
            PlayerData.InvenExpansionInfo info = player.GetInventoryExpansionInfo(DropItemType.ITEM);
            Assert.Equal(25, info.beforeCapacity);
            Assert.Equal(30, info.afterCapacity);
            Assert.Equal(50, info.stoneCost);
            // Pets: 20 plus 5 would be 25, above the PET_INVEN cap of 20, so the answer is FULL.
            Assert.Equal(PlayerData.InvenExpansionResult.FULL, player.InventoryExpansionIsPossibleCheck(DropItemType.PET));

            // 26 + 5 would pass the cap: no more expansion (UIItemMenu, null); with every slot taken, nothing more fits either
            player.MaxItemInventory = 26;
            Assert.Equal(PlayerData.InvenExpansionResult.FULL, player.InventoryExpansionIsPossibleCheck(DropItemType.ITEM, null));
            for (int i = 0; i < 26; i++)
                player.ADDItem(new ItemData());
            // Once 26 items fill all 26 slots, offering one more item gives ALL_FULL rather than
            // FULL.
            Assert.Equal(PlayerData.InvenExpansionResult.ALL_FULL, player.InventoryExpansionIsPossibleCheck(DropItemType.ITEM, new ItemData()));

            // a free slot lets the pages go on without asking
            player.MaxItemInventory = 27;
            Assert.True(player.ItemInventoryExpansionCommon());
            Assert.True(player.ItemInventoryExpansionFromTake(new ItemData()));
        }
        finally
        {
            DSTableDB.PC_Level_Up = levels;
            DSTableDB.Sale_Cash = sales;
        }
    }

    [Fact]
    public void AFullInventoryStopsThePageAndOffersExpansionOrSelling()
    {
        PC_Level_Up_Table levels = DSTableDB.PC_Level_Up;
        Sale_Cash_Table sales = DSTableDB.Sale_Cash;
        try
        {
            DSTableDB.PC_Level_Up = new PC_Level_Up_Table();
            DSTableDB.PC_Level_Up.rowsByLEVEL.Add(1, new PC_Level_Up_Data { LEVEL = 1, ITEM_INVEN = 30, PET_INVEN = 30 });
            DSTableDB.Sale_Cash = new Sale_Cash_Table();
            DSTableDB.Sale_Cash.rowsByNAME.Add("ITEM_SLOT_5", new Sale_Cash_Data { ID = 7, NAME = "ITEM_SLOT_5", PURCHASE_TYPE = "ITEM_INVEN", COST_TYPE = "MAGICSTONE", COST_AMOUNT = "50", PURCHASE_AMOUNT = 5 });

            PlayerData player = NewPlayer("full");
            GameObject boot = new GameObject("GameController");
            boot.AddComponent<TableDataMgr>();
            boot.AddComponent<GameOption>();
            // One slot holding one item is full, but 1 plus 5 stays under the cap of 30, so the
            // dialog still shows ButtonExpand.
            player.MaxItemInventory = 1;
            player.ADDItem(new ItemData());

            // below the cap: the dialog offers to expand or to sell; "sell" opens the item list in sell mode
            Assert.False(player.ItemInventoryExpansionCommon());
            EngineHost.Frame();
            UIDialog dialog = UISystemPage.Instance.dialog;
            Assert.True(dialog.gameObject.activeSelf);
            Assert.True(DSUtil.FindChild(dialog.gameObject, "ButtonExpand").activeSelf);
            // The dialog's cancel handler is the sell choice; after a frame the current page is
            // Item_Select, with the static filter set to SELL.
            dialog.SendMessage("OnCancelButtonClicked", null);
            EngineHost.Frame();
            Assert.Equal("Item_Select", GALRALIX.UI.GetCurrentPage());
            Assert.Equal(ItemSelectMode.SELL, UIItemSelect.m_filter);

            // at the cap only selling is offered
            player.MaxItemInventory = 26;
            // Starting from 1 item and adding 25 fills all 26 slots; 26 plus 5 would pass 30, so
            // the same dialog instance hides ButtonExpand.
            for (int i = 1; i < 26; i++)
                player.ADDItem(new ItemData());
            Assert.False(player.ItemInventoryExpansionCommon());
            EngineHost.Frame();
            Assert.False(DSUtil.FindChild(dialog.gameObject, "ButtonExpand").activeSelf);
            Assert.True(DSUtil.FindChild(dialog.gameObject, "ButtonGoSell").activeSelf);
        }
        finally
        {
            DSTableDB.PC_Level_Up = levels;
            DSTableDB.Sale_Cash = sales;
        }
    }

    [Fact]
    public void StaminaRecoversOnePointEvery360SecondsUpToTheMaximum()
    {
        PlayerData player = NewPlayer("stamina");
        player.MaxStamina = 10;
        player.additionalap = 0;

        // 1000 s since the last regeneration: 2 points, the next in 80 s (what the top bar and the gate page read)
        player.LastApRegenTime = DateTime.UtcNow.AddSeconds(-1000);
        // Worked case: 1000 s at 360 s per point gives 2 points (720 s), with 280 s into the next
        // point, leaving 80 s; the range allows for time passing before the frame.
        EngineHost.Frame();
        Assert.Equal(2, (int)player.m_Stamina);
        Assert.InRange(player.RemainTimeOfStaminaRegen, 79, 80);

        // a day later it stops at the maximum plus the bought stamina, with no countdown
        player.LastApRegenTime = DateTime.UtcNow.AddDays(-1);
        // A day would give 240 points, but regeneration stops at MaxStamina 10 plus additionalap
        // 3, which is 13, and the countdown reads 0 at that limit.
        player.additionalap = 3;
        EngineHost.Frame();
        Assert.Equal(13, (int)player.m_Stamina);
        Assert.Equal(0, player.RemainTimeOfStaminaRegen);
    }
}
