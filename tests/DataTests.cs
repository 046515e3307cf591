/*
 * Runs the client's boot loading steps by hand against the shipped data folder and checks that
 * every table and XML source loads. The steps are sequenced by polling flags through
 * EngineHost.RunUntil, and the helper Then turns a finished coroutine into a flag the test can
 * wait on.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;
using static ClientTest;

public class DataTests
{
    /// <summary>
    /// Nests the routine on the host and calls done only once it has finished, so a routine with no
    /// result can still be awaited.
    /// </summary>
    static IEnumerator Then(MonoBehaviour host, IEnumerator routine, Action done)
    {
        yield return host.StartCoroutine(routine);
        done();
    }

    [Fact]
    public void BootLoadsEveryTableFromThePatchFolder()
    {
        string data = DataRoot();
        EngineHost.Init(data, Directory.CreateTempSubdirectory("data-boot").FullName);
        // Bypass.txt points the patch URL at the shipped folder; its key is major+middle+resource+versionCode of Resources/Version.
        FileUtility.writeStringToFile("2,file://" + Path.Combine(data, "patch") + ",127.0.0.1,20100,127.0.0.1,20600", "Bypass.txt", false);
        GameObject boot = new GameObject("GameController");
        boot.AddComponent<GameOption>();
        boot.AddComponent<TableDataMgr>();
        boot.AddComponent<BillingMgr>();

        // GameController.LoadAssets, step by step (the earlier boot pages are left out, so the page is pushed)
        GALRALIX.UI.PushPage(UIPage.Common_Loading);
        Assert.True(EngineHost.RunUntil(() => UILoading.instance != null, 10f), "Common_Loading page never came up");
        ResourceMgr.Instance.ClearAllData();
        Assert.Equal(0, Bridge_Android.Instance.CheckRooting());
        bool versionChecked = false;
        AssetBundleLoad loader = AssetBundleLoad.Instance;
        // versionChecked flips only after VersionFile ends, including the download it asks about.
        loader.StartCoroutine(Then(loader, loader.VersionFile(), () => versionChecked = true));
        // a fresh cache asks before downloading; the OK button answers the dialog
        Assert.True(EngineHost.RunUntil(() => GALRALIX.UI.IsShowDialog(), 10f), "no update dialog");
        // Without this answer the version check stays blocked on the dialog and never finishes.
        UISystemPage.Instance.dialog.SendMessage("OnOkButtonClicked", null);
        Assert.True(EngineHost.RunUntil(() => versionChecked, 10f), "version check did not finish");
        Assert.True(ResourceMgr.Instance.UpdateSuccess, "bundles were not registered");

        // GameController.Start after LoadAssets
        loader.StartCoroutine(DSTableDB.LoadTables());
        Assert.True(EngineHost.RunUntil(() => DSTableDB.isLoaded, 10f), "stopped at table " + DSTableDB.loadingTable);
        // The count shows that every table was loaded, not just that the flag was set.
        Assert.Equal(DSTableDB.NUM_TABLES, DSTableDB.numCurrentLoaded);
        TableDataMgr.Instance.StartCoroutine(TableDataMgr.Instance.ReadXmlData());
        Assert.True(EngineHost.RunUntil(() => TableDataMgr.Instance.isLoaded, 10f));

        // Spot checks from each source: a DSTable row, the ServerList port, a skill key, and a UI
        // string that resolves to text rather than echoing its key.
        Assert.Equal("about:blank", DSTableDB.Url.rowsByID["LOGIN"].URL);
        Assert.Equal(20100, TableDataMgr.Instance.ServerListTable["GAMESERVER0"].PORT);
        Assert.Contains("SKILL_PET_SLASH_01", TableDataMgr.Instance.SkillTable.Keys);
        Assert.NotEqual("LOADING_TEXT", DSUtil.OutputString("LOADING_TEXT", StringTableType.UI));
    }
}
