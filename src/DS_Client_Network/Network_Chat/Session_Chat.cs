/*
 * Runs the chat server's TCP connection with the same framing as the game session: BSON bodies
 * behind a 4-byte header holding length and packet id. Connect's callback starts Recv and each
 * OnRecv completion posts the next read, queuing complete packets under mLock for
 * ExecuteRecvPacket to pass to the owner's PacketHandlerTable. Its Send and OnRecv do no
 * encryption or decryption, there is no answer routing, and status goes to ServerMgr_Chat.
 * Failures pass through HandleSessionException to a once-only Disconnect.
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

using SocketBuffer = DS_Client_Network.Memory.SocketBuffer;

namespace DS_Client_Network.Network_Chat
{
    public class Session_Chat
    {
        // Socket
        public class RecvPacket
        {
            /// <summary>
            /// Holds the id from the low 16 bits of the header and the decoded BSON body.
            /// </summary>
            public RecvPacket(int p_ID, JObject p_Packet) { ID = p_ID; PacketObject = p_Packet; }
            public int ID { get; set; }
            public JObject PacketObject { get; set; }
        }

        private TcpClient myTcpClient = null;

        /// <summary>
        /// The very pool instance of the game Session, so chat and game sessions share the same
        /// 32768-byte buffers.
        /// </summary>
        public static SocketBufferPool SocketBufferPool = DS_Client_Network.Network.Session.SocketBufferPool;
        private SocketBuffer RecvBuffer = null;
        /// <summary>
        /// Filled on the socket callback thread by HandlePacket and drained by ExecuteRecvPacket,
        /// both under mLock.
        /// </summary>
        private Queue<RecvPacket> m_queRecvPacket = new Queue<RecvPacket>();
        /// <summary>
        /// Per instance, so each Session_Chat tracks only its own disconnect. It is separate from
        /// the game Session flag.
        /// </summary>
        private long mDisconnected = 0;

        /// <summary>
        /// Supplies the PacketHandlerTable used by ExecuteRecvPacket.
        /// </summary>
        internal User_Chat mOwner;

        private object mLock;

        private JsonSerializer mJsonSerializer = new JsonSerializer();

        public PacketEncrypt mPacketEncrypt = new PacketEncrypt();

        /// <summary>
        /// Leaves the client, buffer, owner and lock unset; only the owner constructor yields a
        /// session that can connect.
        /// </summary>
        public Session_Chat()
        {
        }

        /// <summary>
        /// Takes its receive buffer from the shared pool and creates mLock before any receive can
        /// queue a packet.
        /// </summary>
        internal Session_Chat(User_Chat owner)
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
        /// Passes each queued packet, in arrival order, to the owner's handler and then empties the
        /// queue. Handlers run while the lock is held, so a receive completing a packet waits until
        /// the batch ends.
        /// </summary>
        public void ExecuteRecvPacket()
        {
            lock (mLock)
            {
                foreach (RecvPacket rp in m_queRecvPacket)
                {
                    // The parsed enum is used only for the log text; Enum.Parse also accepts a
                    // numeric id with no named member.
                    ChatPacketIdEnum rpIdEnum = (ChatPacketIdEnum)Enum.Parse(typeof(ChatPacketIdEnum), rp.ID.ToString());
                    
                    // Packets without a registered handler are logged and dropped.
                    if (mOwner.PacketHandlerTable.GetValue(rp.ID) == null)
                    {
                        Log.Important(Log.Category.Network, string.Format("SesssionChat : Don`t have packet handler {0} : {1}",
                            rpIdEnum.ToString(), rp.PacketObject.ToString()));
                        continue;
                    }

                    mOwner.PacketHandlerTable[rp.ID](rp.PacketObject);
                }

                // Cleared after the loop so the foreach stays valid; the held lock blocks new
                // packets meanwhile.
                m_queRecvPacket.Clear();
            }
        }





        // Util
        public void SetSocketOption(bool linger, bool turnOffNagle, bool blocking)
        {
            // Disables Nagle's algorithm so small chat packets are written without delay.
            myTcpClient.NoDelay = true;
        }

        /// <summary>
        /// Builds the Windows keepalive structure: on flag, 60000 ms idle before the first probe,
        /// then a probe every 900000 ms.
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
                // Completion is reported to OnConnect; only errors raised while starting the
                // connect are caught here.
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
                myTcpClient.BeginConnect(hostName, port, OnConnect, null);
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Connect, ex);

            }
        }

        // Send by Byte Array
        public void Send(ChatPacketBase packet)
        {
            try
            {
                // Packets sent while disconnected are dropped silently.
                if (Connected == true)
                {
                    // The pooled buffer is released when this block ends, so BeginWrite is given
                    // a copy of the bytes.
                    using (var packetBuff = SocketBufferPool.Pop())
                    {
                        int ssSize = 0;

                        using (var bufferStream = new MemoryStream(packetBuff.ByteBuffer))
                        {
                            // The first 4 bytes are skipped and left for the header, written once
                            // the body size is known.
                            bufferStream.Position += 4/*Header*/;

                            using (BsonWriter bsonWriter = new BsonWriter(bufferStream))
                            {
                                mJsonSerializer.Serialize(bsonWriter, packet);
                                // The position includes the 4 skipped bytes, so a 60-byte BSON
                                // body gives ssSize 64.
                                ssSize = (int)bufferStream.Position;
                            }

                            // Frames of 8192 bytes or more are logged and not sent.
                            if (ssSize + 4/*Header*/ >= 8192)
                            {
                                // 사이즈 에러 로깅.
                                Log.Critical(Log.Category.Network, string.Format("SesssionChat : Send Packet Size({0}) is big.", ssSize + 4/*Header*/));
                                return;
                            }

                            int length = ssSize + 4/*Header*/;
                            int sendId = (int)packet.PacketId;
                            // Continuing the example, length is 64 + 4 = 68, stored in the upper
                            // 16 bits with the packet id in the lower 16.
                            int header = (length << 16) | (sendId);

                            Buffer.BlockCopy(BitConverter.GetBytes(header), 0, packetBuff.ByteBuffer, packetBuff.TailIndex, 4);

                            // The 68 bytes then copied and sent match the length in the header.
                            packetBuff.TailIndex += 4 + ssSize;

                            byte[] sendBytes = new byte[packetBuff.TailIndex];
                            Buffer.BlockCopy(packetBuff.ByteBuffer, 0, sendBytes, 0, packetBuff.TailIndex);
                            // Every chat send completes in OnSend, which calls CallBackFunc_Send
                            // on ServerMgr_Chat.
                            myTcpClient.GetStream().BeginWrite(sendBytes, 0, sendBytes.Length, OnSend, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Send, ex);
            }
        }



        // 받기 시작
        public void Recv()
        {
            // Returning here is what stops the read loop once disconnected, since OnRecv always
            // calls Recv again.
            if (Connected == false) return;

            try
            {
                     // Reads append at TailIndex and leave the last byte of the buffer unused.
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
            // The first call alone flips the flag and runs the close and OnDisconnect; repeated
            // calls, including the one through HandleSessionException below, are no-ops.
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
                    // Runs even if closing throws, so the chat disconnect callback fires once per
                    // session.
                    OnDisconnect();
                }
            }
        }



        /// <summary>
        /// False once the flag is set or the socket reports disconnected; an exception carrying
        /// Success, IOPending or WouldBlock still counts as connected.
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
                // A failed connect throws here and ends in Disconnect, so the read and the connect
                // callback run only after success.
                myTcpClient.Client.EndConnect(result);

                Recv();

                if (myTcpClient.Client != null && myTcpClient.Client.Connected == true)
                {
                    Log.Normal(Log.Category.Network, "SesssionChat : Connect to Server");
                    ServerMgr_Chat.Instance.CallBackFunc_Connect();
                    // The same reconnect-failure counter the game session resets.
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
                // When already disconnected, EndWrite is skipped but the send is still logged and
                // reported.
                if (Connected == true)
                {
                    myTcpClient.GetStream().EndWrite(result);
                }

                Log.Normal(Log.Category.Network, "SesssionChat : Send to Server");
                ServerMgr_Chat.Instance.CallBackFunc_Send();
            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Send, ex);
            }
        }

        /// <summary>
        /// Extracts every complete frame from the receive buffer, keeps any partial one for the
        /// next read, and reposts the read in finally.
        /// </summary>
        protected void OnRecv(IAsyncResult result)
        {
            try
            {
                int recvSize = 0;
                if (Connected == true)
                {
                    recvSize = myTcpClient.GetStream().EndRead(result);
                }

                // Zero bytes means the server closed the connection, or the session was already
                // disconnected before EndRead.
                if (recvSize == 0)
                {
                    ServerMgr_Chat.Instance.LastServerMessage = "Disconnected from the Server.";
                    Disconnect();
                    return;
                }

                // Hitting the buffer's length after this is treated as overflow and disconnects.
                RecvBuffer.TailIndex += recvSize;

                if (RecvBuffer.TailIndex >= RecvBuffer.ByteBuffer.Length)
                {
                    //오버플로우.
                    Log.Critical(Log.Category.Network, "SesssionChat : Recv Packet is Overflow.");
                    ServerMgr_Chat.Instance.LastServerMessage = "Recv Packet is Overflow.";
                    Disconnect();
                    return;
                }

                // ByteBuffer에 데이타가 있으면.
                while (true)
                {
                    // 최소 기본적인 사이즈는 받았는지 확인.
                    if (RecvBuffer.TailIndex - RecvBuffer.HeadIndex < 4)
                        break;

                    // The header holds the frame length, including its own 4 bytes, in the upper
                    // 16 bits and the packet id in the lower 16.
                    int header = BitConverter.ToInt32(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex);

                    int length = header >> 16;
                    int recvId = header & 0x0000ffff;

                    // A length under 4 would not cover the header, and 0 would never advance
                    // HeadIndex, so the session disconnects.
                    if (length < 4/*Header*/)
                    {
                        Log.Critical(Log.Category.Network, string.Format("SesssionChat : Recv Packet Size({0}) is invalid.", length));
                        ServerMgr_Chat.Instance.LastServerMessage = "Recv Packet Size is invalid.";
                        Disconnect();
                        return;
                    }

                    // An incomplete frame waits for more bytes; its header is reread on the next
                    // completion.
                    if (RecvBuffer.TailIndex - RecvBuffer.HeadIndex < length)
                    {

                        break;
                    }
                    JObject jTemp = null;
                    // The body is deserialized straight from the receive buffer, unencrypted.
                    using (var bufferStream = new MemoryStream(RecvBuffer.ByteBuffer,
                        RecvBuffer.HeadIndex + 4, length - 4))
                    {
                        using (BsonReader bsonReader = new BsonReader(bufferStream))
                        {
                            jTemp = mJsonSerializer.Deserialize<JObject>(bsonReader);
                        }
                    }

                    // Queues the packet for ExecuteRecvPacket rather than handling it on this
                    // thread.
                    HandlePacket(recvId, jTemp);

                    RecvBuffer.HeadIndex += length;
                    // Compacts once fewer than 8192 bytes of room remain: TailIndex 30000 in a
                    // 32768-byte buffer leaves 2767, so unread bytes move to the front.
                    if ((RecvBuffer.ByteBuffer.Length - 1 - RecvBuffer.TailIndex) < 8192)
                        ResetRecvBuffer();
                }

            }
            catch (Exception ex)
            {
                HandleSessionException(SocketAsyncOperation.Receive, ex);
            }
            finally
            {
                // Keeps the read loop alive after every completion; Recv does nothing once
                // disconnected.
                Recv();
            }
        }

        protected void OnDisconnect()
        {
            Log.Normal(Log.Category.Network, "SesssionChat : Disconnect to Server");
            ServerMgr_Chat.Instance.CallBackFunc_Disconnect();
        }


        /// <summary>
        /// Called on the socket callback thread; locking keeps the queue consistent with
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
        /// Shifts unread bytes to offset 0, so HeadIndex 1000 and TailIndex 1500 become 0 and 500.
        /// </summary>
        protected void ResetRecvBuffer()
        {
            int fillSize = RecvBuffer.TailIndex - RecvBuffer.HeadIndex;
            System.Buffer.BlockCopy(RecvBuffer.ByteBuffer, RecvBuffer.HeadIndex, RecvBuffer.ByteBuffer, 0, fillSize);
            RecvBuffer.HeadIndex = 0;
            RecvBuffer.TailIndex = fillSize;
        }

        /// <summary>
        /// Takes the socket code from the exception or its inner exception; TypeNotFound is
        /// returned when neither is a SocketException.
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
        /// Success and in-progress codes, which do not count as connection failures.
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
        /// Socket errors set ServerMgr_Chat's LastServerMessage; in-progress codes return early,
        /// and everything else, non-socket exceptions included, disconnects.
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
                        // Reset and refused share the plain disconnect message; all other socket
                        // errors get the second message.
                        ServerMgr_Chat.Instance.LastServerMessage = "Disconnected from the Server.";
                        break;
                    // 비정상 연결 종료.
                    case SocketError.ConnectionAborted:
                    case SocketError.NotConnected:
                    case SocketError.OperationAborted:
                        ServerMgr_Chat.Instance.LastServerMessage = "The connection to the server is not seamless.";
                        break;

                    // 기타에러
                    default:
                        ServerMgr_Chat.Instance.LastServerMessage = "The connection to the server is not seamless.";
                        break;

                }
            }

            Disconnect();
        }
    }
}
