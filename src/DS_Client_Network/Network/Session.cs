/*
 * Runs one TCP connection to the game server, framing outgoing packets as BSON behind a 4-byte
 * header and splitting incoming bytes back into JSON objects. Connect starts an asynchronous
 * connect whose callback starts Recv, and each OnRecv completion posts the next read, so reading
 * continues on socket callback threads until the session is disconnected. Complete incoming
 * packets are queued under mLock, and ExecuteRecvPacket drains that queue, routing each packet to
 * a pending answer target or to the owner's handler table. Failures go to HandleSessionException,
 * which sets ServerMgr.Instance.LastServerMessage for socket errors and calls Disconnect, whose
 * once-only flag also makes Connected false from then on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Net;
using System.Net.Sockets;
using DS_ServerClient;
using System.Threading;
using DS_Client_Network.Memory;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;
using System.IO;

namespace DS_Client_Network.Network
{
    public class Session
    {
        // Socket
        public class RecvPacket
        {
            /// <summary>
            /// Pairs the id taken from the low 16 bits of the frame header with the BSON body
            /// decoded into a JObject.
            /// </summary>
            public RecvPacket(int p_ID, JObject p_Packet) { ID = p_ID; PacketObject = p_Packet; }
            public int ID { get; set; }
            public JObject PacketObject { get; set; }
        }

        /// <summary>
        /// Created only in the owner constructor and never replaced, and the disconnect flag is
        /// never reset, so a session that has disconnected cannot connect again.
        /// </summary>
        private TcpClient myTcpClient;

        /// <summary>
        /// Static, so every Session and, through Session_Chat, the chat session draw from this one
        /// pool of 32768-byte buffers. Send pops one per packet and each session keeps one for
        /// receiving.
        /// </summary>
        public static SocketBufferPool SocketBufferPool = new SocketBufferPool(() => { return new SocketBuffer(32768); }, 1, 8);
        /// <summary>
        /// Unread bytes lie between HeadIndex and TailIndex; reads append at TailIndex and parsing
        /// advances HeadIndex.
        /// </summary>
        private SocketBuffer RecvBuffer;
        /// <summary>
        /// Filled by HandlePacket on the socket callback thread and drained by ExecuteRecvPacket;
        /// both touch it only under mLock.
        /// </summary>
        private Queue<RecvPacket> m_queRecvPacket = new Queue<RecvPacket>();

        /// <summary>
        /// Per session, so disconnecting one session does not mark any other session disconnected.
        /// </summary>
        private long mDisconnected = 0;

        /// <summary>
        /// Supplies the PacketHandlerTable that ExecuteRecvPacket dispatches to.
        /// </summary>
        internal User mOwner;

        private object mLock;

        /// <summary>
        /// One serializer does both the BSON writing in Send and the BSON reading in OnRecv.
        /// </summary>
        private JsonSerializer mJsonSerializer = new JsonSerializer();

        /// <summary>
        /// Used only while ServerMgr.Instance.IsUsePacketEncrypt is set: Send keys it and encrypts,
        /// and OnRecv decrypts each complete frame before parsing it.
        /// </summary>
        public PacketEncrypt mPacketEncrypt = new PacketEncrypt();

        /// <summary>
        /// Leaves the client, receive buffer, owner and lock unset; only the owner constructor
        /// prepares a session that can connect and receive.
        /// </summary>
        public Session()
        {

        }

        /// <summary>
        /// mLock must exist before the first packet arrives, because HandlePacket and
        /// ExecuteRecvPacket both lock on it.
        /// </summary>
        internal Session(User owner)
        {
            myTcpClient = new TcpClient();

            // 메모리 풀에서 버퍼를 가져온다.
            RecvBuffer = SocketBufferPool.Pop();
            SetSocketOption(true, true, false);
            mDisconnected = 0;

            mOwner = owner;
            mLock = new object();
        }


        /// <summary>
        /// Handles every queued packet in arrival order, then empties the queue. The lock is held
        /// while handlers run, so a receive callback finishing a packet meanwhile waits in
        /// HandlePacket until the batch is done. Enum.Parse accepts the numeric string, so an id
        /// with no named member still parses to that number and only the log text differs.
        /// </summary>
        public void ExecuteRecvPacket()
        {
            lock (mLock)
            {
                foreach (RecvPacket rp in m_queRecvPacket)
                {
                    PacketIdEnum rpIdEnum = (PacketIdEnum)Enum.Parse(typeof(PacketIdEnum), rp.ID.ToString());
                    Log.Normal(Log.Category.Network, string.Format("{0} : {1}", rpIdEnum.ToString(), rp.PacketObject.ToString()));
                    // A non-null result means a request is waiting for this packet id, and the
                    // packet goes to its target instead of the handler table.
                    var ansPack = ServerMgr.Instance.IsReturnPacket(rpIdEnum);
                    // When a pending answer has neither target set, or for SC_ContentsErrorId with
                    // no pending answer, CallBackFunc_Return is called and the packet still
                    // continues to the handler lookup below.
                    if (ansPack != null || rpIdEnum == PacketIdEnum.SC_ContentsErrorId)
                    {
                        // A GameObject target takes precedence over a delegate; Unity's
                        // SendMessage calls its OnAnsPacket with the whole RecvPacket and, with
                        // DontRequireReceiver, raises no error if nothing receives it.
                        if (ansPack != null && ansPack.AnsTargetObj != null)
                        {
                            ansPack.AnsTargetObj.SendMessage("OnAnsPacket", rp, SendMessageOptions.DontRequireReceiver);
                            ServerMgr.Instance.CallBackFunc_Return();
                            continue;
                        }
                        else if (ansPack != null && ansPack.AnsTargetFunc != null)
                        {
                            // A null body skips both the delegate and CallBackFunc_Return, yet the
                            // continue still keeps the packet out of the handler table.
                            if (rp.PacketObject != null)
                            {
                                ansPack.AnsTargetFunc(rp.PacketObject);
                                ServerMgr.Instance.CallBackFunc_Return();
                            }
                            continue;
                        }
                        else ServerMgr.Instance.CallBackFunc_Return();
                    }

                    // Packets with no registered handler are logged and dropped.
                    if (mOwner.PacketHandlerTable.GetValue(rp.ID) == null)
                    {
                        Log.Important(Log.Category.Network, string.Format("Don`t have packet handler {0} : {1}",
                            rpIdEnum.ToString(), rp.PacketObject.ToString()));
                        continue;
                    }

                    mOwner.PacketHandlerTable[rp.ID](rp.PacketObject);
                }

                // Clearing after the loop keeps the foreach valid; nothing can be enqueued
                // meanwhile because mLock is held.
                m_queRecvPacket.Clear();
            }
        }





        // Util
        public void SetSocketOption(bool linger, bool turnOffNagle, bool blocking)
        {
            // Turns off Nagle's algorithm so small packets are written right away instead of being
            // held for coalescing.
            myTcpClient.NoDelay = true;
        }

        /// <summary>
        /// Fills the three 32-bit fields of the Windows keepalive structure in order: the on flag,
        /// the idle time before the first probe, and the interval between probes, both in
        /// milliseconds, so probing starts after 60000 ms idle and repeats every 900000 ms.
        /// </summary>
        private void SetSocketKeepAliveValues()
        {
            // KeepAliveValues marshaling        
            uint dummy = 0;
            byte[] inOptionValues = new byte[System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 3];
            bool isKeepAlived = true;
            BitConverter.GetBytes((uint)(isKeepAlived ? 1 : 0)).CopyTo(inOptionValues, 0);
            BitConverter.GetBytes((uint)60000).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy));
            BitConverter.GetBytes((uint)900000 /*15min*/).CopyTo(inOptionValues, System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 2);
            myTcpClient.Client.IOControl(IOControlCode.KeepAliveValues, inOptionValues, null);
        }



        // 연결을 시도한다.
        public void Connect(IPEndPoint ServerEndPoint)
        {
            try
            {
                // BeginConnect returns at once; success or failure is reported later to OnConnect,
                // so only errors thrown while starting the connect reach this catch.
                myTcpClient.BeginConnect(ServerEndPoint.Address, ServerEndPoint.Port, OnConnect, null);
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Connect, ex);
            }
        }

        public void Connect(string hostName, int port)
        {
            try
            {
                // Same as the endpoint overload, except the host name is resolved as part of the
                // asynchronous connect.
                myTcpClient.BeginConnect(hostName, port, OnConnect, null);
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Connect, ex);

            }
        }

        // Send by Byte Array
        public void Send(PacketBase packet)
        {
            try
            {
                // While disconnected the packet is dropped with no error and no log.
                if (Connected == true)
                {
                    // The JSON text is built only for the log; the bytes sent are BSON.
                    string strPacket = Newtonsoft.Json.JsonConvert.SerializeObject(packet);
                    Log.Normal(Log.Category.Network, strPacket);

                    // The pooled buffer is disposed when this block ends, so the asynchronous
                    // write is given its own copy of the bytes.
                    using (var packetBuff = SocketBufferPool.Pop())
                    {
                        int ssSize = 0;

                        // The stream writes straight into the pooled buffer, starting 4 bytes in
                        // so the header can be filled in once the body size is known.
                        using (var bufferStream = new System.IO.MemoryStream(packetBuff.ByteBuffer))
                        {
                            bufferStream.Position += 4/*Header*/;

                            using (BsonWriter bsonWriter = new BsonWriter(bufferStream))
                            {
                                mJsonSerializer.Serialize(bsonWriter, packet);
                                // Position counts from the buffer start, so ssSize includes the 4
                                // skipped bytes: a 100-byte BSON body gives ssSize 104.
                                ssSize = (int)bufferStream.Position;
                            }

                            if (ServerMgr.Instance.IsUsePacketEncrypt)
                            {
                                // The first packet sent with encryption on only sets the key, from
                                // two 5-character slices of MachineId, and goes out unencrypted;
                                // later packets are encrypted. MachineId shorter than 10
                                // characters makes Substring throw, which ends in
                                // HandleSessionException.
                                if (ServerMgr.Instance.IsFirstSend)
                                {
                                    mPacketEncrypt.SetEncryptKey(System.Text.Encoding.UTF8.GetBytes(ServerMgr.Instance.MachineId.Substring(0, 5)),
                                        System.Text.Encoding.UTF8.GetBytes(ServerMgr.Instance.MachineId.Substring(5, 5)));
                                    ServerMgr.Instance.IsFirstSend = false;
                                }
                                else
                                {
                                    int outLen = 0;
                                    // Encrypts the ssSize-4 body bytes and reports the resulting
                                    // length, from which ssSize is rebuilt as that length plus 4.
                                    mPacketEncrypt.Encrypt(ref packetBuff.ByteBuffer, ssSize - 4/*Header*/, ref outLen);
                                    ssSize = outLen + 4;
                                }
                            }


                            // Frames must stay under 8192 bytes, which also keeps the length well
                            // inside the header's upper 16 bits; a larger packet is logged and not
                            // sent.
                            if (ssSize + 4/*Header*/ >= 8192)
                            {
                                // 사이즈 에러 로깅.
                                Log.Critical(Log.Category.Network, string.Format("Send Packet Size({0}) is big.", ssSize + 4/*Header*/));
                                return;
                            }

                            // Continuing the example, ssSize 104 gives length 108, the value
                            // stored in the header.
                            int length = ssSize + 4/*Header*/;
                            int sendId = (int)packet.PacketId;
                            // Length sits in the upper 16 bits and the packet id in the lower 16;
                            // the receiver recovers the id with a 0xffff mask, so ids must fit in
                            // 16 bits.
                            int header = (length << 16) | (sendId);

                            // Written in the machine's byte order, the same order
                            // BitConverter.ToInt32 reads it back in OnRecv.
                            Buffer.BlockCopy(BitConverter.GetBytes(header), 0, packetBuff.ByteBuffer, packetBuff.TailIndex, 4);

                            // In the example TailIndex grows by 108, so the 108 bytes copied and
                            // sent match the header's length.
                            packetBuff.TailIndex += 4 + ssSize;

                            byte[] sendBytes = new byte[packetBuff.TailIndex];
                            Buffer.BlockCopy(packetBuff.ByteBuffer, 0, sendBytes, 0, packetBuff.TailIndex);

                            // ReturnPacket writes complete in OnSend_Return, which does not call
                            // CallBackFunc_Send; all other packets complete in OnSend.
                            if ((packet is ReturnPacket))
                            {
                                myTcpClient.GetStream().BeginWrite(sendBytes, 0, sendBytes.Length, OnSend_Return, null);
                            }
                            else
                            {
                                myTcpClient.GetStream().BeginWrite(sendBytes, 0, sendBytes.Length, OnSend, null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, serialization included, reaches Disconnect through
                // HandleSessionException.
                HandleSessionException(SocketAsyncOperation.Send, ex);
            }
        }



        // 받기 시작
        public void Recv()
        {
            // This check is what ends the read loop, since OnRecv calls Recv again from its
            // finally block.
            if (Connected == false) return;

            try
            {
                // The read appends after TailIndex and never uses the last byte of the buffer, so
                // one read alone cannot fill the buffer to its end.
                myTcpClient.GetStream().BeginRead(RecvBuffer.ByteBuffer, RecvBuffer.TailIndex,
                    RecvBuffer.ByteBuffer.Length
                    - RecvBuffer.TailIndex
                    - 1 /* check over flow */, OnRecv, null);
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Receive, ex);
            }
        }



        public void Disconnect()
        {
            // Only the first caller moves the flag from 0 to 1 and runs the close and
            // OnDisconnect; later calls, including the one reached again through
            // HandleSessionException in the catch, do nothing.
            if (Interlocked.CompareExchange(ref mDisconnected, 1, 0) == 0)
            {
                try
                {
                    if (myTcpClient != null && myTcpClient.Connected == true)
                    {
                        myTcpClient.GetStream().Dispose();
                        myTcpClient.Close();
                    }
                }
                catch (Exception ex)
                {
                    HandleSessionException(SocketAsyncOperation.Disconnect, ex);
                }
                finally
                {
                    // Runs even when closing throws, so CallBackFunc_Disconnect fires once per
                    // session.
                    OnDisconnect();
                }
            }
        }



        /// <summary>
        /// Checks the disconnect flag first, then the client and its socket; Socket.Connected
        /// reflects the last completed operation rather than probing the link. If reading these
        /// throws an exception carrying Success, IOPending or WouldBlock, the session still counts
        /// as connected; any other exception counts as disconnected.
        /// </summary>
        public bool Connected
        {
            get
            {
                try
                {
                    if (Interlocked.Read(ref mDisconnected) == 1) return false;
                    if (myTcpClient == null) return false;
                    if (myTcpClient.Client == null) return false;
                    if (myTcpClient.Client.Connected == false) return false;

                    return true;
                }
                catch (Exception ex)
                {
                    SocketError err = GetSocketErrorCode(ex);

                    if (IoProcessCode(err) == true)
                        return true;

                    return false;
                }
            }
        }



        //------------------------------------------------------------------
        // Socket Event
        //------------------------------------------------------------------

        protected void OnConnect(IAsyncResult result)
        {
            try
            {
                // EndConnect throws when the connect failed, sending control to
                // HandleSessionException and Disconnect, so the read and the connect callback run
                // only after success.
                myTcpClient.Client.EndConnect(result);

                // The first read is posted before CallBackFunc_Connect runs.
                Recv();

                if (myTcpClient.Client != null && myTcpClient.Client.Connected == true)
                {
                    Log.Normal(Log.Category.Network, "Connect to Server");
                    ServerMgr.Instance.CallBackFunc_Connect();
                    // A successful connect resets the shared reconnect-failure counter.
                    ServerCallBackFuncs.FailReConnectedCount = 0;
                }
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Connect, ex);
            }
        }

        protected void OnSend(IAsyncResult result)
        {
            try
            {
                // If the session was disconnected meanwhile, EndWrite is skipped but the send is
                // still logged and CallBackFunc_Send still runs.
                if (Connected == true)
                {
                    myTcpClient.GetStream().EndWrite(result);
                }

                Log.Normal(Log.Category.Network, "Send to Server");
                ServerMgr.Instance.CallBackFunc_Send();
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Send, ex);
            }
        }

        /// <summary>
        /// Same as OnSend but without CallBackFunc_Send.
        /// </summary>
        protected void OnSend_Return(IAsyncResult result)
        {
            try
            {
                if (Connected == true)
                {
                    myTcpClient.GetStream().EndWrite(result);
                }

                Log.Normal(Log.Category.Network, "Send to Server");
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Send, ex);
            }
        }

        /// <summary>
        /// Parses as many complete frames as the buffer holds, leaves any partial frame for the
        /// next read, and posts the next read from finally.
        /// </summary>
        protected void OnRecv(IAsyncResult result)
        {
            try
            {
                int recvSize = 0;
                if (Connected == true)
                {
                    // Once disconnected, recvSize stays 0 and the branch below calls Disconnect,
                    // which then does nothing further.
                    recvSize = myTcpClient.GetStream().EndRead(result);
                }

                // A zero-byte read means the server closed the connection.
                if (recvSize == 0)
                {
                    ServerMgr.Instance.LastServerMessage = "Disconnected from the Server.";
                    Disconnect();
                    return;
                }

                RecvBuffer.TailIndex += recvSize;

                if (RecvBuffer.TailIndex >= RecvBuffer.ByteBuffer.Length)
                {
                    //오버플로우.
                    Log.Critical(Log.Category.Network, "Recv Packet is Overflow.");
                    ServerMgr.Instance.LastServerMessage = "Recv Packet is Overflow.";
                    Disconnect();
                    return;
                }

                // ByteBuffer에 데이타가 있으면.
                while (true)
                {
                    // 최소 기본적인 사이즈는 받았는지 확인.
                    if (RecvBuffer.TailIndex - RecvBuffer.HeadIndex < 4)
                        break;

                    // For example, a header value of 0x006C0005 gives length 0x6C = 108, which
                    // includes these 4 header bytes, and id 5.
                    int header = BitConverter.ToInt32(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex);

                    int length = header >> 16;
                    int recvId = header & 0x0000ffff;

                    // A length below 4 cannot cover its own header, and a length of 0 would never
                    // advance HeadIndex, so the session disconnects instead.
                    if (length < 4/*Header*/)
                    {
                        Log.Critical(Log.Category.Network, string.Format("Recv Packet Size({0}) is invalid.", length));
                        ServerMgr.Instance.LastServerMessage = "Recv Packet Size is invalid.";
                        Disconnect();
                        return;
                    }

                    // Partial frame: HeadIndex stays put, so the same header is read again once
                    // more bytes arrive.
                    if (RecvBuffer.TailIndex - RecvBuffer.HeadIndex < length)
                    {

                        break;
                    }

                    JObject jTemp = null;

                    // Decryption works in place on the receive buffer before the body is parsed.
                    if (ServerMgr.Instance.IsUsePacketEncrypt)
                    {
                        mPacketEncrypt.Decrypt(ref RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex, length - 4);
                    }


                    // The body is the length-4 bytes after the header, read straight from the
                    // receive buffer without copying.
                    using (var bufferStream = new MemoryStream(RecvBuffer.ByteBuffer,
                        RecvBuffer.HeadIndex + 4, length - 4))
                    {
                        using (BsonReader bsonReader = new BsonReader(bufferStream))
                        {
                            jTemp = mJsonSerializer.Deserialize<JObject>(bsonReader);
                        }
                    }

                    // Only queues the packet; handlers run later in ExecuteRecvPacket.
                    HandlePacket(recvId, jTemp);

                    RecvBuffer.HeadIndex += length;

                    // When fewer than 8192 bytes of room remain after TailIndex, unread bytes are
                    // moved to the front. With a 32768-byte buffer and TailIndex 25000, room is
                    // 32767 - 25000 = 7767, so it compacts.
                    if ((RecvBuffer.ByteBuffer.Length - 1 - RecvBuffer.TailIndex) < 8192)
                        ResetRecvBuffer();
                }

            }
            catch (Exception ex)
            {
                // A parse or decrypt failure with no socket error still reaches Disconnect through
                // HandleSessionException.
                HandleSessionException(SocketAsyncOperation.Receive, ex);
            }
            finally
            {
                // Posting the next read here keeps the loop going after every completion; after
                // Disconnect, Recv returns at once.
                Recv();
            }
        }

        protected void OnDisconnect()
        {
            Log.Normal(Log.Category.Network, "Disconnect to Server");
            ServerMgr.Instance.CallBackFunc_Disconnect();
        }


        /// <summary>
        /// Called on the socket callback thread; the lock keeps the queue in step with
        /// ExecuteRecvPacket.
        /// </summary>
        private void HandlePacket(int packetId, JObject p_PacketBase)
        {
            lock (mLock)
            {
                m_queRecvPacket.Enqueue(new RecvPacket(packetId, p_PacketBase));
            }
        }



        /// <summary>
        /// Moves the unread span to offset 0: HeadIndex 20000 and TailIndex 25000 become 0 and
        /// 5000.
        /// </summary>
        protected void ResetRecvBuffer()
        {
            int fillSize = RecvBuffer.TailIndex - RecvBuffer.HeadIndex;
            System.Buffer.BlockCopy(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex, RecvBuffer.ByteBuffer, 0, fillSize);
            RecvBuffer.HeadIndex = 0;
            RecvBuffer.TailIndex = fillSize;
        }

        /// <summary>
        /// Finds a SocketException at the top level or one level in; TypeNotFound is returned when
        /// none is found, and callers treat it as having no socket code.
        /// </summary>
        private SocketError GetSocketErrorCode(Exception ex)
        {
            SocketException socketEx = null;
            if (ex is SocketException)
                socketEx = ex as SocketException;
            else if (ex.InnerException is SocketException)
                socketEx = ex.InnerException as SocketException;

            if (socketEx != null)
            {
                return socketEx.SocketErrorCode;
            }

            return SocketError.TypeNotFound;
        }
        /// <summary>
        /// These three codes mean the operation succeeded or is still in progress, not that the
        /// connection failed.
        /// </summary>
        private bool IoProcessCode(SocketError err)
        {
            if (err == SocketError.Success ||
                err == SocketError.IOPending ||
                err == SocketError.WouldBlock)
                return true;

            return false;
        }

        /// <summary>
        /// Socket errors first set a user-facing LastServerMessage; other exceptions set none.
        /// In-progress codes return without disconnecting, and every other case ends in Disconnect.
        /// </summary>
        public void HandleSessionException(SocketAsyncOperation ioType, System.Exception ex)
        {
            SocketError err = GetSocketErrorCode(ex);

            if (err != SocketError.Success && err != SocketError.TypeNotFound)
            {

                if (IoProcessCode(err) == true)
                    return;
                // Check SocketError to find out what happened with the connection. It's useful for disconnect detection.

                switch (err)
                {

                    // 끊어진경우.
                    case SocketError.ConnectionReset:
                    case SocketError.ConnectionRefused:
                        // Reset and refused get the plain disconnect message; every other socket
                        // error gets the second message.
                        ServerMgr.Instance.LastServerMessage = "Disconnected from the Server.";
                        break;
                    // 비정상 연결 종료.
                    case SocketError.ConnectionAborted:
                    case SocketError.NotConnected:
                    case SocketError.OperationAborted:
                        ServerMgr.Instance.LastServerMessage = "The connection to the server is not seamless.";
                        break;

                    // 기타에러
                    default:
                        ServerMgr.Instance.LastServerMessage = "The connection to the server is not seamless.";
                        break;

                }
            }

            Disconnect();
        }
    }
}
