/*
 * Checks the client's network layer end to end, using one frame layout throughout: a 32-bit header
 * whose low 16 bits are the packet id and whose high 16 bits are the total frame length. In the
 * first test, a Session opened through the client's User type sends a LoginPacket to a loopback
 * TcpListener. The test reads the raw frame, swaps in another packet id and plays it back in two
 * pieces, and ServerMgr must report the ServerIP only once the whole frame has arrived. The second
 * test round-trips a BSON LoginPacket through two PacketEncrypt instances keyed from the same
 * machine id.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DS_Client_Network.Network;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Loops because NetworkStream.Read may return fewer bytes than asked. A zero return means the
    /// peer closed, which fails the test instead of spinning forever.
    /// </summary>
    static byte[] ReadExactly(NetworkStream stream, int count)
    {
        byte[] data = new byte[count];
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(data, read, count - read);
            Assert.True(n > 0, "connection closed mid-frame");
            read += n;
        }
        return data;
    }

    [Fact]
    public void FrameSentBySessionComesBackToTheHandlerBoundByName()
    {
        string dir = Directory.CreateTempSubdirectory("packets").FullName;
        EngineHost.Init(dir, Path.Combine(dir, "persistent"));
        ServerMgr mgr = new GameObject("ServerMgr").AddComponent<ServerMgr>();

        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint once the
        // listener has started.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            // User is reached by reflection through Session's assembly, and its MySession field
            // holds the Session that ConnectTo opened.
            Type userType = typeof(Session).Assembly.GetType("DS_Client_Network.User");
            object user = Activator.CreateInstance(userType);
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            userType.GetMethod("ConnectTo", new[] { typeof(IPEndPoint) }).Invoke(user, new object[] { new IPEndPoint(IPAddress.Loopback, port) });
            var session = (Session)userType.GetField("MySession").GetValue(user);

            // Polls up to 100 x 50 ms = 5 s, first for the connection attempt and then for the
            // Session to report Connected, so Send does not run before the socket is up.
            for (int i = 0; i < 100 && !listener.Pending(); i++)
                Thread.Sleep(50);
            Assert.True(listener.Pending(), "client did not connect");
            using TcpClient server = listener.AcceptTcpClient();
            NetworkStream stream = server.GetStream();
            stream.ReadTimeout = 5000;
            for (int i = 0; i < 100 && !session.Connected; i++)
                Thread.Sleep(50);

            session.Send(new LoginPacket { MachineId = "02:00:00:00:00:00", LoginType = LoginType.STANDARD_LOGIN, ServerIP = 20261213, Version = "1.0.0" });

            // The length half counts the 4 header bytes too, so a header whose high 16 bits are 64
            // is followed by 60 bytes of BSON body.
            int header = BitConverter.ToInt32(ReadExactly(stream, 4), 0);
            Assert.Equal((int)PacketIdEnum.CS_LoginId, header & 0xffff);
            byte[] body = ReadExactly(stream, (header >> 16) - 4);
            JObject sent = new JsonSerializer().Deserialize<JObject>(new BsonReader(new MemoryStream(body)));
            Assert.Equal(20261213, (int)sent["ServerIP"]);

            // the same frame comes back as the server's SC_RegisterServerIp, split so the client has to wait for its tail
            byte[] answer = BitConverter.GetBytes((header & ~0xffff) | (int)PacketIdEnum.SC_RegisterServerIpId).Concat(body).ToArray();
            // Ten bytes are the whole header plus 6 body bytes. ExecuteRecvPacket must hold this
            // partial frame rather than dispatch it, which the zero from LoadBeforeConnectionInfo
            // confirms.
            stream.Write(answer, 0, 10);
            stream.Flush();
            Thread.Sleep(100);
            session.ExecuteRecvPacket();
            Assert.Equal(0, mgr.LoadBeforeConnectionInfo());
            stream.Write(answer, 10, answer.Length - 10);

            for (int i = 0; i < 100 && mgr.LoadBeforeConnectionInfo() == 0; i++)
            {
                Thread.Sleep(50);
                session.ExecuteRecvPacket();
            }
            Assert.Equal(20261213, mgr.LoadBeforeConnectionInfo());
            session.Disconnect();
        }
        finally
        {
            listener.Stop();
            UnityEngine.Object.DestroyImmediate(mgr.gameObject);
        }
    }

    [Fact]
    public void PacketEncryptRoundTripsWithTheKeySessionDerivesFromMachineId()
    {
        // The key is the first five characters of the machine id ("02:00") and the IV the next
        // five (":00:0"). GetEncryptKey expands each into the 16-character strings pinned below.
        string machineId = "02:00:00:00:00:00";
        byte[] key = Encoding.UTF8.GetBytes(machineId.Substring(0, 5));
        byte[] iv = Encoding.UTF8.GetBytes(machineId.Substring(5, 5));
        var client = new PacketEncrypt();
        var server = new PacketEncrypt();
        client.SetEncryptKey(key, iv);
        server.SetEncryptKey(key, iv);
        Assert.Equal("v0lWGW+mhPCP2fTJ", Encoding.ASCII.GetString(client.GetEncryptKey(key)));
        Assert.Equal("/brXD2fPUzio0ztA", Encoding.ASCII.GetString(client.GetEncryptKey(iv)));

        byte[] buffer = new byte[32768];
        int bsonLength;
        using (var stream = new MemoryStream(buffer))
        {
            // BSON starts at offset 4; every comparison reads from there, where Encrypt overwrites
            // the plaintext and Decrypt restores it.
            stream.Position = 4;
            using (var writer = new BsonWriter(stream))
            {
                new JsonSerializer().Serialize(writer, new LoginPacket { MachineId = machineId, Version = "1.0.0" });
                bsonLength = (int)stream.Position - 4;
            }
        }
        byte[] plain = buffer.Skip(4).Take(bsonLength).ToArray();

        int cipherLength = 0;
        client.Encrypt(ref buffer, bsonLength, ref cipherLength);
        Assert.Equal(0, cipherLength % 16);
        Assert.NotEqual(plain, buffer.Skip(4).Take(bsonLength).ToArray());

        // The frame is sized as cipher plus 8, and Decrypt gets frameLength - 4 from offset 0. A
        // cipherLength of 80, for example, gives a frame of 88 and a count of 84.
        int frameLength = cipherLength + 8;
        server.Decrypt(ref buffer, 0, frameLength - 4);
        Assert.Equal(plain, buffer.Skip(4).Take(bsonLength).ToArray());
        JObject read = new JsonSerializer().Deserialize<JObject>(new BsonReader(new MemoryStream(buffer, 4, frameLength - 4)));
        Assert.Equal(machineId, (string)read["MachineId"]);
    }
}
