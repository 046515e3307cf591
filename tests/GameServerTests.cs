extern alias gameserver;
using System;
using DS_ServerClient;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;

public class GameServerTests : ClientTest
{
    StandIn.Player Player()
    {
        return m_server.Store.Find(ServerMgr.Instance.MachineId);
    }

    // an account past the prologue, as the stand-in keeps it
    StandIn.Player Seed(string name)
    {
        StandIn.Player p = Seed(name, Bridge_Android.Instance.GetMacAdress(), 1, 1L << (int)TutorialType.PROLOGUE);
        p.Items.Add(new SharedItemData { ItemUniqueId = 7, TableId = 220031, Amount = 1 });
        p.EquipItemSlot[(int)ItemEquipType.CHEST] = 7;
        p.Pets.Add(new PetInfo { PetUID = 8, PetTableID = 3223, Lv = 1, Grade = 2 });
        p.EquipPetIds[0] = 8;
        m_server.Store.NextUid = 9;
        return p;
    }

    [Fact]
    public void LoginOfAnUnknownMachineAsksForACharacterAndAKnownOneReachesTheInn()
    {
        BootToTitle();
        TapTitle();
        Assert.True(Until(() => Page == "Common_ChangeCharacter" && Idle() && !DSSceneManager.Instance.IsTransition, 10f), "no character creation page, at " + Page);
        Assert.Equal(UIChangeCharacter.Mode.Create, UIChangeCharacter.m_mode);
        // the back key leaves character creation where it is
        EngineHost.Command("key Escape");
        EngineHost.RunFor(1f);
        Assert.Equal("Common_ChangeCharacter", Page);

        // the class turns with the arrows; the second character is picked by its icon
        UIChangeCharacter page = Find("Common_ChangeCharacter").GetComponent<UIChangeCharacter>();
        Send(Pages + "Common_ChangeCharacter OnClickRight");
        Assert.True(Until(() => page.m_classname.text == DSUtil.OutputString("STR_UI_PC_ROG", StringTableType.UI)), "class not turned: " + page.m_classname.text);
        Send(Pages + "Common_ChangeCharacter OnPCIconClicked " + Pages + "Common_ChangeCharacter/m_icongrid/PCIcon001");
        Assert.True(Find("Common_ChangeCharacter/m_icongrid/PCIcon001").GetComponent<UIPCIcon>().glow.activeSelf);

        // a restart with the files kept: the back key asks to quit on the title each time it is pressed
        Seed("Known").Account.AdventurePoint = 450;
        StartClient(true, null, Application.persistentDataPath);
        ToTitle();
        for (int i = 0; i < 2; i++)
        {
            EngineHost.Command("key Escape");
            EngineHost.RunFor(1f);
            Assert.True(GALRALIX.UI.IsShowDialog(), "no quit question, at " + Page);
            Assert.Contains(DSUtil.OutputString("BACK_GAME_EXIT_MSG", StringTableType.UI), EngineHost.ScreenText());
            Send(Pages + "SystemPage/dialog OnCancelButtonClicked");
        }
        ToInn();
        Assert.Equal("Known", PlayerData.Instance.m_name);
        // the adventure gacha's counts (the Inn's and the menu's) show in their roots, from the open gambles the server sends at login: 450 points buy 2 draws
        Assert.Equal("2", Find("Inn/m_gachacountroot/m_gachacount").GetComponent<UILabel>().text);
        Assert.Equal("2", Find("SystemPage/BotButtons/m_gachacountroot/m_gachacount").GetComponent<UILabel>().text);
        Assert.Equal(7, (int)PlayerData.Instance.EquipItem[(int)ItemEquipType.CHEST].UniqueId);
        Assert.Equal(8, (int)PlayerData.Instance.PetInventory[0].UniqueId);

        // a dropped connection comes back with a RECONNECT login, answered by SC_ReconnectAns: the page stays
        ServerMgr.Instance.Disconnect();
        Assert.True(Until(() => !ServerMgr.Instance.IsConnected, 5f));
        Assert.True(Until(() => ServerMgr.Instance.IsConnected && !GALRALIX.UI.IsShowConnecting(), 60f), "no reconnect");
        Assert.Equal("Inn", Page);

        // sent to the background and back: the connection dropped at the pause comes back, and so does the sound
        EngineHost.Command("pause");
        Assert.True(AudioListener.pause);
        EngineHost.Command("resume");
        Assert.True(Until(() => ServerMgr.Instance.IsConnected && !GALRALIX.UI.IsShowConnecting(), 60f), "no reconnect after the resume");
        Assert.False(AudioListener.pause);
        Assert.Equal("Inn", Page);
    }

    [Fact]
    public void ACreatedCharacterIsStoredAndItsReloginStartsThePrologue()
    {
        BootToTitle();
        TapTitle();
        UIChangeCharacter page = null;
        Assert.True(Until(() => (page = (UIChangeCharacter)UnityEngine.Object.FindObjectOfType(typeof(UIChangeCharacter))) != null && !DSSceneManager.Instance.IsTransition, 10f), "no character creation page, at " + Page);
        EngineHost.Command("type " + Pages + "Common_ChangeCharacter/m_charname Newcomer");
        Send(Pages + "Common_ChangeCharacter OnClickOk");

        Assert.True(Until(() => DungeonManager.Instance.m_prologueprogress || Page == "Inn", 20f), "neither prologue nor Inn, at " + Page);
        Assert.True(DungeonManager.Instance.m_prologueprogress);
        StandIn.Player created = Player();
        Assert.Equal("Newcomer", created.Account.Name);
        Assert.Equal(created.Account.Id, ServerMgr.Instance.UserUniqueId);
        Assert.Equal(30, created.Account.InvenSlotCount);
        Assert.Equal(0, created.Account.TutorialProgress);
    }

    [Fact]
    public void TheInnsRequestsAreAllAnsweredAndTheRaidServerLogsIn()
    {
        StandIn.Player seeded = Seed("Innkeeper");
        seeded.RaidPoint = 120;
        seeded.Mails.Add(new MailInfo { MailUID = 3, SenderName = "Friend", Content = "hello", SendTime = DateTime.UtcNow, ExpireTime = DateTime.UtcNow.AddDays(7) });
        LoginToInn();

        Assert.True(Until(() => MailManager.Instance.m_maillist.ContainsKey(3) && !GALRALIX.UI.IsShowConnecting(), 10f), "mail list not answered");
        Assert.True(Until(() => ServerMgr_Raid.Instance.IsConnected && DungeonManager.Instance.m_eventupdated != DateTime.MinValue, 20f), "event list not answered once the raid server connected");
        Assert.Equal("Inn", Page);

        // the event list (answered after the raid server connects) resets the raid info when no raid is open, so the raid
        // login is seen on the client's own reconnect, which logs in again and takes the raid point
        DungeonManager.m_raidinfo.m_point = 0;
        ServerMgr_Raid.Instance.Disconnect();
        Assert.True(Until(() => ServerMgr_Raid.Instance.IsConnected && DungeonManager.m_raidinfo.m_point == 120, 20f), "raid login not answered");
    }

    [Fact]
    public void VerifyMatchesTheStoredStateAndAMismatchReloadsTheFullData()
    {
        StandIn.Player seeded = Seed("Checker");
        LoginToInn();
        Assert.True(Until(() => !UserData.m_waitingverify && !GALRALIX.UI.IsShowConnecting(), 10f), "login verify not answered");

        // the server's copy gained an item the client has not seen: the item check fails and the full data comes again
        // (a uid the server's own grants, such as the Inn tutorial's potion, don't reach)
        seeded.Items.Add(new SharedItemData { ItemUniqueId = 900, TableId = 50, Amount = 1 });
        PlayerData.Instance.CheckVerifyData(VerifyDataErrorType.ITEM);
        Assert.True(UserData.m_waitingverify);
        Assert.True(Until(() => !UserData.m_waitingverify, 10f), "full data not reloaded");
        Assert.Contains(PlayerData.Instance.ItemInventory, item => (int)item.UniqueId == 900);
        Assert.True(Until(() => PlayerData.Instance.ItemInventory.Count == seeded.Items.Count, 10f), "inventory differs from the server's");
        Assert.Equal("Inn", Page);
    }
}
