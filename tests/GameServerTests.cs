extern alias gameserver;
using System;
using System.IO;
using DS_ServerClient;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;

public class GameServerTests : IDisposable
{
    readonly StandIn.Server m_server;

    public GameServerTests()
    {
        string state = Path.Combine(Directory.CreateTempSubdirectory("gameserver").FullName, "players.json");
        m_server = new StandIn.Server(0, 0, 0, Path.Combine(DataRoot(), "patch", "Android1", "TABLE.bin"), state);
    }

    public void Dispose()
    {
        if (ServerMgr.Instance != null)
            ServerMgr.Instance.Disconnect();
        if (ServerMgr_Raid.Instance != null)
            ServerMgr_Raid.Instance.Disconnect();
        m_server.Dispose();
    }

    static string DataRoot()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (File.Exists(Path.Combine(d.FullName, "data", "patch", "ServerList.xml")))
                return Path.Combine(d.FullName, "data");
        }
        throw new DirectoryNotFoundException("data/patch/ServerList.xml");
    }

    // frames until the condition holds, for at most that many seconds of real time: the stand-in answers in real time
    static bool Until(Func<bool> condition, float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            if (condition())
                return true;
            EngineHost.Frame();
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }

    static string Page { get { return GALRALIX.UI.GetCurrentPage().ToString(); } }

    // the start (Host.Boot) up to the title page, with Bypass.txt pointing the game and raid servers at the stand-in
    void BootToTitle()
    {
        // a fresh process: no tables loaded, no verify pending, the title button free
        DSTableDB.isLoaded = false;
        DSTableDB.numCurrentLoaded = 0;
        UserData.m_lastverifytype = VerifyDataErrorType.ALL;
        UITitle.m_buttonenable = 0f;
        string docs = Directory.CreateTempSubdirectory("gameserver-client").FullName;
        File.WriteAllText(Path.Combine(docs, "UseAgreement"), "OK");
        Host.Boot(DataRoot(), docs, null, "127.0.0.1", m_server.GamePort, "127.0.0.1", m_server.RaidPort);

        // a fresh cache asks before downloading
        Assert.True(Until(() => GALRALIX.UI.IsShowDialog() || Page == "Common_Title", 30f), "no download dialog");
        if (GALRALIX.UI.IsShowDialog())
            UISystemPage.Instance.dialog.SendMessage("OnOkButtonClicked", null);
        Assert.True(Until(() => Page == "Common_Title" && ServerMgr.Instance.IsConnected && !GALRALIX.UI.IsShowConnecting()
            && !DSSceneManager.Instance.IsTransition && GALRALIX.UI.m_backbuttonenabled, 30f), "title page never came up connected, at " + Page);
    }

    void TapTitle()
    {
        UITitle.m_buttonenable = 0f;
        ((UITitle)UnityEngine.Object.FindObjectOfType(typeof(UITitle))).SendMessage("OnClickedTitle");
    }

    StandIn.Player Player()
    {
        return m_server.Store.Find(ServerMgr.Instance.MachineId);
    }

    // an account past the prologue, as the stand-in keeps it
    StandIn.Player Seed(string name)
    {
        var p = new StandIn.Player();
        p.Account.Id = m_server.Store.NextUserId++;
        p.Account.MachineId = Bridge_Android.Instance.GetMacAdress();
        p.Account.Name = name;
        p.Account.CharId = 10000;
        p.Account.Level = 1;
        p.Account.InvenSlotCount = 30;
        p.Account.PetSlotCount = 30;
        p.Account.TutorialProgress = 1L << (int)TutorialType.PROLOGUE;
        p.Account.LastStaminaRegenTime = DateTime.UtcNow;
        p.Items.Add(new SharedItemData { ItemUniqueId = 7, TableId = 220031, Amount = 1 });
        p.EquipItemSlot[(int)ItemEquipType.CHEST] = 7;
        p.Pets.Add(new PetInfo { PetUID = 8, PetTableID = 3223, Lv = 1, Grade = 2 });
        p.EquipPetIds[0] = 8;
        m_server.Store.NextUid = 9;
        m_server.Store.Players[p.Account.MachineId] = p;
        return p;
    }

    void LoginToInn()
    {
        BootToTitle();
        TapTitle();
        Assert.True(Until(() => Page == "Inn" && !GALRALIX.UI.IsShowConnecting(), 20f), "Inn not reached, at " + Page);
    }

    [Fact]
    public void LoginOfAnUnknownMachineAsksForACharacterAndAKnownOneReachesTheInn()
    {
        BootToTitle();
        TapTitle();
        Assert.True(Until(() => Page == "Common_ChangeCharacter", 10f), "no character creation page, at " + Page);
        Assert.Equal(UIChangeCharacter.Mode.Create, UIChangeCharacter.m_mode);

        Seed("Known");
        LoginToInn();
        Assert.Equal("Known", PlayerData.Instance.m_name);
        Assert.Equal(7, (int)PlayerData.Instance.EquipItem[(int)ItemEquipType.CHEST].UniqueId);
        Assert.Equal(8, (int)PlayerData.Instance.PetInventory[0].UniqueId);

        // a dropped connection comes back with a RECONNECT login, answered by SC_ReconnectAns: the page stays
        ServerMgr.Instance.Disconnect();
        Assert.True(Until(() => !ServerMgr.Instance.IsConnected, 5f));
        Assert.True(Until(() => ServerMgr.Instance.IsConnected && !GALRALIX.UI.IsShowConnecting(), 60f), "no reconnect");
        Assert.Equal("Inn", Page);
    }

    [Fact]
    public void ACreatedCharacterIsStoredAndItsReloginStartsThePrologue()
    {
        BootToTitle();
        TapTitle();
        UIChangeCharacter page = null;
        Assert.True(Until(() => (page = (UIChangeCharacter)UnityEngine.Object.FindObjectOfType(typeof(UIChangeCharacter))) != null && !DSSceneManager.Instance.IsTransition, 10f), "no character creation page, at " + Page);
        page.m_charname.value = "Newcomer";
        page.SendMessage("OnClickOk");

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
