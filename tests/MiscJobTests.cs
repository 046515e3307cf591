/*
 * Runs the client's side features end to end against the game server held in m_server by the
 * ClientTest base, whose player records come through the gameserver extern alias as StandIn. Each
 * test seeds a player with Seed, starts the client with Boot or LoginToInn, and drives pages by
 * SendMessage and by taps and keys sent through EngineHost. It then compares what the client shows
 * with what the server's record holds. Answer reads and closes the system dialogs that most
 * replies raise, and Open moves between menu pages and waits until the target is idle.
 */
extern alias gameserver;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using StandIn = gameserver::GameServer;
using Shared = DS_ServerClient;

// Terms, migration, login bonus, collection, hero memo, options, web board and review, coupons and the command line, from the start against the stand-in.
public class MiscJobTests : ClientTest
{
    /// <summary>
    /// A device id other than this machine's, so the migration test can place an account on a
    /// second device.
    /// </summary>
    const string OldDevice = "OLD-DEVICE-01";

    /// <summary>
    /// Returns the first live instance of T, or null when there is none.
    /// </summary>
    static T Component<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    // the open dialog's text, then its OK
    static string Answer(bool yes = true, string name = "dialog")
    {
        // Waits for the named dialog under SystemPage and reads its Text label before sending OK
        // or Cancel. It then waits until the dialog closes so the next step starts on a clear
        // screen; the tests pass dialog or dialogvar as the name.
        Assert.True(Until(() => Find("SystemPage/" + name) != null), "no " + name + ", at " + Page);
        GameObject dialog = Find("SystemPage/" + name);
        string text = DSUtil.FindChild<UILabel>(dialog, "Text").text;
        Send(Pages + "SystemPage/" + name + " " + (yes ? "OnOkButtonClicked" : "OnCancelButtonClicked"));
        Assert.True(Until(() => Find("SystemPage/" + name) == null), name + " still open");
        return text;
    }

    /// <summary>
    /// Looks up a UI string, so expected dialog texts follow the loaded string table rather than
    /// fixed wording.
    /// </summary>
    static string Ui(string key) { return DSUtil.OutputString(key, StringTableType.UI); }

    // an account past the tutorials, on the given device (this machine's by default)
    StandIn.Player Seed(string machineId = null)
    {
        // Besides the base account, the player gets a ServiceId computed from its account id, an
        // item with unique id 7 equipped in the chest slot and a pet with uid 8 in the first pet
        // slot. NextUid is moved to 100 so that ids the server hands out later do not clash with
        // these.
        StandIn.Player p = Seed("Wanderer", machineId ?? Bridge_Android.Instance.GetMacAdress(), 1);
        p.Account.ServiceId = (1000000000L + p.Account.Id * 7919).ToString();
        p.Items.Add(new Shared.SharedItemData { ItemUniqueId = 7, TableId = 220031, Amount = 1 });
        p.EquipItemSlot[(int)Shared.ItemEquipType.CHEST] = 7;
        p.Pets.Add(new Shared.PetInfo { PetUID = 8, PetTableID = 3223, Lv = 1, Grade = 2 });
        p.EquipPetIds[0] = 8;
        m_server.Store.NextUid = 100;
        return p;
    }

    // the start as the host runs it, up to the title; a device other than this machine is set before anything connects
    string Boot(bool agreed = true, string machineId = null, string docs = null)
    {
        docs = StartClient(agreed, null, docs);
        // The machine id is written by reflection into ServerMgr's private m_MachineId after
        // StartClient; passing null writes an empty string. When agreed is false the title is not
        // reached, so the caller can work the terms page.
        typeof(ServerMgr).GetField("m_MachineId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ServerMgr.Instance, machineId ?? string.Empty);
        if (agreed)
            ToTitle();
        return docs;
    }

    string LoginToInn(string machineId = null, bool closeNotice = true, string docs = null)
    {
        docs = Boot(true, machineId, docs);
        ToInn();
        // Passing false for closeNotice leaves the title's notice web view open for tests that
        // check its URL.
        if (closeNotice)
            CloseWebView();
        return docs;
    }

    // closes the web view the title opened, as the back key does on a page
    static void CloseWebView()
    {
        Assert.True(UIWebViewPage.GetVisible());
        // Hiding the Common_WebView additive page is what closes the viewer; the wait covers its
        // closing.
        GALRALIX.UI.ShowAdditivePage("Common_WebView", false);
        Assert.True(Until(() => !UIWebViewPage.GetVisible()), "web view still open");
    }

    static GameObject Open(string menu, string page)
    {
        Send(Menu + " " + menu);
        // The page name alone is not enough: the page object must exist and the client must be
        // idle before the caller sends it messages.
        Assert.True(Until(() => Page == page && Find(page) != null && Idle()), page + " not reached, at " + Page);
        return Find(page);
    }

    [Fact]
    public void TermsAreAgreedOnceAndTheLegalTextsOpenInTheViewer()
    {
        // m_agree is static and keeps its value across tests in the process, so it is cleared to
        // make the terms page appear.
        typeof(UIFirstRegulation).GetField("m_agree", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        string docs = Boot(false);
        Assert.True(Until(() => Page == "Common_FirstRegulation" && Find("Common_FirstRegulation") != null), "no terms page, at " + Page);
        GameObject terms = Find("Common_FirstRegulation");
        // Declining opens the UnassentedWindows panel. OK and Escape then leave the client on the
        // terms page, with no UseAgreement file written.
        terms.SendMessage("OnUnassentedClicked");
        Assert.True(Find("Common_FirstRegulation/UnassentedWindows").activeSelf);
        terms.SendMessage("OnOkClicked");
        EngineHost.RunFor(1f);
        EngineHost.Command("key Escape");
        Assert.Equal("Common_FirstRegulation", Page);
        Assert.False(File.Exists(Path.Combine(docs, "UseAgreement")));

        terms.SendMessage("OnShowRegulationClicked");
        Assert.True(Until(() => Page == "Etc_TextViewBoard"), "no text viewer, at " + Page);
        // The viewer must show the UseAgreement text asset loaded from Resources.
        Assert.Equal(((TextAsset)Resources.Load("UI/UseAgreement")).text, UITextViewBoard.FileContent);
        GALRALIX.UI.PopPage();
        terms.SendMessage("OnAgreementClicked");
        Assert.True(File.Exists(Path.Combine(docs, "UseAgreement")));

        // the youth-protection caution shows its text before the download
        Assert.True(Until(() => Page == "Common_Caution" && UICaution.Instance != null, 10f), "no caution page, at " + Page);
        Assert.Equal(((TextAsset)Resources.Load("UI/JuvenileProtectoinAct")).text, UICaution.Instance.CautionLabel.text);
        Find("Common_Caution").SendMessage("OnCautionPageClicked");
        ToTitle();

        // With the terms agreed, the same run goes on to a seeded account and the inn, where the
        // Etc page's privacy policy must match the file inside the bundled TABLE.bin folder.
        Seed();
        ToInn();
        GameObject etc = Open("OnClick17", "Etc");
        etc.SendMessage("OnPrivacyPolicyClicked", etc);
        Assert.True(Until(() => Page == "Etc_TextViewBoard"), "no text viewer, at " + Page);
        string bundled = File.ReadAllText(Path.Combine(DataRoot(), "patch", "Android1", "TABLE.bin", "PrivacyPolicy.txt"));
        Assert.Equal(bundled, UITextViewBoard.FileContent);
    }

    [Fact]
    public void AnAccountMovesToAnotherDeviceWithItsPasswordAndTheOldDeviceIsSentBack()
    {
        // The account starts on OldDevice. Its service id, and a password set on the account page,
        // are what the new device must present.
        StandIn.Player mover = Seed(OldDevice);
        LoginToInn(OldDevice);
        Open("OnClick13", "MyInfo_Info");
        UIAccountInfo info = Component<UIAccountInfo>();
        Assert.Equal(mover.Account.ServiceId, info.m_account.text);
        info.m_password.value = "pass12";
        info.SendMessage("OnClickPassword");
        Answer();
        Assert.True(Until(() => PlayerData.Instance.m_machinechangepassword == "pass12" && Idle()), "password not registered");
        // The password is checked on both sides: the client's PlayerData and the server's record.
        Assert.Equal("pass12", mover.MachineChangePassword);

        // the new device has no account: character creation, cancel, the migration page
        Boot();
        TapTitle();
        Assert.True(Until(() => Page == "Common_ChangeCharacter" && Idle() && !DSSceneManager.Instance.IsTransition), "no character creation, at " + Page);
        Send(Pages + "Common_ChangeCharacter OnClickCancel");
        Assert.True(Until(() => Page == "Etc_Migration" && Find("Etc_Migration") != null), "no migration page, at " + Page);
        UIMigration migration = Component<UIMigration>();
        migration.AccountID.value = mover.Account.ServiceId;
        migration.Password.value = "pass13";
        migration.SendMessage("OnMigrationEnterClicked");
        // A wrong password gives INVALID_VALUE and leaves the account on OldDevice.
        Assert.Equal(DSUtil.OuputShareErrorString(Shared.ContentsErrorCode.INVALID_VALUE), Answer());
        Assert.Same(mover, m_server.Store.Find(OldDevice));

        migration.Password.value = "pass12";
        migration.SendMessage("OnMigrationEnterClicked");
        // The right password moves the account to this machine's id and asks the client to quit.
        Assert.Equal(Ui("STR_CAUTION_MACHINE_CHANGE_COMPLETED"), Answer(true, "dialogvar"));
        Assert.True(EngineHost.QuitRequested);
        Assert.Same(mover, m_server.Store.Find(Bridge_Android.Instance.GetMacAdress()));
        Assert.Null(m_server.Store.Find(OldDevice));

        // the old device is told once, then starts afresh
        Boot(true, OldDevice);
        TapTitle();
        Assert.Equal(Ui("STR_CAUTION_MACHINE_CHANGE_COMPLETED"), Answer(true, "dialogvar"));
        Assert.True(EngineHost.QuitRequested);
        // On the second boot from OldDevice the completed notice no longer comes and no account is
        // found, so character creation opens.
        Boot(true, OldDevice);
        TapTitle();
        Assert.True(Until(() => Page == "Common_ChangeCharacter"), "no character creation, at " + Page);
    }

    [Fact]
    public void TheMigrationPasswordMustHaveFourToEightCharacters()
    {
        StandIn.Player p = Seed();
        LoginToInn();
        // The dialog is built while inactive so its PassWord field is assigned before the
        // component's Awake and OnEnable run on activation.
        GameObject dialog = new GameObject("MigrationPWDialog");
        dialog.SetActive(false);
        UIMigrationPWDialog pw = dialog.AddComponent<UIMigrationPWDialog>();
        pw.PassWord = new GameObject("PassWord").AddComponent<UIInput>();
        dialog.SetActive(true);

        string tooShortOrLong = DSUtil.OuputShareErrorString(Shared.ContentsErrorCode.INVALID_PASSWORD_LENGTH);
        // Three and nine characters fall just outside the four-to-eight range and are refused
        // before anything is stored. Four and eight, the bounds, are accepted.
        foreach (string wrong in new[] { "abc", "abcdefghi" })
        {
            pw.PassWord.value = wrong;
            dialog.SendMessage("OnPWEnterClicked");
            Assert.Equal(tooShortOrLong, Answer());
            Assert.Null(p.MachineChangePassword);
        }
        foreach (string right in new[] { "abcd", "abcdefgh" })
        {
            // The dialog hides itself on success, so it is reactivated before each accepted value.
            dialog.SetActive(true);
            pw.PassWord.value = right;
            dialog.SendMessage("OnPWEnterClicked");
            Assert.Equal(Ui("MIGRATION_SUCCESS_MESSAGE"), Answer());
            Assert.Equal(right, p.MachineChangePassword);
            Assert.False(dialog.activeSelf);
        }
    }

    [Fact]
    public void TheLoginBonusComesAtTheDaysFirstLoginWithTheMonthsRewardAndItsCalendar()
    {
        StandIn.Player p = Seed();
        p.LoginBonusDay = 0;    // none yet today
        LoginToInn();
        GameObject calendar = UISystemPage.Instance.LoginEvent;
        Assert.True(Until(() => calendar.activeSelf && UILoginEvent.IsLoginEvent, 10f), "no calendar");
        // The expected month is taken at UTC plus nine hours, to match the month LoginBonusInfo
        // reports.
        int month = DateTime.UtcNow.AddHours(9).Month;
        Assert.Equal(month, ServerMgr.Instance.LoginBonusInfo.Month);
        // A first bonus counts as day one, gives one magic stone and moves the server's count to
        // one.
        Assert.Equal(1, ServerMgr.Instance.LoginBonusInfo.AccumulatedDay);
        Assert.Equal(1, (int)PlayerData.Instance.MagicStoneTotal);
        Assert.Equal(1, p.LoginBonusCount);

        // the stamp, the reward window, then the month's page in the web view
        UILoginEvent loginEvent = calendar.GetComponent<UILoginEvent>();
        Assert.True(Until(() => loginEvent.m_rewardWindow.activeSelf, 5f), "no reward window");
        EngineHost.RunFor(0.5f);
        string buttons = Pages + "SystemPage/LoginEvent/";
        // ButtonClose does nothing while the reward window is open; only the window's OK closes
        // it.
        EngineHost.Command("tap " + buttons + "ButtonClose");
        Assert.True(calendar.activeSelf);
        EngineHost.Command("tap " + buttons + "m_rewardWindow/ButtonOk");
        Assert.False(loginEvent.m_rewardWindow.activeSelf);
        Assert.False(loginEvent.m_resultRoot.activeInHierarchy);
        loginEvent.SendMessage("EventConfirmButtonClicked");
        Assert.True(UIWebViewPage.GetVisible());
        // The confirm button opens the month's REWARD_URL from the Login_Bonus table in the web
        // view.
        Assert.Equal(DSTableDB.Login_Bonus.rowsByMONTH[month].REWARD_URL, UIWebViewPage.Instance.uniWebView.url);
        CloseWebView();
        EngineHost.Command("tap " + buttons + "ButtonClose");
        Assert.False(calendar.activeSelf);
        // Closing the calendar clears LoginBonusInfo, which stays null on the second login that
        // day.
        Assert.Null(ServerMgr.Instance.LoginBonusInfo);

        // the second login that day: nothing more is given
        LoginToInn();
        EngineHost.RunFor(1f);
        Assert.Null(ServerMgr.Instance.LoginBonusInfo);
        Assert.False(UISystemPage.Instance.LoginEvent.activeSelf);
        Assert.Equal(1, p.LoginBonusCount);
        Assert.Equal(1, (int)PlayerData.Instance.MagicStoneTotal);
    }

    [Fact]
    public void TheDailySaleBannerShowsAfterLoginUntilItIsHiddenForTheDay()
    {
        Seed();
        // One daily sale banner is set up on the server side before the login.
        m_server.SaleBanners = 1;
        string docs = LoginToInn();
        UIDialog_Banner banner = UISystemPage.Instance.DialogBanner;
        Assert.True(Until(() => banner.gameObject.activeSelf), "no sale banner");
        Assert.Equal("patch/Banner/sale1.png", OptionData.Instance.DailyBannerList[0].ResourceName);
        Assert.NotNull(banner.BennerImage.mainTexture);
        banner.SendMessage("OnDoNotShowClicked", banner.gameObject);
        Assert.False(banner.gameObject.activeSelf);
        // Do-not-show stores today's day of month with the banner in the option file, which Load
        // reads back.
        Assert.Equal(DateTime.Now.Day, OptionData.Load().DailyBannerList[0].ToggleCheckDay);

        // the next start the same day keeps it away
        LoginToInn(null, true, docs);
        EngineHost.RunFor(1f);
        Assert.False(UISystemPage.Instance.DialogBanner.gameObject.activeSelf);
    }

    [Fact]
    public void ACollectionIsClaimedOnceItsPetsAreOwned()
    {
        StandIn.Player p = Seed();
        // Two pairs of the same two pet kinds. The claim consumes uids 9 and 10, and the pair that
        // is left shows that a repeat claim is refused by the server, not for lack of pets.
        p.Pets.Add(new Shared.PetInfo { PetUID = 9, PetTableID = 213, Lv = 1, Grade = 1 });
        p.Pets.Add(new Shared.PetInfo { PetUID = 10, PetTableID = 168, Lv = 1, Grade = 1 });
        p.Pets.Add(new Shared.PetInfo { PetUID = 11, PetTableID = 213, Lv = 2, Grade = 1 });
        p.Pets.Add(new Shared.PetInfo { PetUID = 12, PetTableID = 168, Lv = 2, Grade = 1 });
        p.Stages[2] = 1;
        LoginToInn();
        int stones = (int)PlayerData.Instance.MagicStoneTotal;
        // The inn's OnClick handler is sent the button object, as a tap would send it.
        Find("Inn").SendMessage("OnClick", Find("Inn/CollectionButton"));
        Assert.True(Until(() => Page == "Collection" && Find("Collection") != null && Idle()), "no collection page, at " + Page);
        GameObject confirm = Find("Collection").GetComponent<UICollection>().uiGetCollectionYesOrNo.gameObject;
        Assert.False(confirm.activeSelf);

        // COL_FIRST_PARTY: an archer and a nekonyang, not in a deck, give 5 magic stones once
        const int firstParty = 4;
        // The bar for this collection is found through its private table id field.
        UICollectionBar bar = UnityEngine.Object.FindObjectsOfType<UICollectionBar>()
            .First(b => (int)typeof(UICollectionBar).GetField("m_CollectionTableID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b) == firstParty);
        Find("Collection").SendMessage("OnClickCollectionBar", bar.gameObject);
        Assert.Equal(Ui("STR_UI_COLLECTION_ACQUIRE_MESSAGE"), Answer());
        Assert.True(Until(() => PlayerData.Instance.CollectionBitFlag.BitData[firstParty] == 1 && Idle()), "collection not rewarded");
        Assert.True(confirm.activeSelf);
        Assert.Equal(1, p.CollectionBits[firstParty]);
        Assert.Equal(stones + 5, (int)PlayerData.Instance.MagicStoneTotal);
        Assert.Null(PlayerData.Instance.GetPetData(9));
        Assert.Null(PlayerData.Instance.GetPetData(10));

        // claimed once: the server refuses it again, though a second pair is owned
        bar.SendCompleteCollection();
        Assert.Equal(DSUtil.OuputShareErrorString(Shared.ContentsErrorCode.INVALID_TARGET), Answer());
        Assert.Equal(1, PlayerData.Instance.CollectionBitFlag.BitData[firstParty]);
        Assert.NotNull(PlayerData.Instance.GetPetData(11));
        Assert.Contains(p.Pets, pet => pet.PetUID == 11);
    }

    [Fact]
    public void TheHeroPageShowsTheGearAndTheMemoReachesFriends()
    {
        StandIn.Player p = Seed();
        LoginToInn();
        Open("OnClick13", "MyInfo_Info");
        // Popping the account page returns to the hero page beneath it.
        GALRALIX.UI.PopPage();
        Assert.True(Until(() => Page == "MyInfo" && Idle()), "no hero page, at " + Page);
        UIHero hero = Component<UIHero>();
        UIItemEquipSlot chest = hero.m_itemslot[(int)Shared.ItemEquipType.CHEST];
        Assert.Equal(7, (int)chest.GetItemData().UniqueId);
        Assert.False(hero.itemUI.gameObject.activeInHierarchy);
        Assert.False(hero.helloInputText.gameObject.activeInHierarchy);
        hero.SendMessage("OnEquipSlotClicked", chest.gameObject);
        Assert.True(hero.itemUI.gameObject.activeInHierarchy);
        hero.SendMessage("OnClickCloseItemWindow");
        Assert.False(hero.itemUI.gameObject.activeInHierarchy);

        hero.SendMessage("OnHandClicked", hero.gameObject);
        Assert.True(hero.helloInputText.gameObject.activeInHierarchy);
        // The memo must reach the server and PlayerData with the tab and newline removed.
        hero.helloInputText.value = "hello\tthere\n";
        hero.SendMessage("OnHelloSubmit", hero.gameObject);
        Assert.True(Until(() => p.Account.Memo == "hellothere"), "memo not stored");
        Assert.Equal("hellothere", PlayerData.Instance.Memo);
    }

    [Fact]
    public void EachOptionIsAppliedSavedAndThePushStateReachesTheServer()
    {
        // before the supply-box tutorial, which sets up the daily banners
        StandIn.Player p = Seed();
        // Clearing the GACHA bit in the progress mask marks that tutorial unfinished.
        p.Account.TutorialProgress &= ~(1L << (int)TutorialType.GACHA);
        LoginToInn();
        Open("OnClick51", "Option");
        GameObject option = Find("Option");
        OptionData o = OptionData.Instance;
        // The starting values are kept so each handler can be checked to flip its option. Effect
        // sound sets NGUI's volume to 0 or 1, BGM sets the second AudioSource to 0 or 0.75, and
        // the screen saver sets the sleep timeout.
        bool effect = o.effectSound, bgm = o.bgm, push = o.push, saver = o.offScreenSaver, locked = o.LockPayment;
        option.SendMessage("EffectSoundApplyAndSave");
        Assert.Equal(effect ? 0f : 1f, NGUITools.soundVolume);
        option.SendMessage("BGMApplyAndSave");
        Assert.Equal(bgm ? 0f : 0.75f, SoundMgr.Instance.GetComponents<AudioSource>()[1].volume);
        option.SendMessage("TurnOffScreenApplyAndSave");
        Assert.Equal(saver ? SleepTimeout.SystemSetting : SleepTimeout.NeverSleep, Screen.sleepTimeout);
        option.SendMessage("LockPaymentApplyAndSave");
        option.SendMessage("PushApplyAndSave");
        // Push is the one toggle sent to the server, so the test waits for the server record
        // before reading the saved file.
        Assert.True(Until(() => p.PushOn == !push && Idle()), "push state not sent");

        // what the next start reads
        OptionData saved = OptionData.Load();
        Assert.Equal(!effect, saved.effectSound);
        Assert.Equal(!bgm, saved.bgm);
        Assert.Equal(!saver, saved.offScreenSaver);
        Assert.Equal(!locked, saved.LockPayment);
        Assert.Equal(!push, saved.push);
        Assert.Equal(!bgm, option.GetComponent<UIOption>().toggleBGM.activeSelf);
    }

    [Fact]
    public void TheOptionFileKeepsEveryToggleAndTheBannersDoNotShowTodayDays()
    {
        // Only OptionData is exercised, so the engine is initialised without booting the client,
        // on a fresh persistent folder.
        EngineHost.Init(DataRoot(), Directory.CreateTempSubdirectory("misc-options").FullName);
        OptionData o = OptionData.Instance;
        // Current values are joined into a string and restored in finally, since
        // OptionData.Instance is shared with other tests.
        string before = string.Join(",", o.effectSound, o.bgm, o.offScreenSaver, o.push, o.jobRelativityIconView, o.vibration, o.Chatting, o.LockPayment, o.ReviewCheckDay);
        var banners = o.DailyBannerList;
        try
        {
            o.effectSound = false;
            o.bgm = false;
            o.offScreenSaver = false;
            o.push = false;
            o.lowMode = true;
            o.jobRelativityIconView = false;
            o.vibration = true;
            o.Chatting = false;
            o.LockPayment = true;
            o.ReviewCheckDay = 13;
            o.DailyBannerList = new System.Collections.Generic.List<DailyBannerOption>
            {
                new DailyBannerOption(0, "Banner/sale1.png", null) { ToggleCheckDay = 27 },
                new DailyBannerOption(1, "Banner/sale2.png", null)
            };
            OptionData.Save();

            OptionData back = OptionData.Load();
            // The expected list pins lowMode as false after the reload and the language as JP.
            Assert.Equal(new object[] { false, false, false, false, false, false, true, false, true, 13, LanguageType.JP },
                new object[] { back.effectSound, back.bgm, back.offScreenSaver, back.push, back.lowMode, back.jobRelativityIconView, back.vibration, back.Chatting, back.LockPayment, back.ReviewCheckDay, back.SelectLangGuage });
            // Each banner keeps its index, its do-not-show day (0 when never set) and its resource
            // name.
            Assert.Equal(new[] { "0:27:Banner/sale1.png", "1:0:Banner/sale2.png" }, back.DailyBannerList.Select(b => b.Index + ":" + b.ToggleCheckDay + ":" + b.ResourceName).ToArray());
        }
        finally
        {
            string[] was = before.Split(',');
            o.effectSound = bool.Parse(was[0]);
            o.bgm = bool.Parse(was[1]);
            o.offScreenSaver = bool.Parse(was[2]);
            o.push = bool.Parse(was[3]);
            o.jobRelativityIconView = bool.Parse(was[4]);
            o.vibration = bool.Parse(was[5]);
            o.Chatting = bool.Parse(was[6]);
            o.LockPayment = bool.Parse(was[7]);
            o.ReviewCheckDay = int.Parse(was[8]);
            o.DailyBannerList = banners;
        }
    }

    [Fact]
    public void TheWebViewShowsTheUrlRowsAndTheReviewRewardIsGivenOnce()
    {
        StandIn.Player p = Seed();
        LoginToInn(null, false);
        // The title's notice opens the LOGIN row of the Url table.
        Assert.Equal(DSTableDB.Url.rowsByID["LOGIN"].URL, UIWebViewPage.Instance.uniWebView.url);
        CloseWebView();
        Send(Menu + " OnClick53");
        Assert.True(UIWebViewPage.GetVisible());
        Assert.Equal("about:blank#bulletin", UIWebViewPage.Instance.uniWebView.url);
        CloseWebView();

        int stones = (int)PlayerData.Instance.MagicStoneTotal;
        GameObject banner = UISystemPage.Instance.DialogBanner.gameObject;
        // The banner is activated by hand to reach its review button.
        banner.SetActive(true);
        banner.SendMessage("OnReviewClicked", banner);
        Assert.True(Until(() => PlayerData.Instance.IsReviewReward && Idle()), "no review reward");
        // The reward also opens the store URL through the engine, which records it in OpenedUrls.
        Assert.Contains("about:blank#store", EngineHost.OpenedUrls);
        Assert.True(p.Account.IsReviewReward);
        Assert.True(stones < (int)PlayerData.Instance.MagicStoneTotal);
        Assert.False(banner.activeSelf);

        // once only: a second request is refused and gives nothing
        stones = (int)PlayerData.Instance.MagicStoneTotal;
        EngineHost.OpenedUrls.Clear();
        banner.SetActive(true);
        banner.SendMessage("OnReviewClicked", banner);
        Assert.Equal(DSUtil.OuputShareErrorString(Shared.ContentsErrorCode.ALREADY_REVIEW_REWARD), Answer());
        Assert.Equal(stones, (int)PlayerData.Instance.MagicStoneTotal);
        Assert.Empty(EngineHost.OpenedUrls);
    }

    [Fact]
    public void ACouponIsUsedOnceAndUnknownUsedOrExpiredCodesAreRefused()
    {
        StandIn.Player p = Seed();
        LoginToInn();
        GameObject page = Open("OnClick44", "Etc_Code");
        UIEtcCode code = page.GetComponent<UIEtcCode>();
        int stones = (int)PlayerData.Instance.MagicStoneTotal;

        // Each use fills the input, submits it, checks that the field was cleared and returns the
        // dialog's text.
        Func<string, string> use = text =>
        {
            code.m_inputcode.value = text;
            page.SendMessage("OnCodeSubmitButtonClicked", page);
            Assert.Equal(string.Empty, code.m_inputcode.value);
            return Answer();
        };
        Assert.Equal(Ui("STR_UI_COUPON_COSUME_SUCCESS"), use("welcome"));
        Assert.Equal(stones + 10, (int)PlayerData.Instance.MagicStoneTotal);
        // Codes match regardless of case, so WELCOME after welcome is the same coupon and counts
        // as already used.
        Assert.Equal(Ui("STR_CAUTION_ALREADY_USED_COUPON"), use("WELCOME"));
        Assert.Equal(Ui("STR_CAUTION_EXPIRED_COUPON"), use("LAUNCH"));
        Assert.Equal(Ui("STR_CAUTION_INVALID_COUPON_CODE"), use("NOSUCHCODE"));
        Assert.Equal(stones + 10, (int)PlayerData.Instance.MagicStoneTotal);
        // Only the accepted code is recorded on the server, and in upper case.
        Assert.Equal(new[] { "WELCOME" }, p.UsedCoupons.ToArray());
    }

    [Fact]
    public void TheCommandLineOpensByEnterOrAnUpwardDragAndRunsItsLocalCommandsAndSendsTheRestToTheServer()
    {
        Seed();
        LoginToInn();
        UICommandInput line = UISystemPage.Instance.commandInput;
        // Return selects the input; gc is handled inside the client and reported in a dialog.
        EngineHost.Command("key Return");
        Assert.True(line.input.isSelected);
        line.input.value = "gc";
        line.OnCommandSubmit();
        Assert.Equal("System.GC.Collect() called.", Answer());
        Assert.False(line.input.isSelected);
        EngineHost.RunFor(0.5f);
        // After a submit the input root slides to y -1000, off screen, within half a second.
        Assert.Equal(-1000f, line.inputRoot.transform.localPosition.y);

        // an upward drag opens it; other text, typed and submitted as the host's lines do, goes to the game server as an admin
        // command, which the stand-in refuses: its error is shown
        GameObject screen = new GameObject("Screen", typeof(UIEventHandler));
        // An upward drag of 11 units on the screen is what opens the line here.
        screen.GetComponent<UIEventHandler>().dragDelta = new Vector2(0f, 11f);
        line.SendMessage("OnScreenDrag", screen);
        Assert.True(line.input.isSelected);
        EngineHost.Command("type " + Pages + "SystemPage/commandInput/input levelup 30");
        Send(Pages + "SystemPage/commandInput OnCommandSubmit");
        Assert.Equal(DSUtil.OuputShareErrorString(Shared.ContentsErrorCode.INVALID_VALUE), Answer());
        Assert.False(line.input.isSelected);
        Assert.Equal("Inn", Page);
    }
}
