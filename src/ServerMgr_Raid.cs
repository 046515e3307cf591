/*
 * Keeps one socket session to the raid server, tracks sent packets until the server acknowledges
 * them, and turns network callbacks into game callbacks run from Update. Callers use the Send
 * overloads, which append a SendPack to m_SendPackets and pass the packet to _SendBase. When the
 * socket is down, _SendBase starts Connection and parks the packet in the static reserved queue.
 * The CallBackFunc_* methods only set flags and pick delegates from the packs; Update later
 * invokes them, runs received packets and expires stale packs. Update does nothing until
 * InitConnect or a resume sets m_IsInit, and nothing while IsServerException is set.
 */
using GALRALIX;
using DS_Chat;
using DS_Client_Network;
using DS_Collection;
using DS_ServerClient;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using UnityEngine;

public class ServerMgr_Raid : MonoBehaviour
{
    /// <summary>
    /// One pending request: the packet, plus the delegates to run when it is acknowledged, when the
    /// session connects and when it drops. A pack with a null SendPacket carries only connection
    /// callbacks.
    /// </summary>
    public class SendPack
    {
        public RaidPacketBase SendPacket;

        public GameObject AnsTargetObj;
        public System.Action<JObject> AnsTargetFunc;

        public delSessionCallBack SendCallBack;
        public delSessionCallBack ConnectCallBack;
        public delSessionCallBack DisconnectCallBack;
    }

    /// <summary>
    /// Reconnect attempts come more than 3 seconds apart, and the connecting UI gets more than 10
    /// seconds before the failure callback runs.
    /// </summary>
    private const float m_ReconnectionTimeMax = 3f;
    private const float m_ConnectingUITimeMax = 10f;

    private const float m_WaitingTimeOfConnection = 3f;
    /// <summary>
    /// Seconds before unanswered packs are dropped, and the minimum gap between connect/disconnect
    /// callback checks; both are multiplied by Time.timeScale where used.
    /// </summary>
    private const float m_ReturnWaitingTime = 15f;
    private const float m_ServerCallBackInterval = 0.2f;

    private User_Raid m_UserSession = null;
    private static ServerMgr_Raid m_Instance = null;

    private bool m_IsInit = false;
    private float m_ReconnectionTimer = 0.0f; //3초마다 접속 시도
    private float m_ConnectingUITimer = 0.0f; //로딩UI 유지 시간 (이 시간 내에 접속 못하면 로딩 UI를 닫습니다. 자동으로 재접속은 시도합니다.)

    public string ServerIP = "203.0.113.20";
    private string HostAdress = string.Empty;
    private int ServerPort = 20600;
    /// <summary>
    /// Time.time when the oldest pending pack began waiting; 0 means nothing is being timed.
    /// </summary>
    private float m_FirstSendTime = 0f;

    /// <summary>
    /// SendPack 필드로 구성된 리스트.
    /// </summary>
    private List<ServerMgr_Raid.SendPack> m_SendPackets = new List<ServerMgr_Raid.SendPack>(); 

    /// <summary>
    /// True while the coroutine Send overload is waiting for an acknowledgement.
    /// </summary>
    private bool m_bSendWaitting = false;

    private delSessionCallBack m_ConnectCallBack = null;
    private delSessionCallBack m_SendCallBack = null;
    private delSessionCallBack m_DisconnectCallBack = null;
    /// <summary>
    /// Set by the CallBackFunc_* methods and consumed by UpdateServerMessageCallBack, which calls
    /// the matching delegate once and clears the flag.
    /// </summary>
    private bool m_bCallConnectCallBack = false;
    private bool m_bCallDisconnectCallBack = false;

    private List<PostProcessMessage> m_PostProcessMessage = new List<PostProcessMessage>();
    enum PostProcessMessage
    {
        LOGIN = 0,
    }

    public enum ServerStateType
    {
        NONE = 0,
        CONNECT,
        LOGIN_WAIT,
        LOGIN,
        DISCONNECT
    }

    public bool IsFirstSend = true;

    private float m_ServerCallBackTimer = 0.0f;
    /// <summary>
    /// Blocks overlapping InitConnect coroutines; cleared one second after a connection attempt
    /// starts.
    /// </summary>
    bool m_tryingconnect = false;
    bool FirstSettingUrl = false;

    /// <summary>
    /// Static, so packets parked while disconnected are shared by every instance and outlive it;
    /// only SendAllReservedPacket dequeues them.
    /// </summary>
    static Queue<RaidPacketBase> m_reservedpackets = new Queue<RaidPacketBase>(); 

    /// <summary>
    /// The last instance to awaken becomes Instance.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
        IsServerException = false;

        HostAdress = "raid-server.example";
    }

    public static ServerMgr_Raid Instance { get { return m_Instance; } }
    public bool IsServerException { get; set; }
    public string LastServerMessage { get; set; }
    public GameObject AnsTargetObj { get; set; }
    public System.Action<JObject> AnsTargetFunc { get; set; }
    public ServerStateType ServerState { get; set; }

    /// <summary>
    /// 접속해 있는지 체크
    /// </summary>
    public bool IsConnected
    {
        get
        {
            if (m_UserSession == null || m_UserSession.MySession == null)
            {
                return false;
            }
            return m_UserSession.MySession.Connected;
        }
    }

    /// <summary>
    /// Pausing drops the socket and stops Update; resuming discards pending packs without calling
    /// their callbacks and lets Update reconnect.
    /// </summary>
    void OnApplicationPause(bool p_IsPause)
    {
        if (m_UserSession == null || m_UserSession.MySession == null)
        {
            return;
        }

        if (p_IsPause == true)
        {
            m_UserSession.MySession.Disconnect();
            m_IsInit = false;
        }
        else
        {
            SendPacketClearNCheck();
            m_IsInit = true;
        }
    }

    public void Disconnect()
    {
        if (m_UserSession == null)
        {
            return;
        }

        if (m_UserSession.MySession == null)
        {
            return;
        }

        m_UserSession.MySession.Disconnect();
    }

    /// <summary>
    /// Per frame: reconnect if needed, fire scheduled callbacks, process received packets, then
    /// time out unanswered packs.
    /// </summary>
    void Update()
    {
        if (m_IsInit == false)
        {
            return;
        }

        if (this.IsServerException == true)
        {
            return;
        }

        UpdateAutoReConnection();

        UpdateServerMessageCallBack();

        if (m_UserSession != null)
        {
            m_UserSession.MySession.ExecuteRecvPacket();
        }

        CheckReturnPacket();
    }

    /// <summary>
    /// Acts only while the main ServerMgr is connected and this session is not.
    /// </summary>
    private void UpdateAutoReConnection()
    {
        if (ServerMgr.Instance.IsConnected == true && this.IsConnected == false)
        {
            if (GALRALIX.UI.IsShowDialog() == false && GALRALIX.UI.IsShowConnecting() == false)
            {
                // The timer advances only while no dialog or connecting UI is shown, so an attempt
                // comes about every 3 seconds of such idle time.
                m_ReconnectionTimer += Time.deltaTime;
                if (m_ReconnectionTimer > m_ReconnectionTimeMax)
                {
                    m_ReconnectionTimer = 0.0f;

                    //런치 서버에 접속된 상태에서 다시 재접속 시도
                    Connection();
                }
            }
            else
            {
                if (GALRALIX.UI.IsShowConnecting() == true)
                {
                    // While the connecting UI is up, reconnect attempts pause; after more than 10
                    // seconds the failure callback runs and the timer restarts.
                    m_ConnectingUITimer += Time.deltaTime;

                    if (m_ConnectingUITimer > m_ConnectingUITimeMax)
                    {
                        ServerCallBackFuncs.FailConnected_Callback();
                        m_ConnectingUITimer = 0.0f;
                    }
                }
            }
        }
    }

    private void UpdateServerMessageCallBack()
    {
        // Post-process messages are discarded each frame without being handled.
        if (m_PostProcessMessage.Count > 0)
        {
            m_PostProcessMessage.RemoveAt(0);
        }
        m_PostProcessMessage.Clear();

        // The send callback is not throttled and runs on the first Update after an ack. All acks
        // gathered since the last run are combined in m_SendCallBack, and the counter restarts at
        // 0 so the next ack matches index 0 again.
        if(m_bCallSendCallBack == true)
        {
            if (m_SendCallBack != null)
            {
                m_SendCallBack();
            }
            m_bCallSendCallBack = false;
            m_CallSendCallBackCount = 0;
            m_SendCallBack = null;
        }

        // Time.time moves at timeScale, so scaling the interval keeps checks about 0.2 real
        // seconds apart; at timeScale 2 the gate is 0.4 seconds of game time.
        if (m_ServerCallBackTimer + (m_ServerCallBackInterval * Time.timeScale) > Time.time)
        { 
            return;
        }

        m_ServerCallBackTimer = Time.time;

        // While disconnected only the disconnect callback can fire; a pending connect flag waits
        // until the session reports connected.
        if (IsConnected == false)
        {
            if (m_bCallDisconnectCallBack == true)
            {
                if (m_DisconnectCallBack != null)
                {
                    m_DisconnectCallBack();
                }
                m_bCallDisconnectCallBack = false;
            }
            return;
        }
        if (m_bCallConnectCallBack == true)
        {
            if (m_ConnectCallBack != null)
            {
                m_ConnectCallBack();
            }
            m_bCallConnectCallBack = false;
        }
    }


    /// <summary>
    /// Send()를 했는데 응답이 오지 않았을때 처리.
    /// </summary>
    void CheckReturnPacket()
    {
        // With nothing pending the timer resets, so the next pack starts a fresh wait.
        if (m_SendPackets.Count == 0)
        {
            m_FirstSendTime = 0.0f;
            return;
        }

        if (m_FirstSendTime == 0.0f)
        {
            m_FirstSendTime = Time.time;
        }
		
		// An open dialog keeps restarting the wait, so the timeout counts only time with no dialog
		// shown.
		if (GALRALIX.UI.IsShowDialog() == true)
		{
			m_FirstSendTime = Time.time;
		}

        // The timeout is scaled: at timeScale 2, 15s becomes 30s, and at timeScale 0 it does not
        // fire. Expiry drops all entries and releases any waiting Send coroutine.
        if(Time.timeScale > 0f && m_ReturnWaitingTime * Time.timeScale + m_FirstSendTime <= Time.time)
        {
            m_bSendWaitting = false;
            SendPacketClearNCheck();
        }

		// Twenty or more pending packs are dropped and the socket is closed; a connect-only pack
		// with the initial connect callbacks is then queued at the front for the next connection.
		if (m_SendPackets.Count >= 20)
        {
            m_bSendWaitting = false;
            SendPacketClearNCheck();
            m_UserSession.MySession.Disconnect();
            if (m_SendPackets.Count == 0 || m_SendPackets[0].SendPacket != null)
            {
                ConnectCallBack(null, User_Raid.SuccessInitConnected_Callback_Raid, User_Raid.FailInitConnected_Callback_Raid);
            }            
        }
    }

    /// <summary>
    /// Logs the id of the first pack that carries a packet, then drops every pack without calling
    /// its callbacks.
    /// </summary>
    void SendPacketClearNCheck()
    {
        foreach (SendPack Pack in m_SendPackets)
        {
            if (Pack.SendPacket == null)
            {
                continue;
            }

            Log.Normal(Log.Category.Network, string.Format("SesssionRaid : SendPacketClearNCheck : {0} ", Pack.SendPacket.PacketId.ToString()));
            break;
        }
        m_SendPackets.Clear();
    }

    /// <summary>
    /// 보낼 패킷이 없을때는 연결 확인용으로만 사용
    /// </summary>
    /// <param name="packet"></param>
    public void Send(RaidPacketBase packet)
    {
        // Sends without adding a SendPack, so no callback matching or timeout applies.
        if (packet == null)
        {
            return;
        }
        this._SendBase(packet);
    }

    /// <summary>
    /// Appends the pack so CallBackFunc_Send can match a later ack to it by position, then sends.
    /// </summary>
    public void Send(RaidPacketBase packet, delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
    {
        if (IsPossibleSend(packet.PacketId) == false)
        {
            return;
        }

        SendPack newSend = new SendPack();
        newSend.SendPacket = packet;
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Add(newSend);

        if (packet == null)
        {
            return;
        }
        this._SendBase(packet);
    }

    /// <summary>
    /// Inserts a packet-less pack at index 0, where CallBackFunc_Connect, CallBackFunc_Reconnect
    /// and CallBackFunc_Disconnect take their delegates; CheckPacket never matches it.
    /// </summary>
    public void ConnectCallBack(delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
    {
        SendPack newSend = new SendPack();
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Insert(0 ,newSend);
    }

    /// <summary>
    /// Same as the callback overload, but also records a target object on the pack.
    /// </summary>
    public void Send(RaidPacketBase packet, GameObject p_TargetObj, delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
    {
        if (IsPossibleSend(packet.PacketId) == false)
        {
            return;
        }

        SendPack newSend = new SendPack();
        newSend.SendPacket = packet;
        newSend.AnsTargetObj = p_TargetObj;
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Add(newSend);

        if (packet == null)
        {
            return;
        }

        this._SendBase(packet);
    }

    /// <summary>
    /// Only runs when iterated, for example by StartCoroutine. In this class m_bSendWaitting is
    /// cleared by an ack in CallBackFunc_Send or by the timeout and overflow paths in CheckReturnPacket.
    /// </summary>
    public IEnumerator Send(RaidPacketBase packet, System.Action<JObject> ans, delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
    {
        if (IsPossibleSend(packet.PacketId) == false)
        {
            yield break;
        }

        SendPack newSend = new SendPack();
        newSend.SendPacket = packet;
        newSend.AnsTargetFunc = ans;
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Add(newSend);

        if (packet == null)
        {
            yield break;
        }

        // Set before sending: the ack in CallBackFunc_Send can come inside _SendBase when the write
        // completes at once.
        this.m_bSendWaitting = true;
        this._SendBase(packet);

        while (this.m_bSendWaitting == true)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Every packet id is allowed.
    /// </summary>
    bool IsPossibleSend(RaidPacketIdEnum p_SendPacket)
    {
        return true;
    }

    /// <summary>
    /// Drains the reserved queue in order while connected, passing each packet back through
    /// _SendBase, which applies its connection and first-send checks again.
    /// </summary>
    public void SendAllReservedPacket()
    {
        while(IsConnected && m_reservedpackets.Count > 0)
        {
            RaidPacketBase packet = m_reservedpackets.Dequeue();
            _SendBase(packet);
        }
    }

    private void _SendBase(RaidPacketBase packet)
    {
        // A packet is held back when the socket is down, or when IsFirstSend is set and it is not
        // the login packet. For example, after CallBackFunc_Disconnect sets IsFirstSend, a
        // non-login packet is reserved, while a CS_LoginId packet goes out directly once
        // connected.
        if (this.IsConnected == false || (IsFirstSend && packet.PacketId != RaidPacketIdEnum.CS_LoginId))
        {
            //재접속 시도
            this.Connection();
            // NONE packets start a connection but are not reserved.
            if (packet.PacketId != RaidPacketIdEnum.NONE)
            {
                m_reservedpackets.Enqueue(packet);
            }
        }
        else
        {
            this.m_UserSession.MySession.Send(packet);
            Log.Normal(Log.Category.General, "SesssionRaid : Finished Send.");
        }
    }

    /// <summary>
    /// 접속
    /// </summary>
    public void Connection()
    {
        // Returns at once if already connected or if InitConnect is still running.
        if (IsConnected == true)
        {
            return;
        }

        if (m_tryingconnect)
        {
            return;
        }

        m_tryingconnect = true;
        StartCoroutine(InitConnect());
    }

    private IEnumerator InitConnect()
    {
        // Resolves the server address from either the bypass setting or the server list table.
        if (FirstSettingUrl == false)
        {
            if (ResourceMgr.Instance.IsBypass == true)
            {
                string ByPassRaidURL = ResourceMgr.Instance.ByPassRaidURL;
				string[] split = ByPassRaidURL.Split('.');
				IPAddress ParsedIP;
				if (split.Length == 4 && IPAddress.TryParse(ByPassRaidURL, out ParsedIP))
                {
                    ServerIP = ByPassRaidURL;
					HostAdress = string.Empty;
                }
                else
                {
                    ServerIP = string.Empty;
                    HostAdress = ByPassRaidURL;
                }
                ServerPort = ResourceMgr.Instance.ByPassRaidPort;
            }
            else
            {
                string ServerURL;

                // The RAID entry is used while MaxVersionCode is at least VersionCode, otherwise
                // RAID_TEST.
                if (ResourceMgr.Instance.MaxVersionCode >= ResourceMgr.Instance.VersionCode)
                {
                    ServerURL = TableDataMgr.Instance.ServerListTable["RAID"].SERVERPATH;
                    ServerPort = TableDataMgr.Instance.ServerListTable["RAID"].PORT;
                }
                else
                {
                    ServerURL = TableDataMgr.Instance.ServerListTable["RAID_TEST"].SERVERPATH;
                    ServerPort = TableDataMgr.Instance.ServerListTable["RAID_TEST"].PORT;
                }
                string[] split = ServerURL.Split('.');
                IPAddress ParsedIP;
                if (split.Length == 4 && IPAddress.TryParse(ServerURL, out ParsedIP))
                {
                    ServerIP = ServerURL;
                    HostAdress = string.Empty;
                }
                else
                {
                    ServerIP = string.Empty;
                    HostAdress = ServerURL;
                }
            }
        }
        // Each attempt replaces the session object with a new User_Raid.
        m_UserSession = new User_Raid();

        // Puts the initial connect/fail callbacks at the front, where the connect and disconnect
        // handlers pick them up.
        ConnectCallBack(null, User_Raid.SuccessInitConnected_Callback_Raid, User_Raid.FailInitConnected_Callback_Raid);

        // A host name longer than two characters wins; otherwise ServerIP is parsed as an IP
        // address.
        if (HostAdress.Length > 2)
        {
            m_UserSession.ConnectTo(HostAdress, ServerPort);
        }
        else
        {
            IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort);
            m_UserSession.ConnectTo(ep);
        }
        // Enables Update, which drives reconnects and packet processing from here on.
        m_IsInit = true;
        // Keeps m_tryingconnect set for one second, so Connection calls in that window do nothing.
        yield return new WaitForSeconds(1f);
        m_tryingconnect = false;
    }

    /// <summary>
    /// Matches a pack by packet id; connect-only packs never match.
    /// </summary>
    static bool CheckPacket(SendPack p_SendPack, RaidPacketIdEnum p_RecivePacket)
    {
        if (p_SendPack.SendPacket != null)
        {
            if (p_SendPack.SendPacket.PacketId == p_RecivePacket)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resends each pending pack's packet, leaving the packs in the list so later acks still line
    /// up with their callbacks.
    /// </summary>
    public void CallBackFunc_ConnectBase()
    {
        foreach (var Pack in m_SendPackets)
        {
            if (Pack.SendPacket != null)
            {
                _SendBase(Pack.SendPacket);
            }
        }
    }

    public void CallBackFunc_Connect()
    {
        // In LOGIN_WAIT, the first pack's connect callback is scheduled for the next throttled
        // check in Update.
        if (ServerState == ServerStateType.LOGIN_WAIT)
        {
            m_bCallConnectCallBack = true;
            if (m_SendPackets.Count > 0)
            {
                m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
            }
            m_ReconnectionTimer = 0.0f;            
        }
        else
        {
            // Otherwise the state becomes CONNECT; if the session reports not connected, it moves
            // to LOGIN and queues a login message instead of scheduling the connect callback.
            ServerState = ServerStateType.CONNECT;
            if (IsConnected == false)
            {
                m_PostProcessMessage.Add(PostProcessMessage.LOGIN); 
                ServerState = ServerStateType.LOGIN;                            
            }
            else
            {
                m_bCallConnectCallBack = true;
                if (m_SendPackets.Count > 0)
                {
                    m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
                }
                m_ReconnectionTimer = 0.0f;
            }
        }
    }

    public void CallBackFunc_Reconnect()
    {
        // Schedules the first pack's connect callback, resets the reconnect timer and hides the
        // connecting UI.
        m_bCallConnectCallBack = true;
        if (m_SendPackets.Count > 0)
        {
            m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
        }
        m_ReconnectionTimer = 0.0f;
        GALRALIX.UI.ShowConnecting(false);
    }

    /// <summary>
    /// Counts acks since the send callback last ran, and is also the index of the pack the next ack
    /// belongs to.
    /// </summary>
    bool m_bCallSendCallBack = false;
    int m_CallSendCallBackCount = 0;
    public void CallBackFunc_Send()
    {
        Log.Normal(Log.Category.General, string.Format("SesssionRaid : CallBackFunc_Send::ServerState( {0} )", ServerState.ToString()));
        m_bSendWaitting = false;
        SendPack RetUserdCallBack = null;
        int CurFindPackCount = 0;
        // Picks the pack at index m_CallSendCallBackCount; e.g. with packs A and B pending and two
        // acks before the next Update, the first ack adds A's callback, the second adds B's, and
        // Update then runs both once.
        foreach(var Packit in m_SendPackets)
        {
            if(CurFindPackCount == m_CallSendCallBackCount)
            {
                RetUserdCallBack = Packit;
                break;
            }
            ++CurFindPackCount;
        }

        if(RetUserdCallBack != null)
        {
            m_bCallSendCallBack = true;
            if(RetUserdCallBack.SendCallBack != null)
            {
                m_SendCallBack += RetUserdCallBack.SendCallBack;
            }
            ++m_CallSendCallBackCount;
        }
        else if (m_SendPackets.Count == 0)
        {
            // With more acks than packs, an empty list still flags the send callback without
            // adding a delegate.
            m_bCallSendCallBack = true;
        }
        else if (m_SendPackets[0].SendPacket == null)
        {
            // Otherwise a connect-only pack at index 0 contributes its send callback.
            m_bCallSendCallBack = true;
            if (m_SendPackets[0].SendCallBack != null)
            {
                m_SendCallBack += m_SendPackets[0].SendCallBack;
            }
        }
    }

    /// <summary>
    /// Schedules the first pack's disconnect callback and sets IsFirstSend, so that after
    /// reconnecting _SendBase reserves every packet except login.
    /// </summary>
    public void CallBackFunc_Disconnect()
    {
        m_bCallDisconnectCallBack = true;

        IsFirstSend = true;
        if (m_SendPackets.Count > 0)
        {
            m_DisconnectCallBack = m_SendPackets[0].DisconnectCallBack;
        }
        ServerState = ServerStateType.DISCONNECT;
    }

    public void RemovePacket(int p_Index)
    {
        // Out-of-range indexes are ignored.
        if (m_SendPackets.Count > p_Index && p_Index >= 0)
        {
            m_SendPackets.RemoveAt(p_Index);
        }
    }

    public void RemovePacketAll()
    {
        SendPacketClearNCheck();
    }

    /// <summary>
    /// Removes the first pack carrying this packet id; returns true whenever the list is non-empty,
    /// even if no pack matched.
    /// </summary>
    public bool RemovePacket(RaidPacketIdEnum p_PacketIdEnum)
    {
        if (m_SendPackets.Count > 0)
        {
            SendPack RetSendPack = m_SendPackets.Find((SendPack SendPack) => { return CheckPacket(SendPack, p_PacketIdEnum); });
            m_SendPackets.Remove(RetSendPack);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 세션 에러
    /// </summary>
    /// <param name="p_ExpectionMessage"></param>
    public void CallServerException(string p_ExpectionMessage)
    {
        // Sets IsServerException, which stops Update from doing any network work, and shows an OK
        // dialog handled by ServerCallBackFuncs.FailConnected_Dialog.
        IsServerException = true;

        GALRALIX.UI.ShowDialog(UIDialog.Type.OK, p_ExpectionMessage, true, ServerCallBackFuncs.FailConnected_Dialog);
    }

    /// <summary>
    /// Hides the connecting UI only when no packs are pending.
    /// </summary>
    public void HideConnecting()
    {
        if (m_SendPackets.Count == 0)
        {
            GALRALIX.UI.ShowConnecting(false);
        }
    }
}
