/*
 * Keeps one TCP connection to the raid server. It connects asynchronously and sends each packet as
 * a 4-byte header followed by a BSON body, which is encrypted on every send after the first.
 * Incoming bytes are reassembled into packets on socket callback threads: the shared RecvBuffer is
 * split into frames, each frame is decrypted, parsed into a JObject and queued under mLock.
 * ExecuteRecvPacket later drains that queue on the caller's thread and runs the owner's handler
 * for each id. Every read completion starts the next read, so the read loop that OnConnect begins
 * keeps running until Disconnect. Errors go through HandleSessionException, which, except for
 * pending-I/O codes, calls Disconnect; its one-shot flag makes closing and the disconnect callback
 * run once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Net;
using System.Net.Sockets;
using System.Threading;

using DS_Client_Network.Memory;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.IO;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using DS_ServerClient;

namespace DS_Client_Network.Network_Raid
{
    /// <summary>
    /// 접속한 유저의 소켓 세션. Read: 1Thread(C#). Write: 1Thread(Manual).
    /// </summary>
    public class Session_Raid
    {
        /// <summary>
        /// Refers to the same pool instance as the general Session class, so raid and normal
        /// sessions take their receive and send buffers from one shared pool.
        /// </summary>
        public static SocketBufferPool SocketBufferPool = DS_Client_Network.Network.Session.SocketBufferPool;
        /// <summary>
        /// Leaves the client, receive buffer and lock unset; only the constructor that takes an
        /// owner prepares a usable session, and Connected reports false while myTcpClient is null.
        /// </summary>
        public Session_Raid()
        {
        }

        internal Session_Raid(User_Raid owner)
        {
            myTcpClient = new TcpClient();
            // The receive buffer is held for the whole life of the session; HeadIndex and
            // TailIndex on it track unread bytes across reads.
            RecvBuffer = SocketBufferPool.Pop();

            // 통로의 동작을 조정한다.
            SetSocketOption(true, true, false);

            // 최초 플레그
            mDisconnected = 0;

            // The owner supplies PacketHandlerTable, which ExecuteRecvPacket uses to dispatch
            // queued packets.
            mOwner = owner;
            // Guards m_queRecvPacket, which is filled from the socket callback thread in
            // HandlePacket and drained here on the caller's thread.
            mLock = new object();
        }

        /// <summary>
        /// 받은 Packet을 실행 한다.
        /// </summary>
        public void ExecuteRecvPacket()
        {
            // The lock is held while every handler runs, so a receive callback that finishes a
            // packet in the meantime blocks in HandlePacket until this loop and Clear are done.
            lock (mLock)
            {
                foreach (var item in m_queRecvPacket)
                {
                    // Parsing the id's decimal text gives the matching enum member for logging; an
                    // id with no named member still parses, as a bare number.
                    DS_ServerClient.RaidPacketIdEnum PacketId = (DS_ServerClient.RaidPacketIdEnum)Enum.Parse(typeof(DS_ServerClient.RaidPacketIdEnum), item.ID.ToString());
                    Log.Normal(Log.Category.Network, string.Format("SesssionRaid : Raid ExecuteRecvPacket Start {0} : {1}", PacketId.ToString(), item.PacketObject.ToString()));

                    // A packet with no handler is only logged; it is dropped together with the
                    // handled ones when the queue is cleared below.
                    if (mOwner.PacketHandlerTable.GetValue(item.ID) == null)
                    {
                        Log.Important(Log.Category.Network, string.Format("SesssionRaid : Don`t have packet handler {0} : {1}", PacketId.ToString(), item.PacketObject.ToString()));
                    }
                    else
                    {
                        mOwner.PacketHandlerTable[item.ID](item.PacketObject);
                    }

                    Log.Normal(Log.Category.Network, string.Format("SesssionRaid : Raid ExecuteRecvPacket End.. {0} : {1}", PacketId.ToString(), item.PacketObject.ToString()));
                }

                // Clearing after the loop, rather than dequeuing item by item, empties the queue
                // in one step once every item has been dispatched.
                m_queRecvPacket.Clear();
            }
        }

        /// <summary>
        /// Only NoDelay is applied; the three arguments do not change what this method does.
        /// </summary>
        public void SetSocketOption(bool linger, bool turnOffNagle, bool blocking)
        {
            // TcpNoDelay -> Nagle 알고리즘off(즉시 보냄)
            myTcpClient.NoDelay = true;
        }

        /// <summary>
        /// 소켓의 Setting을 변경 하도록 한다.(주기적인 Recv를 요청 but 일부 안드로이드에서 환경은 옵션 설정이 불가능)
        /// </summary>
        private void SetSocketKeepAliveValues()
        {
            // Constant for Windows IOControl.
            uint IOC_IN = 0x80000000;

            // Constant for Windows IOControl.
            uint IOC_VENDOR = 0x18000000;
            // Builds the Windows keep-alive control code by OR-ing the input flag, the vendor flag
            // and function number 4.
            uint SIO_KEEPALIVE_VALS = IOC_IN | IOC_VENDOR | 4;

            uint dummy = 0;

            // The option block is three 32-bit unsigned values laid side by side, so with a 4-byte
            // uint it is 12 bytes.
            byte[] inOptionValues = new byte[Marshal.SizeOf(dummy) * 3];

            bool OnOff = true;
            uint keepAliveInterval = 60000; // Keep Alive 패킷을 보내는 간격(초당 1000)
            uint retryInterval = 900000; // Keep Alive 패킷을 보내는 간격(초당 1000)

            // Offsets 0, 4 and 8 receive, in order, the on/off switch, the idle time before the
            // first probe and the interval between probes, all in milliseconds: 60000 is one
            // minute and 900000 is fifteen minutes.
            BitConverter.GetBytes((uint) (OnOff ? 1 : 0)).CopyTo(inOptionValues, 0);
            BitConverter.GetBytes(keepAliveInterval).CopyTo(inOptionValues, Marshal.SizeOf(dummy)); // 연결상태 유지 대기시간을 밀리초 단위로 설정
            BitConverter.GetBytes(retryInterval).CopyTo(inOptionValues, Marshal.SizeOf(dummy) * 2);

            // IOControl on the underlying Socket applies the block; a platform that does not
            // support this control code will throw here.
            myTcpClient.Client.IOControl((IOControlCode)SIO_KEEPALIVE_VALS, inOptionValues, null);
        }

        /// <summary>
        /// 소켓 연결을 처리 한다.
        /// </summary>
        /// <param name="ServerEndPoint"></param>
        public void Connect(IPEndPoint ServerEndPoint)
        {
            try
            {
                // Completes on a pool thread in OnConnect; only errors raised while starting the
                // connect are caught here.
                myTcpClient.BeginConnect(ServerEndPoint.Address, ServerEndPoint.Port, new AsyncCallback(OnConnect), null);
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Connect, ex);
            }
        }

        /// <summary>
        /// 소켓 연결을 처리 한다.
        /// </summary>
        /// <param name="hostName"></param>
        /// <param name="port"></param>
        public void Connect(string hostName, int port)
        {
            try
            {
                myTcpClient.BeginConnect(hostName, port, new AsyncCallback(OnConnect), null);
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Connect, ex);
            }
        }

        /// <summary>
        /// 세션을 전송 하도록 한다.
        /// </summary>
        /// <param name="packet"></param>
        public void Send(RaidPacketBase packet)
        {
            try
            {
                // While disconnected the packet is dropped silently, with no error and no
                // callback.
                if (Connected == true)
                {
                    string a = JsonConvert.SerializeObject(packet);
                    Log.Normal(Log.Category.Network, a);

                    // The pooled buffer is disposed when this block ends, including on the early
                    // return for oversize packets below.
                    using (SocketBuffer sendBuffer = SocketBufferPool.Pop())
                    {
                        int bodyLength = 0;

                        using(MemoryStream ms = new MemoryStream(sendBuffer.ByteBuffer))
                        {
                            // Reserves the first 4 bytes for the header, so the BSON body starts
                            // at offset 4 of the pooled buffer.
                            ms.Position += 4;
                            
                            using (var writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
                            {
                                mJsonSerializer.Serialize(writer, packet);
                                // Position here counts the 4 reserved bytes as well: a 100-byte
                                // BSON body gives bodyLength 104.
                                bodyLength = (int)ms.Position;
                            }

                            // Only the first packet after this flag is set goes out without
                            // Encrypt; it also installs the key pair from the first five and next
                            // five characters of MachineId, which must therefore be at least ten
                            // characters long or Substring throws.
                            if (ServerMgr_Raid.Instance.IsFirstSend == true)
                            {	// 최초 패킷이면 서버의 암호화 키를 설정함
                                mPacketEncrypt.SetEncryptKey(System.Text.Encoding.UTF8.GetBytes(ServerMgr.Instance.MachineId.Substring(0, 5)), System.Text.Encoding.UTF8.GetBytes(ServerMgr.Instance.MachineId.Substring(5, 5)));
                                ServerMgr_Raid.Instance.IsFirstSend = false;
                            }
                            else
                            {	// EncryptSeed이 selPacketCode를 변경시키므로 암호화를 Send할때하고 순서를 바꾸면 안됨
                                int out_DataSize = 0;
                                // The size passed leaves out the 4 reserved bytes; the encrypted
                                // size comes back in out_DataSize and may differ from the plain
                                // size.
                                mPacketEncrypt.Encrypt(ref sendBuffer.ByteBuffer, bodyLength - 4, ref out_DataSize); // 암호화
                                bodyLength = out_DataSize + 4;
                            }

                            // Rejects frames of 8192 bytes or more even though the header's 16-bit
                            // length field could hold up to 65535; the packet is logged and not
                            // sent.
                            if (bodyLength + 4 >= 8192)
                            {
                                Log.Critical(Log.Category.Network, string.Format("SesssionRaid : Send Packet Size({0}) is big.", bodyLength + 4));
                                return;
                            }

                            // Traced with a 100-byte body: bodyLength 104 gives packetLength 108,
                            // and TailIndex below also advances by 108.
                            int packetLength = bodyLength + 4;
                            int packetId = (int)packet.PacketId;
                            // The length goes in the high 16 bits and the id in the low 16: length
                            // 108 with id 7 gives 108 × 65536 + 7 = 7077895; ids above 65535 would
                            // overwrite length bits.
                            int packetInfo = packetLength << 16 | packetId;

                            // 전송할 PacketInfo를 복사한다.
                            Buffer.BlockCopy(BitConverter.GetBytes(packetInfo), 0, sendBuffer.ByteBuffer, sendBuffer.TailIndex, 4);

                            // 마지막 데이터 포인터 값을 변경 해 준다.
                            sendBuffer.TailIndex += 4 + bodyLength;

                            // Copies the frame out of the pooled buffer because the buffer goes
                            // back to the pool when the using block ends, while BeginWrite still
                            // needs the bytes afterwards.
                            byte[] sendBytes = new byte[sendBuffer.TailIndex];
                            Buffer.BlockCopy(sendBuffer.ByteBuffer, 0, sendBytes, 0, sendBuffer.TailIndex);
                            myTcpClient.GetStream().BeginWrite(sendBytes, 0, sendBytes.Length, new AsyncCallback(OnSend), null);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                HandleSessionException(SocketAsyncOperation.Send, exception);
            }
        }

        /// <summary>
        /// 세션의 Recv 처리 한다.
        /// </summary>
        public void Recv()
        {
            // A closed session stops the read loop here, which is how the finally block in OnRecv
            // stops re-arming after Disconnect.
            if (Connected == false)
            {
                return; //server is not connected
            }

            try
            {
                // One byte at the end of the buffer is never offered to the read, so a single read
                // can fill at most Length − TailIndex − 1 bytes.
                myTcpClient.GetStream().BeginRead(RecvBuffer.ByteBuffer, RecvBuffer.TailIndex, RecvBuffer.ByteBuffer.Length - RecvBuffer.TailIndex - 1, new AsyncCallback(OnRecv), null);
            }
            catch (Exception exception)
            {
                HandleSessionException(SocketAsyncOperation.Receive, exception);
            }
        }

        /// <summary>
        /// 연결을 종료 한다.
        /// </summary>
        public void Disconnect()
        {
            // Only the first caller changes mDisconnected from 0 to 1; every later or concurrent
            // call returns here. Nothing in this class resets the flag, so a disconnected session
            // cannot be reused.
            if (Interlocked.CompareExchange(ref mDisconnected, 1, 0) != 0)
            {
                return; //current thread won`t disconnect
            }

            // 인터페이스의 기능을 사용하지 못할 수도 있음 Check Util 사용
            try
            {
                // When the client was never connected, nothing is closed, but OnDisconnect still
                // runs from finally.
                if (myTcpClient != null && myTcpClient.Connected == true)
                {
                    myTcpClient.GetStream().Dispose();
                    myTcpClient.Close();
                }
            }
            catch (Exception exception)
            {
                HandleSessionException(SocketAsyncOperation.Disconnect, exception);
            }
            finally
            {
                // The raid manager is notified even when closing threw; an error from closing goes
                // through HandleSessionException, whose own Disconnect call returns at once
                // because the flag is already set.
                OnDisconnect();
            }
        }


        /// <summary>
        /// 연결 상태를 체크 합니다.
        /// </summary>
        public Boolean Connected
        {
            // Checks from cheapest to most specific: the local disconnect flag, then the client,
            // then the socket and its last known state.
            get
            {
                try
                {
                    // 연결체크 하지 않았을 경우
                    if (Interlocked.Read(ref mDisconnected) == 1)
                    {
                        return false;
                    }

                    // 인터페이스 체크
                    if (myTcpClient == null)
                    {
                        return false;
                    }

                    // 소켓 체크
                    if (myTcpClient.Client == null)
                    {
                        return false;
                    }

                    // 연결 체크
                    if (myTcpClient.Client.Connected == false)
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // If a check throws, pending-I/O codes still count as connected; any other
                    // exception, including a non-socket one, counts as not connected.
                    SocketError err = GetSocketErrorCode(ex);
                    if (IoProcessCode(err) == true)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }		
		
        /// <summary>
        /// Pairs the 16-bit packet id from the header with the parsed body so the two stay together
        /// in the receive queue.
        /// </summary>
        public class RecvPacket
        {
            public RecvPacket(int p_ID, JObject p_Packet)
            {
                ID = p_ID;
                PacketObject = p_Packet;
            }
            public Int32 ID { get; set; }
            public JObject PacketObject { get; set; }
        }		
		
        /// <summary>
        /// 연결 Callback 함수
        /// </summary>
        /// <param name="result"></param>
        protected void OnConnect(IAsyncResult result)
        {
            try
            {
                // EndConnect rethrows a connect failure, which is routed to HandleSessionException
                // and from there to Disconnect.
                myTcpClient.Client.EndConnect(result);

                //client must do recv first
                // 보내기 전에 먼저 리시브 한다.
                Recv();

                // Recv has already been issued, so a reply that arrives right after
                // CallBackFunc_Connect is not missed.
                if (myTcpClient.Client != null && myTcpClient.Client.Connected)
                {
                    Log.Normal(Log.Category.Network, "SesssionRaid : Connect to Server");
                    ServerMgr_Raid.Instance.CallBackFunc_Connect();

                    // Resets the retry counter used by FailConnected_Callback, so reconnect
                    // attempts are counted again from zero.
                    DS_ServerClient.ServerCallBackFuncs.FailReConnectedCount = 0;
                }
            }
            catch (Exception e)
            {
                HandleSessionException(SocketAsyncOperation.Connect, e);
            }
        }

        /// <summary>
        /// 보내기 Callback 함수
        /// </summary>
        /// <param name="result"></param>
        protected void OnSend(IAsyncResult result)
        {
            try
            {
                // EndWrite is skipped once the session is closed, yet CallBackFunc_Send below
                // still runs.
                if (Connected == true)
                {
                    myTcpClient.GetStream().EndWrite(result);
                }

                Log.Normal(Log.Category.Network, "SesssionRaid : Send to Server");
                ServerMgr_Raid.Instance.CallBackFunc_Send();
            }
            catch (Exception e)
            {
                HandleSessionException(SocketAsyncOperation.Send, e);
            }
        }

        /// <summary>
        /// 받기 Callback 함수
        /// </summary>
        /// <param name="result"></param>
        protected void OnRecv(IAsyncResult result)
        {
            try
            {
                int RecvCount = 0;
                // A closed session leaves RecvCount at 0, which takes the end-of-stream branch and
                // calls Disconnect; that call returns at once because the flag is already set.
                if (Connected == true)
                {
                    RecvCount = myTcpClient.GetStream().EndRead(result);
                }

                // A read of 0 bytes means the peer closed the stream.
                if (RecvCount == 0)
                {
                    //client disconnect
                    ServerMgr_Raid.Instance.LastServerMessage = "Disconnected from the Server.";
                    Disconnect();
                }
                else
                {
                    RecvBuffer.TailIndex += RecvCount;

                    if (RecvBuffer.TailIndex >= RecvBuffer.ByteBuffer.Length)
                    {
                        //the packet is dumb(send data corrupted)
                        Log.Critical(Log.Category.Network, string.Format("SesssionRaid : Recv Packet is Overflow."));
                        ServerMgr_Raid.Instance.LastServerMessage = "Recv Packet is Overflow.";
                        Disconnect(); // session error
                    }
                    else
                    {
                        while (true)
                        {
                            // Fewer than 4 unread bytes cannot hold a header, so the loop waits
                            // for the next read.
                            if ((RecvBuffer.TailIndex - RecvBuffer.HeadIndex) < 4)
                            {
                                break;
                            }

                            // Reads the header in the machine's byte order. For example, 2097155
                            // splits into length 2097155 >> 16 = 32 and id 2097155 & 65535 = 3.
                            int packetInfo = BitConverter.ToInt32(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex);
                            int packetLength = packetInfo >> 16;
                            int packetId = packetInfo & 65535;

                            // The length includes the 4 header bytes, so anything under 4 cannot
                            // describe a frame; after Disconnect the finally block's Recv finds
                            // the session closed.
                            if (packetLength < 4)
                            {
                                //the packet header is corrupted
                                Log.Critical(Log.Category.Network, string.Format("SesssionRaid : Recv Packet Size({0}) is invalid.", packetLength));
                                ServerMgr_Raid.Instance.LastServerMessage = "Recv Packet is Invalid.";
                                Disconnect(); // session error
                                break;
                            }

                            // When only part of a frame has arrived, HeadIndex stays on its header
                            // and parsing resumes once more bytes are appended at TailIndex.
                            if ((RecvBuffer.TailIndex - RecvBuffer.HeadIndex) < packetLength)
                            {
                                break;
                            }

                            JObject RecvJObject = null;
                            
                            // Decryption works in place in the receive buffer before the body is
                            // read as BSON.
                            mPacketEncrypt.Decrypt(ref RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex, packetLength - 4); // 암호화 해제

                            // The BSON body starts 4 bytes past the header and is packetLength − 4
                            // bytes long.
                            using (MemoryStream ms = new MemoryStream(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex + 4, packetLength - 4))
                            using (var reader = new BsonReader(ms))
                            {
                                RecvJObject = mJsonSerializer.Deserialize<JObject>(reader);
                            }

                            // 받은 Packet 정보를 알맞는 객체에 Packet과 Type 정보를 입력해준다.
                            HandlePacket(packetId, RecvJObject);

                            // Advancing HeadIndex only after the packet is queued means a throw in
                            // parsing leaves the frame unconsumed.
                            RecvBuffer.HeadIndex += packetLength;

                            // Compacts when less than 8192 bytes of free space remain after the
                            // tail, so the next read can still take a full-size frame.
                            if ((RecvBuffer.ByteBuffer.Length - 1 - RecvBuffer.TailIndex) < 8192)
                            {
                                // recv 버퍼 재정리
                                ResetRecvBuffer();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                HandleSessionException(SocketAsyncOperation.Receive, e);
            }
            finally
            {
                // Re-arming here keeps the read loop alive after normal parsing, partial frames
                // and caught errors alike; Recv itself returns when the session is closed.
                Recv();
            }
        }

        /// <summary>
        /// 연결종료 Callback 함수
        /// </summary>
        protected void OnDisconnect()
        {
            Log.Normal(Log.Category.Network, "SesssionRaid : Disconnect to Server");
            // Reached once per session, through Disconnect's one-shot flag.
            ServerMgr_Raid.Instance.CallBackFunc_Disconnect();
        }

        private void HandlePacket(int p_TcpPacketId, JObject p_PacketBase)
        {
            // Called on the socket callback thread; it takes the same lock that ExecuteRecvPacket
            // holds while dispatching.
            lock (mLock)
            {
                // 받은 Packet중 TCP 패킷은 처리하기 위해 별도로 저장해 둔다.
                m_queRecvPacket.Enqueue(new RecvPacket(p_TcpPacketId, p_PacketBase));
            }
        }	

        /// <summary>
        /// Tcp Recv Buffer를 재 정리 해준다.
        /// </summary>
        protected void ResetRecvBuffer()
        {
            // Moves the unread bytes to the front: with HeadIndex 100 and TailIndex 130, 30 bytes
            // are copied to offset 0 and the indices become 0 and 30.
            int validSize = RecvBuffer.TailIndex - RecvBuffer.HeadIndex;
            Buffer.BlockCopy(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex, RecvBuffer.ByteBuffer, 0, validSize);
            RecvBuffer.HeadIndex = 0;
            RecvBuffer.TailIndex = validSize;
        }

        /// <summary>
        /// Exeption 을 알맞은 Error Code 로 변경 안 되면 Default error code(10109) 리턴
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private SocketError GetSocketErrorCode(Exception ex)
        {
            SocketException socket_ex = null;
            // Looks at the exception and one level of InnerException only; a socket error wrapped
            // deeper is not found.
            if (ex is SocketException)
            {
                socket_ex = ex as SocketException;
            }
            else if (ex.InnerException is SocketException)
            {
                socket_ex = ex.InnerException as SocketException;
            }
            if (socket_ex != null)
            {
                return socket_ex.SocketErrorCode;
            }
            else
            {
                // TypeNotFound marks an exception that carries no socket error code;
                // HandleSessionException treats it like Success.
                return SocketError.TypeNotFound;
            }
        }

        /// <summary>
        /// Error Code 가 IO 처리 결과인지 아닌지 체크
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        private bool IoProcessCode(SocketError err)
        {
            //https://msdn.microsoft.com/ko-kr/library/ms740668(v=vs.85).aspx
            if (err == SocketError.Success || err == SocketError.IOPending || err == SocketError.WouldBlock)
            {
                // These three codes mean the operation is still in progress or would block, not
                // that the connection failed.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exception 이 발생 했을때 처리 한다.
        /// </summary>
        /// <param name="ioType"></param>
        /// <param name="ex"></param>
        public void HandleSessionException(SocketAsyncOperation ioType, Exception ex)
        {
            // Success and TypeNotFound skip the message branch but still fall through to
            // Disconnect.
            SocketError err = GetSocketErrorCode(ex);

            // 소켓 IO에 이상이 있을때 물리적인 에러 처리	
            if (err == 0 || err == SocketError.TypeNotFound)
            { // 에러가 없다. 인터페이스 에러!!
                // 에러를 처리할수 없는 경우이다.
            }
            else
            { // 에러가 있을 경우.
                // IOPending and WouldBlock return without disconnecting, so only these two codes
                // leave the session open.
                if (IoProcessCode(err) == true)
                {
                    // 이에 관련된 에러는 처리하지 않는다.
                    return;
                }
                // Reset and refused connections get the plain disconnect message; every other
                // code, named or not, gets the same message as the aborted cases.
                switch (err)
                {
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionRefused:
                        ServerMgr_Raid.Instance.LastServerMessage = "Disconnected from the Server.";
                        break;
                    case SocketError.ConnectionAborted:
                    case SocketError.NotConnected:
                    case SocketError.OperationAborted:
                        ServerMgr_Raid.Instance.LastServerMessage = "The connection to the server is not seamless.";
                        break;
                    default:
                        ServerMgr_Raid.Instance.LastServerMessage = "The connection to the server is not seamless.";
                        break;
                }
            }

            // 접속을 끊어준다.
            Disconnect();
        }		
        
        //raw socket connection(client -> server)
        private TcpClient myTcpClient;

        //to manage msg using byte[]
        private DS_Client_Network.Memory.SocketBuffer RecvBuffer;

        //prevent from double-closing socket
        private long mDisconnected;

        //Packet Recv 시 Packet을 저장 하는 Queue
        private Queue<RecvPacket> m_queRecvPacket = new Queue<RecvPacket>();

        // Json Object의 직렬 및 역직렬화에 사용되는 변수
        private JsonSerializer mJsonSerializer = new JsonSerializer();

        // Packet 암/복호화
        public PacketEncrypt mPacketEncrypt = new PacketEncrypt();

        //parent user(context)
        internal User_Raid mOwner;
        /// <summary>
        /// Shared by HandlePacket and ExecuteRecvPacket to guard the receive queue.
        /// </summary>
        private object mLock;	
    }
}
