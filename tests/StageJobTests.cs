extern alias gameserver;
using System;
using System.IO;
using DS_ServerClient;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;

public class StageJobTests : ClientTest
{
    static void Do(string line)
    {
        EngineHost.Command(line);
    }

    // an account past the prologue, as the stand-in keeps it (its sword unequipped: the client takes an EQUIP_SLOT MAIN item for no slot)
    StandIn.Player Seed(string name, string machineId, int level)
    {
        StandIn.Player p = Seed(name, machineId, level, 0x1fffff);
        p.Account.FriendSlotCount = 11;
        p.Account.LastStaminaRegenTime = DateTime.UtcNow.AddHours(-10);
        p.Account.LastLoginDate = DateTime.UtcNow;
        p.Account.ResetSpotDay = Today;
        int uid = m_server.Store.NextUid;
        p.Items.Add(new Shared.SharedItemData { ItemUniqueId = uid, TableId = 49, Amount = 1 });
        p.Items.Add(new Shared.SharedItemData { ItemUniqueId = uid + 1, TableId = 500003, Amount = 5 });
        p.UsableItemSlot[0] = uid + 1;
        p.Pets.Add(new Shared.PetInfo { PetUID = uid + 2, PetTableID = 3223, Lv = 30, Grade = 2 });
        p.EquipPetIds[0] = uid + 2;
        m_server.Store.NextUid = uid + 3;
        return p;
    }

    StandIn.Player LoginToInn(string name)
    {
        BootToTitle();
        StandIn.Player p = Seed(name, ServerMgr.Instance.MachineId, 20);
        ToInn();
        return p;
    }

    // the world map's first spot, its stage at a map index (else the one it selects), the friend or stranger of the party bar
    // picked (the first by default), and the stage's first encounter
    void EnterAStage(int index = -1, int bar = 1)
    {
        Do("send " + Pages + "SystemPage/BotButtons OnClickDungeonGate");
        Assert.True(EngineHost.RunUntil(() => Page == "DungeonGate" && !DSSceneManager.Instance.IsTransition && !GALRALIX.UI.IsShowConnecting() && Find("DungeonGate/m_pageroot/SpotButton(Clone)") != null, 20f), "no gate, at " + Page);
        Do("tap " + Pages + "DungeonGate/m_pageroot/SpotButton(Clone)");
        Assert.True(EngineHost.RunUntil(() => GameObject.Find(Pages + "DungeonGate/m_spotpopup") != null && !GALRALIX.UI.IsShowConnecting(), 10f), "no spot popup");
        // the spot's clear bonus shows, with none of the raid bonus nor the random bonus's line, its pet info hidden until tapped
        UIDungeonSpotPopup popup = Find("DungeonGate/m_spotpopup").GetComponent<UIDungeonSpotPopup>();
        Assert.False(popup.m_raidbonusitem.gameObject.activeInHierarchy || popup.m_raidbonuspet.gameObject.activeInHierarchy || popup.m_raidbonusrandom.activeInHierarchy || popup.m_bonusrandombardesc.gameObject.activeInHierarchy || popup.m_bonuspetinfo.activeInHierarchy);
        if (index >= 0)
        {
            // the first tap on a stage icon selects the stage, the second starts it
            Do("tap " + Pages + "DungeonGate/m_spotpopup/" + index);
            Do("tap " + Pages + "DungeonGate/m_spotpopup/" + index);
        }
        else
            Do("send " + Pages + "DungeonGate/m_spotpopup OnStart");
        // a class the stage does not recommend is asked about first
        Assert.True(EngineHost.RunUntil(() =>
        {
            if (GALRALIX.UI.IsShowDialog())
                Do("send " + Pages + "SystemPage/dialog OnOkButtonClicked");
            return GameObject.Find(Pages + "DungeonGate/m_partypopup/m_list/PartyFriendBar(Clone)") != null;
        }, 10f), "no stranger offered");
        EngineHost.RunFor(1f);
        // no leader skill comparison, nor its friend's name, until a friend's pet is tapped
        Assert.False(Find("DungeonGate/m_partypopup").GetComponent<UIPartyPopup>().m_leaderskillfriendname.gameObject.activeInHierarchy);
        Do("send " + Pages + "DungeonGate/m_partypopup/m_list/PartyFriendBar(Clone)#" + bar + " OnSelectFriend");
        Do("send " + Pages + "DungeonGate/m_partypopup OnStart");
        Assert.True(EngineHost.RunUntil(() => Page == "Dungeon", 20f), "no dungeon, at " + Page);
        Assert.True(EngineHost.RunUntil(() => Dungeon.Instance != null && Dungeon.Instance.m_currentstate == DungeonState.Battle && EnemyLayer.Instance.EnemyCount > 0, 20f), "no monster met");
    }

    // a swipe across the field swings the weapon at the monsters (using the turn, or winning the battle), then the free-auto button
    // fights on to the result page (evading the trap on the way if told; first watching an attack effect and a kick if told)
    void ClearAStage(int index = -1, int bar = 1, bool evade = false, bool kick = false)
    {
        EnterAStage(index, bar);
        Assert.True(EngineHost.RunUntil(() => Dungeon.m_waitinginput && PlayerData.Instance.IsMainActive, 20f), "no turn to swing");
        if (kick)
            AttackAndKick();
        Assert.True(EngineHost.RunUntil(() =>
        {
            if (Dungeon.m_waitinginput)
                SwipeAcrossTheField();
            return !PlayerData.Instance.IsMainActive || Dungeon.Instance.m_currentstate != DungeonState.Battle;
        }, 10f), "no swipe met a monster");
        Do("send " + Pages + "Dungeon OnFreeAuto");
        if (evade)
            EvadeTheTrap();
        Assert.True(EngineHost.RunUntil(() =>
        {
            SwipeAWaitingChest();
            return Page == "DungeonResult" && !DSSceneManager.Instance.IsTransition;
        }, 120f), "no result, at " + Page);
        Assert.Equal(1, (int)DungeonManager.Instance.m_totalchest);
    }

    // while the battle waits for the swing: an enemy's attack effect (as DungeonBattle adds it for EnemyAtkFX) flies to the player
    // and is gone a moment later, the battle still on; a monster finished by a skill's damage over time is kicked away, its coins
    // thrown up and off the screen
    static void AttackAndKick()
    {
        Transform effects = EffectLayer.Instance.transform;
        Enemy enemy = EnemyLayer.Instance.GetEnemy(0);
        EffectLayer.Instance.AddAtkFx(enemy.transform.localPosition);
        Assert.NotNull(effects.Find("AtkFX(Clone)"));
        Assert.True(EngineHost.RunUntil(() => effects.Find("AtkFX(Clone)") == null, 1f), "the attack effect stays");
        Assert.Equal(DungeonState.Battle, Dungeon.Instance.m_currentstate);
        enemy.AttackedByInterval(enemy.m_hp);
        Transform coin = effects.Find("KickCoin(Clone)");
        Assert.NotNull(coin);
        Vector3 kicked = coin.localPosition;
        EngineHost.RunFrames(1);
        Assert.NotEqual(kicked, coin.localPosition);
        Assert.True(EngineHost.RunUntil(() => effects.Find("KickCoin(Clone)") == null, 2f), "coins stay");
    }

    // a trap met on the way strikes 4 ticks later (Dungeon.AddTrap); a swipe its way in the tick before evades it, and the DP that
    // gives shows as a number on the effect layer, outside a battle, for a moment: it has left before the next monsters are met
    static void EvadeTheTrap()
    {
        DungeonTrap trap = null;
        Assert.True(EngineHost.RunUntil(() => (trap = (DungeonTrap)UnityEngine.Object.FindObjectOfType(typeof(DungeonTrap))) != null, 60f), "no trap met");
        int strike = (int)DungeonManager.Instance.m_currenttick + 4;
        Assert.True(EngineHost.RunUntil(() => (int)DungeonManager.Instance.m_currenttick == strike - 1 && DungeonManager.Instance.m_tickcounter > 0.3f, 10f), "trap not near");
        if (trap.m_dir == InputDirection.RIGHT)
            SwipeAcrossTheField();
        else
            Do("swipe " + Pages + "Dungeon 1180 360 100 360");
        Transform effects = EffectLayer.Instance.transform;
        Assert.True(EngineHost.RunUntil(() => effects.Find("DPNumber(Clone)") != null, 5f), "no DP number shown");
        EngineHost.RunFor(0.25f);
        Transform number = effects.Find("DPNumber(Clone)");
        Assert.NotNull(number);
        Assert.Matches(@"^\+\d+%$", number.GetComponentInChildren<UILabel>().text);
        Assert.Equal(DungeonState.Move, Dungeon.Instance.m_currentstate);
        Assert.True(EngineHost.RunUntil(() => effects.Find("DPNumber(Clone)") == null || Dungeon.Instance.m_currentstate == DungeonState.Battle, 10f), "no monsters met");
        Assert.Null(effects.Find("DPNumber(Clone)"));
    }

    // taps a page until the next one shows
    static void TapUntil(string page, string method, string next)
    {
        Assert.True(EngineHost.RunUntil(() =>
        {
            if (Page == page && !DSSceneManager.Instance.IsTransition && GameObject.Find(Pages + page) != null)
                Do("send " + Pages + page + " " + method);
            return Page == next && !DSSceneManager.Instance.IsTransition;
        }, 30f), "stuck at " + Page + " on the way to " + next);
    }

    [Fact]
    public void AStageIsClearedFromTheDungeonGateToItsResultPages()
    {
        BootToTitle();
        StandIn.Player me = Seed("Runner", ServerMgr.Instance.MachineId, 20);
        // the Ranger beside the Amazoness makes their pet set: the DP gauge shows, and each DP gained as a number
        me.Pets.Add(new Shared.PetInfo { PetUID = m_server.Store.NextUid, PetTableID = 3202, Lv = 30, Grade = 2 });
        me.EquipPetIds[1] = m_server.Store.NextUid++;
        ToInn();
        Seed("Stranger", "stranger-machine", 22);
        // a friend's bar comes first: the stranger is picked on the second
        StandIn.Player friend = Seed("Companion", "friend-machine", 22);
        me.Friends[friend.Account.Id] = false;
        friend.Friends[me.Account.Id] = false;
        // the spot cleared twice, this round's first two stages won: its boss stage is open and its third clear earns the spot reward
        me.Account.Level = 24;
        me.Account.Exp = 2390;
        me.Spots[1] = 2;
        me.Stages[2] = 3;
        me.Stages[3] = 3;
        me.SpotProgress[1] = new System.Collections.Generic.List<int> { 2, 3 };
        int was = PlayerData.Instance.m_level;
        // a DP number shown outside a battle leaves the effect layer, so the chest met after it gives its coins and the run goes on;
        // an enemy's attack effect and a kicked monster's coins leave it too
        ClearAStage(2, 2, true, true);

        // the server's answer: the boss stage row's 90 exp past level 24's 2400, its 60 rubit, the chest potion REWARD_ICON shows,
        // and the first spot's third-clear magic stone
        Shared.SCPacket.StageFinishAnsPacket result = DungeonManager.Instance.StageFinishResult;
        Assert.Equal(StageFinishReason.CLEAR, result.Reason);
        Assert.Equal(90, result.GainExp);
        Assert.Equal(60, result.GainRubit);
        Assert.Equal(500003, result.RewardItem.Id);
        Assert.Equal(900001, result.SpotRewardItem.Id);
        Assert.Equal(25, (int)PlayerData.Instance.m_level);
        Assert.Equal(80, (int)PlayerData.Instance.EXP);
        Assert.Equal(60 + result.GainAddRubit, (int)PlayerData.Instance.Rubit);
        Assert.Equal(1, (int)PlayerData.Instance.MagicStoneTotal);
        Assert.Equal(6, (int)PlayerData.Instance.ItemInventory[1].Amount);
        // the stranger taken along earns the leader 10 adventure points, half of what a friend does
        Assert.Equal(10, (int)PlayerData.Instance.m_advpoint);
        Assert.Equal(1, me.Stages[4]);
        Assert.Equal(3, me.Spots[1]);
        Assert.True(PlayerData.Instance.IsOpenedSpot(2));
        // the level-up line: its numbered string (DSStr) with the level the client had and the new one, not the string's number
        UILabel level = Find("DungeonResult").GetComponent<UIDungeonResult>().m_playerLevel;
        Assert.True(EngineHost.RunUntil(() => level.text == string.Format(DSUtil.OutputString("STR_UI_DUNGEONRESULT_LEVELUP_A_TO_B", StringTableType.NORMAL), was, 25), 10f), "level-up line: " + level.text);
        Assert.NotEqual(DSStr.Get(DSStrID.STR_UI_DUNGEONRESULT_LEVELUP_A_TO_B), level.text);

        // the result, the chest, the spot reward, the stranger to befriend, then back to the gate
        TapUntil("DungeonResult", "OnScreenTouchToResultFinish", "DungeonResult_Chest");
        // a chest with no rate shows no rate line
        UIChest chest = Find("DungeonResult_Chest").GetComponent<UIDungeonResultChest>().m_chest;
        Assert.True(Until(() => chest.gameObject.activeInHierarchy), "no chest");
        Assert.False(chest.m_ratelabel.gameObject.activeInHierarchy);
        TapUntil("DungeonResult_Chest", "OnChestClicked", "DungeonResult_Reward");
        TapUntil("DungeonResult_Reward", "OnClick", "DungeonResult_StrangerRequest");
        TapUntil("DungeonResult_StrangerRequest", "OnNextPage", "DungeonGate");
        // the review stage's first clear shows the review banner
        Assert.True(Until(() => UISystemPage.Instance.DialogBanner.gameObject.activeSelf), "no review banner");
        Assert.Equal(1, PlayerData.Instance.GetStageClearInfo(4));
        // the spot counts as cleared and starts its next round with no stage won
        Assert.True(PlayerData.Instance.GetSpotClearInfo(1));
        Assert.False(me.SpotProgress.ContainsKey(1));
    }

    [Fact]
    public void AFriendWithNoPetTakenAlongEarnsAdventurePointsToldAtItsNextLogin()
    {
        StandIn.Player me = LoginToInn("Leader");
        // a friend with no leader pet is offered all the same
        StandIn.Player friend = Seed("Companion", "friend-machine", 22);
        friend.EquipPetIds[0] = 0;
        me.Friends[friend.Account.Id] = false;
        friend.Friends[me.Account.Id] = false;
        ClearAStage();
        // the leader earns the 20 its party bar showed, with no notice; the friend as many
        Assert.Equal(20, (int)PlayerData.Instance.m_advpoint);
        Assert.Null(DungeonManager.Instance.m_givenadp);
        Assert.True(FriendManager.Instance.GetFriendData(friend.Account.Id).EndCoolTime > DateTime.Now.AddHours(4));
        Assert.Equal(20, friend.Account.AdventurePoint);

        // the friend logs in on this device: the Inn tells of the points
        BootToTitle();
        m_server.Store.Players[ServerMgr.Instance.MachineId] = friend;
        ToInn();
        Assert.True(EngineHost.RunUntil(() => GALRALIX.UI.IsShowDialog(), 20f), "no notice at " + Page);
        Assert.Contains("20", EngineHost.ScreenText().Substring(EngineHost.ScreenText().IndexOf("dialog")));
        Assert.Equal(20, (int)PlayerData.Instance.m_advpoint);
    }

    // Escape asks as the return button does, the page staying, and OK gives up: the result page, then the gate
    static void GiveUp()
    {
        Do("key Escape");
        Assert.True(EngineHost.RunUntil(() => GALRALIX.UI.IsShowDialog(), 5f), "no return question at " + Page);
        Assert.Equal("Dungeon", Page);
        Do("send " + Pages + "SystemPage/dialog OnOkButtonClicked");
        TapUntil("DungeonResult", "OnScreenTouchToResultFinish", "DungeonGate");
    }

    [Fact]
    public void EachTutorialAfterThePetOneRunsAndCompletesOnTheWayIntoStages()
    {
        BootToTitle();
        StandIn.Player me = Seed("Pupil", ServerMgr.Instance.MachineId, 20);
        me.Account.TutorialProgress = (1L << (int)TutorialType.PROLOGUE) | (1L << (int)TutorialType.PET_SET);
        // the spot's first and third stages once cleared
        me.Stages[2] = 1;
        me.Stages[4] = 1;
        Seed("Stranger", "stranger-machine", 22);
        ToInn();
        // the Inn, the gate and each opening of the spot start the next one, which closes the spot popup
        Do("send " + Pages + "SystemPage/BotButtons OnClickDungeonGate");
        for (int i = 0; i < 10 && (i == 0 || Find("DungeonGate/m_spotpopup") == null); i++)
        {
            Assert.True(EngineHost.RunUntil(() => Page == "DungeonGate" && !UISystemPage.Instance.m_tutorial.IsRunning && Idle(), 30f), "no gate, at " + Page);
            Do("tap " + Pages + "DungeonGate/m_pageroot/SpotButton(Clone)");
            EngineHost.RunFor(2f);
        }
        // the spot's first stage starts the class one, and once won this round, the second the chest one
        ClearAStage(0);
        TapUntil("DungeonResult", "OnScreenTouchToResultFinish", "DungeonResult_Chest");
        TapUntil("DungeonResult_Chest", "OnChestClicked", "DungeonResult_StrangerRequest");
        TapUntil("DungeonResult_StrangerRequest", "OnNextPage", "DungeonGate");
        EnterAStage(1);
        GiveUp();
        foreach (TutorialType type in new[] { TutorialType.ITEM_EQUIP, TutorialType.STAGE_ENTER, TutorialType.CLASS_CORRELATE, TutorialType.CHEST,
            TutorialType.STAGE_ENTER_REWARD, TutorialType.GACHA, TutorialType.GACHA_REWARD, TutorialType.ARENA, TutorialType.SPOTOPEN })
            Assert.True((me.Account.TutorialProgress & (1L << (int)type)) != 0, type + " not completed");
    }

    [Fact]
    public void ARunIsGivenUpWithTheReturnButtonAndEndsAsAFailureWhenThePlayerDies()
    {
        StandIn.Player me = LoginToInn("Quitter");
        Seed("Stranger", "stranger-machine", 22);
        EnterAStage();
        GiveUp();
        Assert.Equal(StageFinishReason.GIVE_UP, DungeonManager.Instance.StageFinishResult.Reason);
        Assert.Empty(me.Stages);

        // a player with 1 hp left and no turn taken falls to the monsters
        EnterAStage();
        PlayerData.Instance.m_hp = 1;
        Assert.True(Play(() => Page != "Dungeon" && !DSSceneManager.Instance.IsTransition, 120f), "still alive");
        Assert.True(DungeonManager.Instance.m_dungeonfailed);
        Assert.Equal(StageFinishReason.TIMEOVER, DungeonManager.Instance.StageFinishResult.Reason);
        Assert.Empty(me.Stages);
    }

    // taps on whatever the tutorial and the stage chat wait for, and the attack button, until the page shows
    static void PlayUntil(string page, float seconds)
    {
        Assert.True(Play(() => Page == page && !DSSceneManager.Instance.IsTransition && !GALRALIX.UI.IsShowConnecting(), seconds), "stuck at " + Page + " on the way to " + page);
    }

    static bool Play(Func<bool> done, float seconds)
    {
        return EngineHost.RunUntil(() =>
        {
            if (UISystemPage.Instance.m_stagechat.gameObject.activeInHierarchy)
                Do("tap " + Pages + "SystemPage/m_stagechat");
            if (UISystemPage.Instance.m_tutorial.gameObject.activeInHierarchy)
                Do("tap " + Pages + "SystemPage/m_tutorial");
            if (UISystemPage.Instance.m_offerdlg.gameObject.activeInHierarchy)
                Do("send " + Pages + "SystemPage/m_offerdlg OnOfferOK");
            if (GameObject.Find(Pages + "Dungeon/PartyButtons/Player") != null)
                Do("tap " + Pages + "Dungeon/PartyButtons/Player");
            EngineHost.RunFor(0.5f);
            return done();
        }, seconds);
    }

    [Fact]
    public void ThePrologueIsPlayedAndItsCompletionIsStored()
    {
        BootToTitle();
        StandIn.Player me = Seed("Newcomer", ServerMgr.Instance.MachineId, 1);
        me.Account.TutorialProgress = 0;
        TapTitle();
        Assert.True(EngineHost.RunUntil(() => Page == "Dungeon", 30f), "no prologue, at " + Page);
        Assert.Equal("STAGE_TUTORIAL_01", DungeonManager.Instance.m_stagetabledata.NAME);
        Assert.Equal(25, (int)PlayerData.Instance.m_level);

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(log));
        try
        {
            PlayUntil("Inn", 120f);
            Assert.True(PlayerData.Instance.GetTutorialFlag(TutorialType.PROLOGUE));
            Assert.Equal(1L << (int)TutorialType.PROLOGUE, me.Account.TutorialProgress);
            // the stored account comes back in place of the prologue's level 25 and gear, with one login
            Assert.True(EngineHost.RunUntil(() => (int)PlayerData.Instance.m_level == 1 && PlayerData.Instance.ItemInventory.Count == 2, 30f), "stored account not back");
            EngineHost.RunFor(5f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "Send Packet : CS_LoginId"));

        // the Inn's talk goes on by taps on its message, its last one starting the pet tutorial
        Assert.False(UISystemPage.Instance.m_tutorial.IsRunning);
        for (int i = 0; i < 6; i++)
            Do("tap " + Pages + "Inn/InnKeeper/message");
        Assert.True(EngineHost.RunUntil(() => UISystemPage.Instance.m_tutorial.IsRunning, 10f), "no pet tutorial");
        Assert.Equal(TutorialType.PET_SET, UISystemPage.Instance.m_tutorial.m_type);
    }

    [Fact]
    public void SkippingThePrologueStoresItsCompletionToo()
    {
        BootToTitle();
        StandIn.Player me = Seed("Skipper", ServerMgr.Instance.MachineId, 1);
        me.Account.TutorialProgress = 0;
        TapTitle();
        Assert.True(EngineHost.RunUntil(() => Page == "Dungeon" && !DSSceneManager.Instance.IsTransition, 30f), "no prologue, at " + Page);
        Do("send " + Pages + "Dungeon OnSkipPrologue");
        Assert.True(EngineHost.RunUntil(() => GALRALIX.UI.IsShowDialog(), 5f), "no skip question");
        Do("send " + Pages + "SystemPage/dialog OnOkButtonClicked");
        Assert.True(EngineHost.RunUntil(() => Page == "Inn" && !DSSceneManager.Instance.IsTransition, 30f), "not skipped, at " + Page);
        Assert.True(EngineHost.RunUntil(() => me.Account.TutorialProgress == 1L << (int)TutorialType.PROLOGUE, 10f), "completion not stored");
    }

    [Fact]
    public void TheInnStartsThePetTutorialWithItsOfferAndRewardsItsEnd()
    {
        BootToTitle();
        StandIn.Player me = Seed("Learner", ServerMgr.Instance.MachineId, 5);
        me.Account.TutorialProgress = 1L << (int)TutorialType.PROLOGUE;
        Assert.True(LoginUntil(() => UISystemPage.Instance.m_tutorial.IsRunning), "no tutorial, at " + Page);
        Assert.Equal(TutorialType.PET_SET, (TutorialType)(int)DungeonManager.Instance.m_tutorialid);

        PlayUntil("Inn", 60f);
        // its end goes to the server, whose answer offers the reward: the stones are there once that offer is taken
        Assert.True(Play(() => !UISystemPage.Instance.m_tutorial.IsRunning && (int)PlayerData.Instance.MagicStoneTotal == 5
            && !UISystemPage.Instance.m_offerdlg.gameObject.activeInHierarchy, 20f), "tutorial not ended or not rewarded");
        Assert.True(PlayerData.Instance.GetTutorialFlag(TutorialType.PET_SET));
        Assert.Equal((1L << (int)TutorialType.PROLOGUE) | (1L << (int)TutorialType.PET_SET), me.Account.TutorialProgress);
        // the offer (3 potions onto the 5 held) and the reward (5 magic stones) are given once
        Assert.Equal(8, (int)PlayerData.Instance.ItemInventory[1].Amount);
        Assert.Equal(5, (int)PlayerData.Instance.MagicStoneTotal);
    }

    // a unit that keeps the hit it was dealt, where a dungeon unit would show it
    class Target : Unit
    {
        public int Damage = -1;
        public override void AttackedByMelee(DamageInfo damageinfo, BattleEvent battleevent = BattleEvent.NormalAttack, ItemData weapon = null, bool guard = false)
        {
            Damage = damageinfo.damage;
        }
    }

    // the first seed whose rolls (as the engine's Random draws them) pass the test
    static int SeedWhere(Func<System.Random, bool> rolls)
    {
        int seed = 0;
        while (!rolls(new System.Random(seed)))
            seed++;
        return seed;
    }

    static T NewUnit<T>(PetClass petclass, int evade, float evaderate) where T : Unit
    {
        T unit = new GameObject(typeof(T).Name).AddComponent<T>();
        unit.m_class = petclass;
        unit.m_level = 1;
        unit.m_hp = 1000;
        unit.m_evaderate = evaderate;
        UnitBase stat = new UnitBase();
        stat.m_evade = evade;
        unit.m_defencestat = stat;
        unit.m_adjustedstat = stat;
        return unit;
    }

    // the die roll, then for a blocker a block roll under its 500 or not
    static BattleEvent Roll(int die, int accuracy, Unit defencer, bool hit, out float rate, int attackerLevel = 1, bool? blocked = null)
    {
        UnityEngine.Random.seed = SeedWhere(r => r.Next(0, 1000) == die && (blocked == null || (r.Next(0, 1000) < 500) == blocked));
        UnitBase attacker = new UnitBase();
        attacker.m_accuracy = accuracy;
        int index;
        return ProbabilityCalculation.ResultAttackType(attacker, attackerLevel, defencer, out rate, out index, hit);
    }

    [Fact]
    public void TheHitRollSplitsItsThousandIntoCriticalDefenceEvadeAndBlockBands()
    {
        float rate;
        // accuracy = evade: crits from 950, defence below 100 * (1 - 0.3) = 70, evade below 100
        Unit defencer = NewUnit<Unit>(PetClass.WAR, 0, 0.3f);
        Assert.Equal(BattleEvent.CriticalAttack, Roll(950, 0, defencer, false, out rate));
        Assert.Equal(BattleEvent.NormalAttack, Roll(949, 0, defencer, false, out rate));
        Assert.Equal(BattleEvent.DefenceAttack, Roll(69, 0, defencer, false, out rate));
        Assert.Equal(BattleEvent.EvadeAttack, Roll(70, 0, defencer, false, out rate));
        Assert.Equal(BattleEvent.EvadeAttack, Roll(99, 0, defencer, false, out rate));
        Assert.Equal(BattleEvent.NormalAttack, Roll(100, 0, defencer, false, out rate));
        // a sure hit keeps the crit band but has no defence or evade
        Assert.Equal(BattleEvent.NormalAttack, Roll(10, 0, defencer, true, out rate));
        // the crit band is at most 400 wide and the defence band closes when accuracy passes evade by 100
        Assert.Equal(BattleEvent.CriticalAttack, Roll(600, 900, defencer, false, out rate));
        Assert.Equal(BattleEvent.NormalAttack, Roll(599, 900, defencer, false, out rate));
        Assert.Equal(BattleEvent.NormalAttack, Roll(0, 100, defencer, false, out rate));
        // evade 400 over accuracy: no crits, defence band 400 * 0.7
        Unit dodger = NewUnit<Unit>(PetClass.WAR, 450, 0.3f);
        Assert.Equal(BattleEvent.NormalAttack, Roll(999, 50, dodger, false, out rate));
        Assert.Equal(BattleEvent.DefenceAttack, Roll(279, 50, dodger, false, out rate));
        Assert.Equal(BattleEvent.EvadeAttack, Roll(399, 50, dodger, false, out rate));

        // a monster blocks without a shield: its DR less 20 per attacker level above 1, no less than 0.15,
        // and a blocked defence is taken as a reduced normal hit
        MonsterEnemy monster = NewUnit<MonsterEnemy>(PetClass.WAR, 0, 0.3f);
        UnitBase guard = monster.m_defencestat;
        guard.m_block = 500;
        guard.m_dr = 500;
        monster.m_defencestat = guard;
        Assert.Equal(BattleEvent.NormalAttack, Roll(10, 0, monster, false, out rate, 1, true));
        Assert.Equal(0.5f, rate, 3);
        Assert.Equal(BattleEvent.NormalAttack, Roll(500, 0, monster, false, out rate, 6, true));
        Assert.Equal(0.4f, rate, 3);
        Assert.Equal(BattleEvent.CriticalAttack, Roll(999, 0, monster, false, out rate, 30, true));
        Assert.Equal(0.15f, rate, 3);
        Assert.Equal(BattleEvent.DefenceAttack, Roll(10, 0, monster, false, out rate, 1, false));
        Assert.Equal(0f, rate);
        // an evaded blow is never blocked
        Assert.Equal(BattleEvent.EvadeAttack, Roll(80, 0, monster, false, out rate, 1, true));
        Assert.Equal(0f, rate);
    }

    [Fact]
    public void TheClassTriangleGivesHalfAgainOrHalfOnlyWithTheDefendersFlags()
    {
        DungeonManager manager = new GameObject("DungeonManager").AddComponent<DungeonManager>();
        PetClass[] order = { PetClass.WAR, PetClass.ROG, PetClass.MAG };
        for (int a = 0; a < 3; a++)
        {
            for (int d = 0; d < 3; d++)
            {
                float expected = d == (a + 1) % 3 ? 1.5f : d == (a + 2) % 3 ? 0.5f : 1f;
                Assert.Equal(expected, manager.GetClassAtk(order[a], order[d], true, true));
                Assert.Equal(expected == 1.5f ? 1.5f : 1f, manager.GetClassAtk(order[a], order[d], true, false));
                Assert.Equal(expected == 0.5f ? 0.5f : 1f, manager.GetClassAtk(order[a], order[d], false, true));
                Assert.Equal(1f, manager.GetClassAtk(order[a], order[d], false, false));
            }
        }
    }

    // a bare-handed blow: the attack spread by +-10 %, a normal roll, the class multiplier, then flat defence
    static int Melee(Unit attacker, Target target, int atk, int def, int defrate)
    {
        int seed = SeedWhere(r => { r.NextDouble(); int die = r.Next(0, 1000); return die >= 100 && die < 950; });
        float spread = (1f - 0.1f) + (float)new System.Random(seed).NextDouble() * ((1f + 0.1f) - (1f - 0.1f));
        UnitBase stat = target.m_defencestat;
        stat.m_def = def;
        stat.m_defrate = defrate;
        target.m_defencestat = stat;
        target.m_adjustedstat = stat;
        UnitBase attack = new UnitBase();
        attack.m_atk = atk;
        UnityEngine.Random.seed = seed;
        Assert.Equal(BattleEvent.NormalAttack, attacker.MeleeAttack(target, attack));
        return Mathf.FloorToInt(atk * spread);
    }

    [Fact]
    public void AMeleeHitLosesATenthOfDefenceUpToItsRateAndDoesAtLeastOne()
    {
        BootToTitle();
        Unit attacker = NewUnit<Unit>(PetClass.WAR, 0, 0.3f);
        Target target = NewUnit<Target>(PetClass.WAR, 0, 0.3f);

        // def 50 takes 5 off, below the cap of 25 % of the blow
        int blow = Melee(attacker, target, 100, 50, 25);
        Assert.Equal(blow - 5, target.Damage);
        // def 1000 would take 100: the cap leaves three quarters of the blow
        blow = Melee(attacker, target, 100, 1000, 25);
        Assert.Equal(blow - blow * 25 / 100, target.Damage);
        // all of it defended still does 1
        Melee(attacker, target, 100, 100000, 100);
        Assert.Equal(1, target.Damage);
        // bare hands count as WAR: against a ROG that takes the triangle's bonus the blow is half again
        Target rogue = NewUnit<Target>(PetClass.ROG, 0, 0.3f);
        rogue.m_classdominant = true;
        rogue.m_dpmax = 1000;
        blow = Melee(attacker, rogue, 100, 0, 25);
        Assert.Equal(Mathf.CeilToInt(blow * 1.5f), rogue.Damage);
        // and the one hit gains the DP_Gain row's DAMAGED
        Assert.Equal(5, (int)rogue.m_dp);
    }
}
