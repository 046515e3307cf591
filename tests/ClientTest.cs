extern alias gameserver;
using System;
using System.IO;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;

// The client started as the host starts it against a stand-in game server of its own, for the job test classes.
public abstract class ClientTest : IDisposable
{
    public const string Pages = "UIRoot/Camera/Anchor/MainPanel/";
    public const string Menu = Pages + "SystemPage/BotButtons/AllMenu";
    protected readonly StandIn.Server m_server;

    protected ClientTest()
    {
        string state = Path.Combine(Directory.CreateTempSubdirectory("server").FullName, "players.json");
        m_server = new StandIn.Server(0, 0, 0, Path.Combine(DataRoot(), "patch", "Android1", "TABLE.bin"), state);
    }

    public virtual void Dispose()
    {
        if (ServerMgr.Instance != null)
            ServerMgr.Instance.Disconnect();
        if (ServerMgr_Raid.Instance != null)
            ServerMgr_Raid.Instance.Disconnect();
        m_server.Dispose();
    }

    public static string DataRoot()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            if (File.Exists(Path.Combine(d.FullName, "data", "patch", "ServerList.xml")))
                return Path.Combine(d.FullName, "data");
        }
        throw new DirectoryNotFoundException("data/patch/ServerList.xml");
    }

    // the game day as the stand-in counts it (UTC+9), yyyyMMdd
    public static int Today { get { return int.Parse(DateTime.UtcNow.AddHours(9).ToString("yyyyMMdd")); } }

    public static string Page { get { return GALRALIX.UI.GetCurrentPage().ToString(); } }

    public static bool Until(Func<bool> condition, float seconds = 10f) { return EngineHost.RunUntil(condition, seconds); }

    protected static void Send(string line) { EngineHost.Command("send " + line); }

    protected static GameObject Find(string path) { return GameObject.Find(Pages + path); }

    protected static bool Idle() { return !GALRALIX.UI.IsShowConnecting() && GALRALIX.UI.IsButtonActive; }

    // the host's start with a fresh documents folder (or the one given, for a restart), the terms agreed unless told otherwise
    protected string StartClient(bool agreed = true, string patch = null, string docs = null)
    {
        // a fresh process: no tables loaded, no options read, no verify pending, the title button free
        DSTableDB.isLoaded = false;
        DSTableDB.numCurrentLoaded = 0;
        UserData.m_lastverifytype = Shared.VerifyDataErrorType.ALL;
        UserData.m_waitingverify = false;
        UITitle.m_buttonenable = 0f;
        typeof(OptionData).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        docs = docs ?? Directory.CreateTempSubdirectory("client").FullName;
        if (agreed)
            File.WriteAllText(Path.Combine(docs, "UseAgreement"), "OK");
        Host.Boot(DataRoot(), docs, patch, "127.0.0.1", m_server.GamePort, "127.0.0.1", m_server.RaidPort);
        return docs;
    }

    // a swipe along the screen's middle row (the field's y 0, Dungeon.GetLocalPos), across the monsters and a waiting chest
    protected static void SwipeAcrossTheField()
    {
        EngineHost.Command("swipe " + Pages + "Dungeon 100 360 1180 360");
    }

    // a chest met on the way stops the run until a swipe crosses it
    protected static void SwipeAWaitingChest()
    {
        if (Page == "Dungeon" && Dungeon.Instance != null && Dungeon.Instance.m_currentstate == DungeonState.Move && Dungeon.m_waitinginput)
            SwipeAcrossTheField();
    }

    // a fresh cache asks before downloading; then the title, connected
    protected static void ToTitle()
    {
        Assert.True(Until(() => GALRALIX.UI.IsShowDialog() || Find("Common_Title") != null, 30f), "no download dialog, at " + Page);
        if (GALRALIX.UI.IsShowDialog())
            Send(Pages + "SystemPage/dialog OnOkButtonClicked");
        Assert.True(Until(() => Find("Common_Title") != null && ServerMgr.Instance.IsConnected && Idle(), 60f), "no title, at " + Page);
    }

    protected void BootToTitle(string patch = null)
    {
        StartClient(true, patch);
        ToTitle();
    }

    protected static void TapTitle()
    {
        UITitle.m_buttonenable = 0f;
        Send(Pages + "Common_Title OnClickedTitle");
    }

    // the title tapped and the login run until the condition holds, paced as the host runs it, so that the full data's
    // reload (when the local files differ from the account) ends within the Inn's fade as it does there
    protected static bool LoginUntil(Func<bool> condition)
    {
        EngineHost.RealTime = true;
        TapTitle();
        bool reached = Until(condition, 30f);
        EngineHost.RealTime = false;
        return reached;
    }

    // the Inn once the login's check of the local files has passed
    protected static void ToInn()
    {
        Assert.True(LoginUntil(() => Page == "Inn" && Find("Inn") != null && Idle() && !UserData.m_waitingverify && !LoginManager.instance.IsVerifyData), "Inn not reached, at " + Page);
    }

    protected void LoginToInn()
    {
        BootToTitle();
        ToInn();
    }

    // an account as the stand-in keeps it, stored under its device, given today's login bonus already
    protected StandIn.Player Seed(string name, string machineId, int level, long tutorial = -1)
    {
        var p = new StandIn.Player();
        Shared.UserFullData a = p.Account;
        a.Id = m_server.Store.NextUserId++;
        a.MachineId = machineId;
        a.Name = name;
        a.CharId = 10000;
        a.Level = (short)level;
        a.InvenSlotCount = 30;
        a.PetSlotCount = 30;
        a.TutorialProgress = tutorial;
        a.LastStaminaRegenTime = DateTime.UtcNow;
        p.LoginBonusDay = Today;
        m_server.Store.Players[machineId] = p;
        return p;
    }
}
