/*
 * Boots the whole client through Host.Boot with the real data under DataRoot and drives it by
 * commands sent through EngineHost, checking how far the start gets. One run agrees to the terms,
 * accepts the download dialog and reaches the title with every table loaded and a TCP connection
 * made to a local listener. The other adds a maintenance notice to a copied patch folder and
 * checks that the boot stops at that dialog without writing a version.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static ClientTest;

public class HostTests
{
    [Fact]
    public void BootAgreesToTheTermsAndReachesTheTitleConnectingToTheGameServer()
    {
        // a fresh process has loaded no tables yet
        DSTableDB.isLoaded = false;
        DSTableDB.numCurrentLoaded = 0;
        string docs = Directory.CreateTempSubdirectory("host-boot").FullName;
        // Port 0 lets the system pick a free port; the chosen port is passed to Boot as the game
        // server's port so the listener sees the client connect.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        try
        {
            Host.Boot(DataRoot(), docs, null, "127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, "127.0.0.1", 20600);

            Assert.True(EngineHost.RunUntil(() => GameObject.Find(Pages + "Common_FirstRegulation") != null, 10f), "no terms page");
            EngineHost.RunFor(5f);
            Assert.Equal(UIPage.Common_FirstRegulation, GALRALIX.UI.GetCurrentPage());
            EngineHost.Command("send " + Pages + "Common_FirstRegulation OnAgreementClicked");
            // Agreeing writes OK to the UseAgreement file in the documents folder; the maintenance
            // test writes that file itself to skip the terms page.
            Assert.Equal("OK", File.ReadAllText(Path.Combine(docs, "UseAgreement")));

            Assert.True(EngineHost.RunUntil(() => GALRALIX.UI.IsShowDialog(), 30f), "no download dialog");
            EngineHost.Command("send " + Pages + "SystemPage/dialog OnOkButtonClicked");
            Assert.True(EngineHost.RunUntil(() => GameObject.Find(Pages + "Common_Title") != null, 30f), "stopped at " + GALRALIX.UI.GetCurrentPage());

            Assert.True(DSTableDB.isLoaded);
            // The count pins how many tables DSTableDB reports loaded after the title is reached.
            Assert.Equal(57, DSTableDB.numCurrentLoaded);
            Assert.True(TableDataMgr.Instance.isLoaded);
            // Poll with SelectRead turns true once a connection is pending on the listener; the
            // timeout is in microseconds, so five seconds here.
            Assert.True(server.Server.Poll(5000000, SelectMode.SelectRead), "no connection to the game port");
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void MaintenanceNoticeHoldsTheBootAtItsDialog()
    {
        string patch = Directory.CreateTempSubdirectory("host-patch").FullName;
        // Copies the bundled patch tree into a temporary folder so the notice file can be added
        // without touching the shared data.
        foreach (string file in Directory.GetFiles(Path.Combine(DataRoot(), "patch"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(patch, Path.GetRelativePath(Path.Combine(DataRoot(), "patch"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        File.WriteAllText(Path.Combine(patch, "undercontruction.txt"), "Server maintenance until 18:00");
        string docs = Directory.CreateTempSubdirectory("host-maintenance").FullName;
        File.WriteAllText(Path.Combine(docs, "UseAgreement"), "OK");
        Host.Boot(DataRoot(), docs, patch, "127.0.0.1", 1, "127.0.0.1", 1);

        Assert.True(EngineHost.RunUntil(() => GALRALIX.UI.IsShowDialog(), 30f), "no maintenance dialog");
        // Thirty further seconds show that the dialog holds. The client stays on the loading page,
        // no update is marked successful and no Version file is written.
        EngineHost.RunFor(30f);
        Assert.True(GALRALIX.UI.IsShowDialog());
        Assert.Contains(": Server maintenance until 18:00", EngineHost.ScreenText());
        Assert.Equal(UIPage.Common_Loading, GALRALIX.UI.GetCurrentPage());
        Assert.False(ResourceMgr.Instance.UpdateSuccess);
        Assert.False(File.Exists(Path.Combine(docs, "Version")));
    }
}
