/*
 * Drives the client's pet pages through their real message handlers and checks each job's result
 * on both sides. The client side is PlayerData; the server side is the gameserver player record
 * kept in m_player. Each job test follows the same order. Seed and Pet build the server-side
 * player, LoginToInn brings the client up, and Open reaches a page through the menu. SkipInfo sets
 * the global skip-info flag, Tap picks slots, and Answer confirms the dialog. The final tests call
 * the pages' private cost and experience calculations by reflection on objects built without
 * constructors.
 */
extern alias gameserver;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;

// The pet jobs from the start (boot, title, login, Inn, the page) against the stand-in game server, then the rules they rest on.
public class PetJobTests : ClientTest
{
    public override void Dispose()
    {
        // GALRALIX.UI.m_skipinfo is static and SkipInfo flips it, so it is cleared after the base
        // cleanup to let the next test start with it off.
        base.Dispose();
        GALRALIX.UI.m_skipinfo = false;
    }

    // answers the open dialog as its button would
    static void Answer(bool yes, string dialog = "dialog")
    {
        Assert.True(Until(() => Find("SystemPage/" + dialog) != null), "no " + dialog + ", at " + Page);
        Send(Pages + "SystemPage/" + dialog + " " + (yes ? "OnOkButtonClicked" : "OnCancelButtonClicked"));
        // Waiting for the dialog to close keeps a following Answer from finding this same dialog
        // still open.
        Assert.True(Until(() => Find("SystemPage/" + dialog) == null), dialog + " still open");
    }

    // the skip-info check box: on the select page itself, on the inventory panel the other pages hold
    static void SkipInfo(GameObject page, bool on)
    {
        UIPetInventoryPanel panel = page.GetComponentInChildren<UIPetInventoryPanel>();
        // OnClickSkipInfo toggles the flag, so it is sent only when the state differs; the assert
        // then proves the toggle took effect.
        if (GALRALIX.UI.m_skipinfo != on)
            (panel != null ? panel.gameObject : page).SendMessage("OnClickSkipInfo");
        Assert.Equal(on, GALRALIX.UI.m_skipinfo);
    }

    /// <summary>
    /// One EngineHost.Frame after the click lets the page react before the next step or assertion
    /// reads it.
    /// </summary>
    static void Tap(GameObject go) { go.SendMessage("OnClick"); EngineHost.Frame(); }

    static int Stones(int grade) { return PlayerData.Instance.SoulStoneAmount(grade); }

    StandIn.Player m_player;
    /// <summary>
    /// Pre-incremented in Pet, so the first pet gets uid 101 (the leader Seed adds), then 102 and
    /// so on.
    /// </summary>
    int m_uid = 100;

    Shared.PetInfo Pet(int tableId, int level = 1, int step = 0)
    {
        // Level and step are cast to byte, so values above 255 would wrap.
        var pet = new Shared.PetInfo { PetUID = ++m_uid, PetTableID = tableId, Lv = (byte)level, TrainingStep = (byte)step };
        m_player.Pets.Add(pet);
        return pet;
    }

    // a player past the prologue with a leader pet in deck 0, as the stand-in stores it
    StandIn.Player Seed(int rubit)
    {
        // Seeds under the client's own GetMacAdress value, then puts the leader in slot 0 of the
        // flat EquipPetIds array. Each deck holds 6 slots, deck n at indices n x 6 to n x 6 + 5.
        m_player = Seed("Tamer", Bridge_Android.Instance.GetMacAdress(), 1);
        m_player.Account.Rubit = rubit;
        m_player.EquipPetIds[0] = Pet(3223, 5).PetUID;
        // Starting server-issued uids at 1000 keeps them apart from the 101-and-up uids Pet hands
        // out.
        m_server.Store.NextUid = 1000;
        return m_player;
    }

    static GameObject Shown(string page)
    {
        // A page counts as reached only when it is current, found and Idle, so a later SendMessage
        // is not lost during a transition.
        Assert.True(Until(() => Page == page && Find(page) != null && Idle()), page + " not reached, at " + Page);
        return Find(page);
    }

    void Open(string menu, string page)
    {
        Send(Menu + " " + menu);
        Assert.True(Until(() => Page == page && Find(page) != null && Idle()), page + " not reached, at " + Page);
    }

    /// <summary>
    /// Returns null once the client no longer holds the pet, which the sell and feed tests assert.
    /// </summary>
    static PetData Mine(int uid) { return PlayerData.Instance.GetPetData(uid); }

    [Fact]
    public void TeamEquipSendsOnlyTheChangedDeckAndTheServerKeepsIt()
    {
        Seed(0);
        var ranger = Pet(3202, 3);
        var archer = Pet(213);
        LoginToInn();

        Open("OnClick31", "Pet_Equip");
        // a deck the client does not know of stays as the server has it when another deck is sent
        m_player.EquipPetIds[6] = archer.PetUID;
        GameObject equip = Find("Pet_Equip");
        // Party2 switches the page to deck 2, whose slots are EquipPetIds 12 to 17.
        equip.SendMessage("OnClickParty", Find("Pet_Equip/Party2"));
        // deck 2 is empty: the leader's slot shows only the empty mark, its level and grade hidden with the info
        UIPetIcon emptied = Find("Pet_Equip/Slot0").GetComponentInChildren<UIPetIcon>();
        Assert.False(emptied.level.gameObject.activeInHierarchy || emptied.m_grade.gameObject.activeInHierarchy);
        equip.SendMessage("OnClickMultiSelect");
        GameObject select = Shown("Pet_Select");
        // the sell bar and the skip-info box are hidden with what they hold
        UIPetSelect page = select.GetComponent<UIPetSelect>();
        Assert.False(page.m_price.gameObject.activeInHierarchy || page.m_skipinfotext.gameObject.activeInHierarchy);
        select.SendMessage("OnInventorySlotClicked", SlotOf(ranger.PetUID));
        select.SendMessage("OnInventorySlotClicked", SlotOf(archer.PetUID));
        // The selection list keeps click order; empty entries map to 0 so the comparison can
        // include them.
        Assert.Equal(new[] { ranger.PetUID, archer.PetUID }, UIPetSelect.m_selectedpetlist.Take(2).Select(pet => pet == null ? 0 : (int)pet.UniqueId));
        Send(Pages + "Pet_Select OnMultiSelectFinish");
        Shown("Pet_Equip");
        Send(Pages + "Pet_Equip OnDecide");
        Answer(true);
        Assert.True(Until(() => Page == "Pet" && Idle()), "deck not saved, at " + Page);

        Assert.Equal(2, PlayerData.Instance.m_petgroup);
        // Only deck 2 was sent, yet deck 0 keeps its leader and deck 1 keeps the archer placed
        // directly on the server.
        Assert.Equal(new[] { ranger.PetUID, archer.PetUID, 0, 0, 0, 0 }, m_player.EquipPetIds.Skip(12).Take(6));
        Assert.Equal(m_player.Pets[0].PetUID, m_player.EquipPetIds[0]);
        Assert.Equal(archer.PetUID, m_player.EquipPetIds[6]);
        Assert.Equal(2, m_player.Account.PetGroupId);
        Assert.Equal(ranger.PetUID, (int)PlayerData.Instance.EquipPet[0].UniqueId);
    }

    [Fact]
    public void TheInventoryBuysSlotsSortsAndLocksAndThePetMenuTakesThisWeeksPowerUp()
    {
        // this week's pet and rate come from SharedConfig PET_POWERUP_PETS / PET_POWERUP_RATE
        int week = (int)((DateTime.UtcNow.AddHours(9).Date - new DateTime(2001, 1, 1)).TotalDays / 7);
        int[] rotation = { 3223, 6251, 3202, 6239 };
        int tableId = rotation[week % 4];
        Seed(0);
        var wizard = Pet(6251, 9);
        var archer = Pet(213, 2);
        var order = new List<int> { wizard.PetUID, m_player.Pets[0].PetUID, archer.PetUID };
        // The rotation pet is added only when not owned already. At level 1 it sorts last in the
        // level order expected below.
        if (!m_player.Pets.Any(pet => pet.PetTableID == tableId))
            order.Add(Pet(tableId).PetUID);
        // Three slots with three or four pets make the inventory full, so the dungeon gate raises
        // the purchase dialog.
        m_player.Account.PetSlotCount = 3;
        m_player.Account.MagicStone = 100;
        LoginToInn();

        // a full pet inventory stops the way to the dungeon and offers the Sale_Cash PET_INVEN slots for magic stones
        Send(Pages + "SystemPage/BotButtons OnClickDungeonGate");
        Answer(true);
        // The first Answer buys; the second dialog reports the result and is closed next.
        Assert.True(Until(() => m_player.Account.PetSlotCount == 8 && Find("SystemPage/dialog") != null), "no slots bought");
        Answer(true);
        Assert.Equal(8, PlayerData.Instance.MaxPetInventory);
        // Buying the 5 extra slots took 10 of the 100 stones, counted over paid and free stones
        // together.
        Assert.Equal(90, m_player.Account.MagicStone + m_player.Account.CashMagicStone);
        Assert.Equal(90, (int)PlayerData.Instance.MagicStoneTotal);

        // entering the pet menu asks for the weekly power-up and restates the pets
        Open("OnClick35", "Pet_Select");
        var powered = DungeonManager.Instance.m_petpoweruplist;
        Assert.True(Until(() => powered.Count == 1), "no weekly power-up");
        Assert.Equal(150, (int)powered[tableId]);
        PetData boosted = PlayerData.Instance.PetInventory.First(pet => pet.m_tableid == tableId);
        // Cloning before clearing the power-up list keeps boosted's stats. Only the clone is
        // recomputed without the rate, so the two differ by exactly 150 / 100 on attack.
        PetData plain = boosted.Clone();
        powered.Clear();
        plain.UpdateStat();
        Assert.Equal((int)plain.m_basestat.m_atk * 150 / 100, (int)boosted.m_basestat.m_atk);

        // the list: sorted by level, the inventory count against the slots
        GameObject select = Shown("Pet_Select");
        select.GetComponentInChildren<UIPetSortWindow>().SendMessage("OnClickSort5");
        Assert.Equal(order, UIPetSelect.Pets.Select(pet => (int)pet.UniqueId));
        // The inventory label ends with the pet count over the slot count, now 8.
        Assert.EndsWith(order.Count + "/8", select.GetComponent<UIPetSelect>().m_inven.text);

        // lock from the info page; a locked pet is refused for sale
        SkipInfo(select, false);
        Tap(SlotOf(wizard.PetUID));
        GameObject info = Shown("Pet_Info");
        Assert.Equal(8, info.GetComponentsInChildren<UIPetSkillBar>().Length);
        info.SendMessage("OnClickFavorite");
        Assert.True(PlayerData.Instance.CheckLock(Mine(wizard.PetUID)));
        Assert.False(info.GetComponent<UIPetInfomation>().buttonSell.isEnabled);
        info.SendMessage("OnCloseButtonClicked", null);
        select = Shown("Pet_Select");
        SkipInfo(select, true);
        Tap(SlotOf(wizard.PetUID));
        // With skip-info on, tapping the now locked wizard leaves the selection empty.
        Assert.Empty(UIPetSelect.m_selectedpetlist);
        select.GetComponentInChildren<UIPetSortWindow>().SendMessage("OnClickSort1");
        Assert.Equal(wizard.PetUID, (int)UIPetSelect.Pets[0].UniqueId);
    }

    [Fact]
    public void SellingPetsDeletesThemAndPaysTheirPrice()
    {
        Seed(100);
        var wizard = Pet(6251, 11);
        var archer = Pet(213, 3);
        LoginToInn();
        // Each level past 1 adds 5 percent to a base price: 150 x 1.5 = 225 for level 11 plus 50 x
        // 1.1 = 55 for level 3, 280 in all.
        int price = (int)(150 * (1 + 10 * 5 / 100d)) + (int)(50 * (1 + 2 * 5 / 100d));

        Open("OnClick35", "Pet_Select");
        GameObject select = Find("Pet_Select");
        SkipInfo(select, true);
        Tap(SlotOf(wizard.PetUID));
        Tap(SlotOf(archer.PetUID));
        // The leader sits in deck 0 and is not added, which leaves the count at 2.
        Tap(SlotOf(m_player.Pets[0].PetUID));
        Assert.Equal(2, UIPetSelect.m_selectedpetlist.Count);
        Assert.Equal(price.ToString(), select.GetComponent<UIPetSelect>().m_price.text);
        select.SendMessage("OnClickSellAll");
        Answer(true);
        Assert.True(Until(() => PlayerData.Instance.PetInventory.Count == 1 && Idle()), "pets not sold");

        Assert.Equal(100 + price, (int)PlayerData.Instance.Rubit);
        Assert.Equal(100 + price, m_player.Account.Rubit);
        Assert.Single(m_player.Pets);
    }

    [Fact]
    public void DisassemblyGivesTheSoulStonesTheClientEstimated()
    {
        Seed(0);
        var wizard = Pet(6251, 1, 2);
        var archer = Pet(213);
        var slime = Pet(172);
        LoginToInn();

        Open("OnClick37", "Pet_Bunhae");
        Send(Pages + "Pet_Bunhae OnPetBunhae");
        GameObject select = Shown("Pet_Select");
        SkipInfo(select, true);
        Tap(SlotOf(wizard.PetUID));
        Tap(SlotOf(archer.PetUID));
        Tap(SlotOf(slime.PetUID));
        select.SendMessage("OnClickBunhaeAll");
        Answer(true, "dialogvar");
        Assert.True(Until(() => PlayerData.Instance.PetInventory.Count == 1 && Find("SystemPage/dialogvar") != null), "no disassembly result");

        Assert.Equal(2, Stones(1));
        // The expected 9 grade-3 stones are written as 3 x (1 + 2), matching the wizard seeded at
        // training step 2. The server's item 900012 must hold the same amount.
        Assert.Equal(3 * (1 + 2), Stones(3));
        Assert.Equal(Stones(3), m_player.Items.Single(i => i.TableId == 900012).Amount);
        Assert.Single(m_player.Pets);
        // Closes the result dialog the disassembly left open.
        Answer(true, "dialogvar");
    }

    [Fact]
    public void ComposeFeedsPetsForExperienceAtTheComputedCost()
    {
        Seed(1000);
        var target = Pet(3223, 1);
        var feedWar = Pet(219, 5);
        var feedRogue = Pet(213, 3);
        LoginToInn();

        Open("OnClick32", "PetCompose");
        GameObject page = Find("PetCompose");
        // empty slots and the list show no lock or check mark, and no expected level (alpha 0) before a feed
        string shown = EngineHost.ScreenText();
        Assert.DoesNotContain("lockIcon", shown);
        Assert.DoesNotContain("m_check", shown);
        Assert.DoesNotContain("m_expectedlevel", shown);
        SkipInfo(page, true);
        Tap(SlotOf(target.PetUID));
        Tap(SlotOf(feedWar.PetUID));
        Tap(SlotOf(feedRogue.PetUID));
        // 80 is the 45 and 35 that the rule test below computes for these two feeds one at a time,
        // and 1000 - 80 leaves the 920 rubit checked below.
        Assert.Equal("80", page.GetComponent<UIPetCompose>().cost.text);
        Assert.Contains("m_expectedlevel : ", EngineHost.ScreenText());
        page.SendMessage("OnStartButtonClicked", null);
        Answer(true);
        // Twenty seconds are allowed here because the result page arrives only after the server
        // answers and the page builds its skill rows.
        Assert.True(Until(() => Page == "PetCompose_Result" && Find("PetCompose_Result/Skill0") != null, 20f), "no compose result, at " + Page);
        Assert.Equal(2, Find("PetCompose_Result").GetComponentsInChildren<UIPetBar>().Length);

        // 250 x 1.5 for the same class and 150: level 1 takes 200, 325 of level 2's 400 left
        PetData pet = Mine(target.PetUID);
        Assert.Equal(2, (int)pet.m_level);
        Assert.Equal(325, (int)pet.m_EXP);
        // The server-side PetInfo is asserted too, so both sides agree on the new level and
        // leftover experience.
        Assert.Equal((2, 325), (target.Lv, target.CurExp));
        Assert.Equal(DS_ServerClient.ComposeSuccessType.GREAT, UIPetComposeResult.result.SuccessType);
        // the result lists the pet's skills, the first one first
        Assert.Equal(DSUtil.OutputString(pet.m_skilllist[0].m_skilldata.STRING_NAME, StringTableType.SKILL), Find("PetCompose_Result/Skill0").GetComponent<UIPetSkillBar>().nameLabel.text);
        Assert.Null(Mine(feedWar.PetUID));
        Assert.Equal(920, (int)PlayerData.Instance.Rubit);
        Assert.Equal(920, m_player.Account.Rubit);
        Assert.Equal(2, m_player.Pets.Count);
    }

    [Fact]
    public void TrainingWithTheSamePetRaisesTheSkillStep()
    {
        Seed(3500);
        var target = Pet(6251, 4);
        var feed = Pet(6251);
        var feed2 = Pet(6251, 2);
        Pet(172);
        LoginToInn();

        Open("OnClick33", "PetTraining");
        GameObject page = Find("PetTraining");
        Assert.DoesNotContain("lockIcon", EngineHost.ScreenText());
        SkipInfo(page, true);
        Tap(SlotOf(target.PetUID));
        Tap(SlotOf(feed.PetUID));
        Tap(SlotOf(feed2.PetUID));
        // 3000 of the 3500 rubit go, leaving the 500 asserted below; the two same-table feeds lift
        // the step from 0 to 2.
        Assert.Equal("3000", page.GetComponent<UIPetTraining>().cost.text);
        page.SendMessage("OnStartButtonClicked", null);
        Answer(true);
        Assert.True(Until(() => Page == "PetTraining_Result" && Find("PetTraining_Result") != null, 20f), "no training result, at " + Page);
        Assert.Equal(8, Find("PetTraining_Result").GetComponentsInChildren<UIPetSkillBar>().Length);

        Assert.Equal(2, (int)Mine(target.PetUID).m_trainingstep);
        Assert.Equal(2, target.TrainingStep);
        Assert.Null(Mine(feed.PetUID));
        Assert.Null(Mine(feed2.PetUID));
        Assert.Equal(500, (int)PlayerData.Instance.Rubit);
        Assert.Equal(500, m_player.Account.Rubit);
    }

    [Fact]
    public void BuildUpTurnsATrainedPetIntoItsNextGradeEatingAnotherOfItsKind()
    {
        Seed(1000);
        var target = Pet(213, 10, 3);
        var feed = Pet(176);
        LoginToInn();

        Open("OnClick34", "PetBuildUp");
        GameObject page = Find("PetBuildUp");
        Assert.DoesNotContain("lockIcon", EngineHost.ScreenText());
        SkipInfo(page, true);
        Tap(SlotOf(target.PetUID));
        // The 1000 cost equals the grade 1 build-up cost the rule test finds for PET_G1_ARCHER_01,
        // and it spends all seeded rubit.
        Assert.Equal("1000", page.GetComponent<UIPetBuildUp>().cost.text);
        page.SendMessage("OnStartButtonClicked", null);
        Answer(true);
        Assert.True(Until(() => Page == "PetBuildUp_Result" && Find("PetBuildUp_Result") != null, 20f), "no build-up result, at " + Page);
        GameObject result = Find("PetBuildUp_Result");
        Assert.Equal((2, 8), (result.GetComponentsInChildren<UIPetBar>().Length, result.GetComponentsInChildren<UIPetSkillBar>().Length));

        // 4500 experience of grade 1 makes a grade 2 ranger of level 7 with 300 over
        PetData pet = Mine(target.PetUID);
        Assert.Equal("PET_G2_RANGER_01", pet.Name);
        // Build-up resets the training step to 0 while changing the table id from 213 to 3202.
        Assert.Equal((2, 7, 300, 0), ((int)pet.m_grade, (int)pet.m_level, (int)pet.m_EXP, (int)pet.m_trainingstep));
        Assert.Equal((3202, 7, 300), (target.PetTableID, (int)target.Lv, target.CurExp));
        Assert.Null(Mine(feed.PetUID));
        Assert.Equal(0, m_player.Account.Rubit);
        Assert.True(UIPetBuildUp.isSuccess);
    }

    [Fact]
    public void SoulStonesCombineIntoTheRowsPetOrARandomOneOfItsKind()
    {
        Seed(0);
        m_player.Items.Add(new Shared.SharedItemData { ItemUniqueId = 50, TableId = 900010, Amount = 32 });
        LoginToInn();

        Open("OnClick37", "Pet_Bunhae");
        // The 32 seeded stones of item 900010 show as the first amount on the page. Row 1 then
        // spends 10 (32 to 22) and row 5 spends 20 (22 to 2).
        Assert.Equal("32", Find("Pet_Bunhae").GetComponent<UIPetBunhae>().m_itemamount[0].text);
        Send(Pages + "Pet_Bunhae OnPetCombine1");
        GameObject page = Shown("Pet_Combine");
        // each row shows just the three icons it fills
        Assert.All(page.GetComponentsInChildren<UIPetCombineBar>(), bar => Assert.Equal(bar.m_peticon, bar.GetComponentsInChildren<UIPetCombineIcon>()));
        UIPetCombineIcon war = page.GetComponentsInChildren<UIPetCombineIcon>().First(icon => icon.m_collectiondata != null && icon.m_collectiondata.ID == 1);
        page.SendMessage("OnClickIcon", war.gameObject);
        Answer(true, "dialogvar");
        Assert.True(Until(() => PlayerData.Instance.PetInventory.Count == 2 && Idle()), "no combined pet");
        Assert.Equal(219, (int)PlayerData.Instance.PetInventory[1].m_tableid);
        Assert.Equal(22, Stones(1));

        // Pops back to Pet_Bunhae so the second combine opens Pet_Combine afresh.
        GALRALIX.UI.PopPage();
        Shown("Pet_Bunhae");
        Send(Pages + "Pet_Bunhae OnPetCombine2");
        page = Shown("Pet_Combine");
        UIPetCombineIcon random = page.GetComponentsInChildren<UIPetCombineIcon>().First(icon => icon.m_collectiondata != null && icon.m_collectiondata.ID == 5);
        page.SendMessage("OnClickIcon", random.gameObject);
        Answer(true, "dialogvar");
        Assert.True(Until(() => PlayerData.Instance.PetInventory.Count == 3 && Idle()), "no random pet");
        // A random row may give either of its kind, so the test only demands membership.
        Assert.Contains((int)PlayerData.Instance.PetInventory[2].m_tableid, new[] { 219, 180 });
        Assert.Equal(2, Stones(1));
        Assert.Equal(2, m_player.Items.Single().Amount);
        // Combining row 5 sets its bit in the player's collection.
        Assert.Equal(1, m_player.CollectionBits[5]);
    }

    [Fact]
    public void TheGuideShowsEveryPetEverOwned()
    {
        Seed(0);
        m_player.GainPetIds.Add(6239);
        LoginToInn();

        Open("OnClick36", "Etc_PetGuide");
        // The guide list is replaced from the server after the page opens, so the test waits for
        // the server-only 6239 to appear.
        Assert.True(Until(() => PlayerData.Instance.GetPetGuideList().Contains(6239)), "guide not reset from the server");
        Assert.Contains(3223, PlayerData.Instance.GetPetGuideList());
        var shown = UIPetGuide.ShownPetGuideList.Where(g => g.toshow).Select(g => (int)g.pettabledata.ID).ToList();
        Assert.Equal(new[] { 3223, 6239 }, shown.OrderBy(id => id));
        Assert.Equal(new[] { 3223, 6239 }, m_player.GainPetIds.OrderBy(id => id));
        // the book's icons carry no new or lock mark
        Assert.DoesNotContain(Find("Etc_PetGuide").GetComponentsInChildren<UIPetIcon>(), icon => icon.newIcon.activeInHierarchy || icon.m_favorite.activeInHierarchy);
    }

    [Fact]
    public void APetSetInTheDeckReplacesTheLeadersSkillAndRaisesTheDp()
    {
        Seed(0);
        var ranger = Pet(3202);
        LoginToInn();

        Open("OnClick31", "Pet_Equip");
        GameObject equip = Find("Pet_Equip");
        // The set button stays off until a second pet sits in the deck.
        Assert.False(equip.GetComponent<UIPetEquip>().m_petsetenabled.activeSelf);
        equip.SendMessage("OnEquipedSlotClicked", Find("Pet_Equip/Slot1"));
        SkipInfo(Shown("Pet_Select"), true);
        Tap(SlotOf(ranger.PetUID));
        equip = Shown("Pet_Equip");
        Assert.True(equip.GetComponent<UIPetEquip>().m_petsetenabled.activeSelf);
        // the set's info opens from its button, not before
        GameObject setInfo = equip.GetComponent<UIPetEquip>().m_petsetinfo;
        Assert.False(setInfo.activeSelf);
        Send(Pages + "Pet_Equip OnClickShowPetSetInfo");
        Assert.True(setInfo.activeInHierarchy);

        Send(Pages + "Pet_Equip OnSelectPetSet");
        Shown("Pet_Set");
        Send(Pages + "Pet_Set OnClickExists");
        Assert.Equal(new[] { 1 }, UIPetSet.m_petsetdatalist.Select(set => (int)set.ID));
        // the set replaces a class skill: the leader skill's row is hidden, its text with it
        UIPetSetBar row = Find("Pet_Set").GetComponentInChildren<UIPetSetBar>();
        Assert.True(row.m_dfskilldesc.gameObject.activeInHierarchy);
        Assert.False(row.m_leaderskilldesc.gameObject.activeInHierarchy);
        GALRALIX.UI.PopPage();
        Shown("Pet_Equip");
        Send(Pages + "Pet_Equip OnDecide");
        Answer(true);
        Assert.True(Until(() => Page == "Pet" && Idle()), "deck not saved, at " + Page);

        // UpdatePetSet is called directly so the set, dp maximum and replaced skill are read from
        // fresh state.
        PlayerData.Instance.UpdatePetSet();
        Assert.Equal(1, (int)PlayerData.Instance.m_petsetdata.ID);
        // With set 1 active, the maximum dp becomes 1500 and the leader's skill at index 3 becomes
        // the set's skill.
        Assert.Equal(1500, (int)PlayerData.Instance.m_dpmax);
        Assert.Equal("SKILL_PET_SLASH_01", PlayerData.Instance.EquipPet[0].m_skilllist[3].m_skilldata.NAME);
        Assert.Equal(ranger.PetUID, m_player.EquipPetIds[1]);
    }

    // ---- the rules the jobs rest on (the tables as the client loads them at boot) ----

    static T Private<T>(object target, string method)
    {
        // Invokes a parameterless private instance method. A missing name makes GetMethod return
        // null, and the call then throws.
        return (T)target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, null);
    }

    static void SetField(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    [Fact]
    public void PetStatsFollowThePetStatTablesAndTheWeeklyPowerUp()
    {
        Seed(0);
        LoginToInn();
        // Cleared so that base stats do not depend on which pet this week's power-up picked.
        DungeonManager.Instance.m_petpoweruplist.Clear();

        // level 25: LV_BASE1 + LV1 x 8 + LV_BONUS10 + LV10 x 9 + LV_BONUS20 + LV20 x 5 of each PS_*_G2 row
        PetData pet = PetData.Create("PET_G2_AMAZONESS_01", 25);
        UnitBase stat = pet.m_basestat;
        Assert.Equal((864, 196, 124, 164, 82), ((int)stat.m_maxhp, (int)stat.m_atk, (int)stat.m_def, (int)stat.m_accuracy, (int)stat.m_evade));
        // below level 10 each level past 1 adds LV1; level 10 adds LV_BONUS10
        Assert.Equal((336, 64), ((int)PetData.Create("PET_G2_AMAZONESS_01", 5).m_basestat.m_maxhp, (int)PetData.Create("PET_G2_AMAZONESS_01", 5).m_basestat.m_atk));
        Assert.Equal(480, (int)PetData.Create("PET_G2_AMAZONESS_01", 10).m_basestat.m_maxhp);
        // the sell price grows PET_SELL_LEVEL_WEIGHT (5) percent a level
        Assert.Equal(220, (int)pet.SaleRubitPrice);

        // a powered-up pet gets the rate on attack and HP only
        DungeonManager.Instance.m_petpoweruplist[3223] = 150;
        pet.UpdateStat();
        stat = pet.m_basestat;
        // 864 x 1.5 = 1296 and 196 x 1.5 = 294, while defence stays 124.
        Assert.Equal((1296, 294, 124), ((int)stat.m_maxhp, (int)stat.m_atk, (int)stat.m_def));
        // A pet not in the list gets 100, a neutral rate.
        Assert.Equal(100, DungeonManager.Instance.GetPetPowerUp(6251));
    }

    [Fact]
    public void ComposeCostsAndExperienceComeFromPetLevelUpWithTheSameClassBonus()
    {
        Seed(0);
        LoginToInn();
        // GetUninitializedObject skips every constructor, so only the fields set below exist. The
        // feeds list is held by reference, so later changes to feeds reach the page without
        // another SetField.
        var compose = (UIPetCompose)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(UIPetCompose));
        var feeds = new List<PetData>();
        SetField(compose, "sourcePets", feeds);
        SetField(compose, "targetPet", PetData.Create("PET_G2_AMAZONESS_01", 1));

        // a warrior feed (same class as the target): its G1_FEED_EXP x 1.5; the target's G2_BASE_COST per feed plus G1_FEED_COST
        feeds.Add(PetData.Create("PET_G1_FEED_WAR_01", 5));
        Assert.Equal((45, 375), (Private<int>(compose, "CalculateCost"), Private<int>(compose, "CalculateEXP")));
        // a rogue feed: no bonus
        feeds[0] = PetData.Create("PET_G1_ARCHER_01", 3);
        Assert.Equal((35, 150), (Private<int>(compose, "CalculateCost"), Private<int>(compose, "CalculateEXP")));
        // a grade 3 mage feed on a level 4 target, and both together
        SetField(compose, "targetPet", PetData.Create("PET_G2_AMAZONESS_01", 4));
        feeds.Add(PetData.Create("PET_G3_WIZARD_01", 2));
        // At target level 4: 80 per feed, plus 15 and 30 of feed cost, makes 205. Experience is
        // 150 from the rogue plus 300 from the grade 3 mage.
        Assert.Equal((80 * 2 + 15 + 30, 150 + 300), (Private<int>(compose, "CalculateCost"), Private<int>(compose, "CalculateEXP")));
        // the expected level stops at the limit (40 for this pet)
        Assert.Equal(40, PetData.Create("PET_G2_AMAZONESS_01", 39).GetExpectedLevel(1000000));
        // 525 experience from level 1: 200 reaches level 2, and the 325 left is under level 2's
        // 400.
        Assert.Equal(2, PetData.Create("PET_G2_AMAZONESS_01", 1).GetExpectedLevel(525));

        // build-up costs Pet_Training_Cost's STAT for the target's grade
        var buildup = (UIPetBuildUp)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(UIPetBuildUp));
        SetField(buildup, "targetPet", PetData.Create("PET_G1_ARCHER_01"));
        Assert.Equal(1000, Private<int>(buildup, "CalculateCost"));
        SetField(buildup, "targetPet", PetData.Create("PET_G3_WIZARD_01"));
        Assert.Equal(3000, Private<int>(buildup, "CalculateCost"));
    }

    // the inventory slot on the open page that shows the pet
    static GameObject SlotOf(int uid)
    {
        GameObject found = null;
        // Polls for up to 2 s, since slots may fill in after the page shows. Among active slots
        // showing the pet, the last one found wins.
        Until(() =>
        {
            foreach (UIPetInventorySlot slot in UnityEngine.Object.FindObjectsOfType<UIPetInventorySlot>())
            {
                if (slot.gameObject.activeInHierarchy && slot.GetPetData() != null && slot.GetPetData().UniqueId == uid)
                    found = slot.gameObject;
            }
            return found != null;
        }, 2f);
        Assert.True(found != null, "no slot shows pet " + uid + " on " + Page);
        return found;
    }
}
