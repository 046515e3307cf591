/*
 * Keeps one game-server session for the client: it picks a server address, opens and reopens the
 * connection, and tracks each packet sent with callbacks in the m_SendPackets queue until it is
 * removed. The public CallBackFunc_* methods pick callbacks off that queue and raise flags. Update
 * then runs those callbacks on later frames, with connect and disconnect callbacks throttled,
 * alongside the receive pump and the auto-reconnect timer. Reply handling depends on queue order:
 * placeholders from ConnectCallBack sit at the head and supply connect and disconnect callbacks,
 * while send callbacks are matched to entries by position. Nothing in Update runs until
 * InitConnect, started through FirstConnect or Connection, has created the session.
 */
#define CAFE_STORY

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using DS_Client_Network;
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

/// <summary>
/// Error Code 처리를 하기 위해서는 ServerMgr 을 Scene에 만들어 놔야 하는데, 현재 Title Scene 에 클라이언트용으로 만들어져 있다.
/// </summary>
[AddComponentMenu("DressupStory/Network/Server")]
public class ServerMgr : MonoBehaviour
{
    /// <summary>
    /// One queued request: the packet sent (null for a placeholder added by ConnectCallBack) and
    /// the callbacks to run when its reply, a reconnect or a disconnect is reported. AnsTargetObj
    /// and AnsTargetFunc are also used by SendPacketClearNCheck to stop coroutines on the owning
    /// components when the queue is flushed.
    /// </summary>
    public class SendPack
    {
        public DS_ServerClient.PacketBase SendPacket = null;
        //Ans 를 받는 Object 가 있을 때
        public GameObject AnsTargetObj = null;
        public System.Action<JObject> AnsTargetFunc = null;

        public delSessionCallBack SendCallBack = null;
        public delSessionCallBack ConnectCallBack = null;
        public delSessionCallBack DisconnectCallBack = null;
    }

    /// <summary>
    /// Session stage kept in ServerState. CallBackFunc_Connect defers the connect callback while it
    /// is LOGIN_WAIT, and moves it through CONNECT to LOGIN when FirstLogin is set.
    /// CallBackFunc_Disconnect sets DISCONNECT.
    /// </summary>
    public enum ServerStateType
    {
        NONE = 0,
        CONNECT,		            //최초 접속
        LOGIN_WAIT,                 //LOGIN 데이터를 받지 않았기 때문에, 나머지 패킷을 처리하지 못한다.
        LOGIN,                      // NONE -> 접속 -> 서버에서 데이터 요청(MaxTableVersion, 유저정보) 서버에서 클라이언트 에러를 검출하는 과정.
        DISCONNECT,
    };

    /// <summary>
    /// Work queued by CallBackFunc_Connect and carried out by UpdateServerMessageCallBack on the
    /// next Update, so the reconnect login is built on the frame loop rather than inside the
    /// connect callback.
    /// </summary>
    private enum PostProcessMessage
    {
        LOGIN = 0,
    }

    /// <summary>
    /// Outstanding requests in send order, with ConnectCallBack placeholders inserted at the head.
    /// Index 0 supplies the connect and disconnect callbacks, and send callbacks are matched by
    /// counting entries, so removing or reordering entries changes which callback runs. A non-empty
    /// list keeps IsWaitingReturnPacket true and stops HideConnecting from hiding the connecting
    /// UI.
    /// </summary>
    private List<SendPack> m_SendPackets = new List<SendPack>();

    /// <summary>
    /// Times in seconds. Auto-reconnect fires after more than 30 seconds disconnected with no
    /// dialog or connecting UI. The connect-failure popup fires after more than 10 seconds of
    /// connecting UI. ReConnect waits 3 seconds after asking the session to reconnect. Queued
    /// connect and disconnect callbacks run at most every 0.2 seconds.
    /// </summary>
    private const float m_ReconnectionTimeMax = 30.0f;
    private const float m_ConnectingUITimeMax = 10.0f;
    private const float m_WaitingTimeOfConnection = 3f;
    private const float m_ServerCallBackInterval = 0.2f;
    private const int m_ServeDataSize = 1000;

    /// <summary>
    /// Only one of ServerIP and HostAdress is used to connect: InitConnect uses HostAdress when it
    /// is longer than two characters, and the address setters in this class clear the other one.
    /// </summary>
    [HideInInspector]
    public string ServerIP = "203.0.113.25";
    public string HostAdress = string.Empty;
    [HideInInspector]
    public int ServerPort = 20100;

    /// <summary>
    /// Session created by InitConnect; IsConnected and Disconnect treat null as not connected.
    /// </summary>
    private User m_UserSession = null;
    public string SceneName
    {
        set;
        get;
    }
    /// <summary>
    /// This class only ever resets it to true, in PostProcess_Login and CallBackFunc_Disconnect.
    /// </summary>
    public bool IsFirstSend = true;
    /// <summary>
    /// Set by InitConnect; Update and the resume path of OnApplicationPause do nothing until it is
    /// true.
    /// </summary>
    bool m_IsInit = false;

    float m_ReconnectionTimer = 0.0f;
    float m_ConnectingUITimer = 0.0f;
    /// <summary>
    /// Time.time of the first frame the queue was seen non-empty, kept by CheckReturnPacket; zero
    /// while the queue is empty.
    /// </summary>
    float m_FirstSendTime = 0.0f;

    
    static ServerMgr m_Instance = null;
    public static ServerMgr Instance { get { return m_Instance; } }

    private List<PostProcessMessage> m_PostProcessMessage = new List<PostProcessMessage>();
    Dictionary<int, string> m_ServerErrorMessageKey = null;
    public Dictionary<int, string> GetServerErrorMessageKey() { return m_ServerErrorMessageKey; }

    private string ReturnPacketString = string.Empty;
    /// <summary>
    /// 받았으면 마지막 받은 패킷 전달함.
    /// </summary>
    public string LastServerMessage
    {
        set
        {
        }
    }

    public GameObject AnsTargetObj
    {
        get;
        set;
    }
    public Action<JObject> AnsTargetFunc
    {
        get;
        set;
    }

    public DS_ServerClient.SCPacket.LoginBonusPacket LoginBonusInfo
    {
        get;
        set;
    }

    /// <summary>
    /// True while any entry is queued, including a placeholder with no packet from ConnectCallBack.
    /// </summary>
    public bool IsWaitingReturnPacket
    {
        get { return m_SendPackets.Count > 0; }
    }
    public ServerStateType ServerState
    {
        get;
        set;
    }
    
    public bool IsTestServer
    {
        set;
        get;
    }

    bool m_FirstLogin = false;
    /// <summary>
    /// Until this is true, IsPossibleSend lets only the login, user-creation, verify,
    /// tutorial-start and machine-change packets through, and CallBackFunc_Connect queues the
    /// reconnect login only when it is true.
    /// </summary>
    public bool FirstLogin
    {
        get { return m_FirstLogin; }
        set
        {
            m_FirstLogin = value;

            // Each assignment of true runs the billing initialisation and starts the banner
            // coroutine again; assigning false does nothing more.
            if (this.m_FirstLogin)
            {
                //첫로그인의 경우 최초 구매건을 알기위해 영수증 전부 받아오도록 호출.
                BillingMgr.Instance.Init();
                IOS_InAppPurchaseManager.Instance.Init();

                StartCoroutine(BroadCastingMgr.instance.InitDailyBanner());
            }
        }
    }

    /// <summary>
    /// Chooses the server from the bypass settings or from the server table, connects, and builds
    /// the error-message key map. Example for the table path: with keys GAMESERVER0, GAMESERVER1
    /// and GAMESERVER2, nServerID is 3; a MachineId hash of -7 gives -7 % 3 = -1, made positive to
    /// 1, so GAMESERVER1 is used. The same machine id keeps choosing the same entry as long as its
    /// hash does not change.
    /// </summary>
    public void FirstConnect()
    {
        if (ResourceMgr.Instance.IsBypass)
        {
            string serverip = ResourceMgr.Instance.ByPassServerURL;
            IPAddress parsedAddress;
            // The same IPv4-or-host-name split as the table path below.
            if (serverip.Split('.').Length == 4 && IPAddress.TryParse(serverip, out parsedAddress))
            {
                ServerIP = serverip;
                HostAdress = string.Empty;
            }
            else
            {
                ServerIP = string.Empty;
                HostAdress = serverip;
            }

            ServerPort = ResourceMgr.Instance.ByPassSeverPort;
        }
        else{

            string address = "";
            // When the client's version code is not above MaxVersionCode a GAMESERVER entry is
            // chosen; otherwise the GAME_TEST entry is used.
            if (ResourceMgr.Instance.MaxVersionCode >= ResourceMgr.Instance.VersionCode)
            {
				int nServerID = 0;
                // Counts every key containing GAMESERVER; the lookup below assumes those keys run
                // from GAMESERVER0 to one less than the count.
                foreach(var item in TableDataMgr.Instance.ServerListTable)
				{
					if(item.Key.Contains("GAMESERVER"))
					{
						++nServerID;
					}
				}
				int finalUID = MachineId.GetHashCode() % nServerID;
				// C# % keeps the sign of the left operand, so a negative hash gives a remainder
				// from -(n-1) to 0; flipping the sign brings it into 0 to n-1.
				if(finalUID < 0) {
					finalUID *= -1;
				}

                address = TableDataMgr.Instance.ServerListTable["GAMESERVER" + finalUID].SERVERPATH;
                ServerPort = TableDataMgr.Instance.ServerListTable["GAMESERVER" + finalUID].PORT;
            }
            else
            {
                address = TableDataMgr.Instance.ServerListTable["GAME_TEST"].SERVERPATH;
                ServerPort = TableDataMgr.Instance.ServerListTable["GAME_TEST"].PORT;
            }

            // A dotted string with exactly four parts that parses as an address is treated as an
            // IPv4 address; anything else goes into HostAdress and is resolved by host name. Only
            // one of ServerIP and HostAdress is kept non-empty.
            IPAddress parsedAddress;
            if (address.Split('.').Length == 4 && IPAddress.TryParse(address, out parsedAddress))
            {
                //IP
                ServerIP = address;
                HostAdress = string.Empty;
            }
            else
            {
                //URL
                ServerIP = string.Empty;
                HostAdress = address;
            }
        }

        // Connection only starts the InitConnect coroutine, so the connection is not yet up when
        // this method returns.
        Connection();
        m_ServerErrorMessageKey = DSUtil.GetEnumToString(typeof(DS_ServerClient.ContentsErrorCode), "STR_CAUTION_", string.Empty);
    }

    /// <summary>
    /// Reads an address override. IPAddress.txt holds "address,port" and is used whenever it can be
    /// read. Otherwise the InitIPAdress resource holds "ip,host,port" and is used only when its
    /// first two fields together are longer than four characters, so ",,20100" is ignored.
    /// int.Parse throws FormatException on a non-numeric port.
    /// </summary>
    void LoadIPAddress()
    {
        string strIPAddress = FileUtility.readStringFromFile("IPAddress.txt", false);
        if (strIPAddress != null)
        {
            var strTemp = strIPAddress.Split(',');
            IPAddress parsedAddress;
            if (strTemp[0].Split('.').Length == 4 && IPAddress.TryParse(strTemp[0], out parsedAddress))
            {
                ServerIP = strTemp[0];
                HostAdress = string.Empty;
            }
            else
            {
                ServerIP = string.Empty;
                HostAdress = strTemp[0];
            }
            ServerPort = int.Parse(strTemp[1]);
            return;
        }

        TextAsset strText = (Resources.Load("InitIPAdress", typeof(TextAsset)) as TextAsset);
        if (strText != null)
        {
            string[] split = strText.text.Split(',');
            if (split[0].Length + split[1].Length > 4)
            {
                ServerIP = split[0];
                HostAdress = split[1];
                ServerPort = int.Parse(split[2]);
            }
        }
    }

    /// <summary>
    /// Shows an OK dialog with the UI string looked up by aStringId, passing FailConnected_Dialog
    /// as its callback.
    /// </summary>
    public void JailbreakMsg(string aStringId)
    {
        GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString(aStringId, StringTableType.UI), true, DS_ServerClient.ServerCallBackFuncs.FailConnected_Dialog);
    }

    /// <summary>
    /// Registers this component as Instance; a later Awake on another ServerMgr replaces it.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
        SceneName = this.gameObject.name;
        IOSDeviceToken = "0";

        LoginBonusInfo = null;
    }

    public long UserUniqueId
    {
        get;
        set;
    }

    public string ServiceId
    {
        get;
        set;
    }

    public string IOSDeviceToken
    {
        get;
        set;
    }

    string m_MachineId = string.Empty;
    /// <summary>
    /// Asks Bridge_Android once and caches the answer. An empty answer is not cached, so the bridge
    /// is asked again on the next read. FirstConnect hashes this value to pick a server, and
    /// PostProcess_Login sends it.
    /// </summary>
    public string MachineId
    {
        get
        {
            if (m_MachineId != string.Empty)
            {
                return m_MachineId;
            }

            m_MachineId = Bridge_Android.Instance.GetMacAdress();
            return m_MachineId;
        }
    }

    public void SetServerFullData(DS_ServerClient.UserFullData p_UserFullData)
    {
        this.UserUniqueId = p_UserFullData.Id;
    }

    string m_BeforeConnectionFileName = "BeforeConnectionInfo";

    /// <summary>
    /// Stores the server index as text in BeforeConnectionInfo; LoadBeforeConnectionInfo reads it
    /// back for the RECONNECT login packet.
    /// </summary>
    public void SaveBeforeConnectionInfo(int connectionIP)
    {
        string content = connectionIP.ToString();

        FileUtility.writeStringToFile(content, m_BeforeConnectionFileName, true);
    }

    /// <summary>
    /// Returns 0 when the file cannot be read; Convert.ToInt32 throws FormatException if the stored
    /// text is not a number.
    /// </summary>
    public int LoadBeforeConnectionInfo()
    {
        string content = FileUtility.readStringFromFile(m_BeforeConnectionFileName, true);
        if (content == null)
        {
            return 0;
        }

        return Convert.ToInt32(content);
    }

    /// <summary>
    /// Pausing drops the connection; resuming flushes the queue, which may show the server-error
    /// dialog, and then reconnects. Nothing happens without a session, or while a store purchase is
    /// in progress.
    /// </summary>
    private void OnApplicationPause(bool p_IsPause)
    {
        if (m_UserSession == null || m_UserSession.MySession == null)
            return;

        //구글 바이어블링 팝업시 IsPause 이 활성화 되어 처리중인 결제를 처리하지 못하도록 week up 폐기.
        if (BillingMgr.Instance.IsProgress() || IOS_InAppPurchaseManager.Instance.IsProcess())
        {
            return;
        }

        if (p_IsPause)
        {
            if (m_UserSession.MySession != null)
            {
                m_UserSession.MySession.Disconnect();
            }
        }
        else
        {
            if (m_IsInit == false)
            {
                return;
            }

            // The queue is cleared before the placeholder below is inserted, so the placeholder
            // survives and sits at index 0 when the connect callbacks look for it.
            SendPacketClearNCheck();

            //모든건 화면이 꺼진 상태에서 접속이 끊어진듯.
            Bridge_Android.Instance.CheckRooting();

            Log.Normal(Log.Category.General, string.Format("Try Reconnect {0}  {1}", m_UserSession, m_UserSession.MySession.Connected));
            if (m_UserSession != null && m_UserSession.MySession.Connected == false)
            {
                // A placeholder is put at the queue head so the reconnect result reaches
                // SuccessInitConnected_Callback on success and FailInitConnected_Callback on failure.
                ConnectCallBack(null, DS_ServerClient.ServerCallBackFuncs.SuccessInitConnected_Callback, DS_ServerClient.ServerCallBackFuncs.FailInitConnected_Callback);
                Reconnection();
            }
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

	public bool IsConnected
	{
		get {
			if (m_UserSession == null || m_UserSession.MySession == null)
			{
				return false;
			}
			return m_UserSession.MySession.Connected;
		}
	}

    /// <summary>
    /// Order per frame: reconnect timers, then deferred callbacks, then received packets, then
    /// queue timing. Flags raised after UpdateServerMessageCallBack in a frame are acted on in the
    /// next frame.
    /// </summary>
    void Update()
    {
        if (m_IsInit == false)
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
    /// Only counts while disconnected. The reconnect timer advances only while no dialog and no
    /// connecting UI is shown. The connecting-UI timer advances while the connecting UI is shown
    /// and resets only after it fires. Reconnection and the connect callbacks also reset
    /// m_ReconnectionTimer, which restarts the 30-second wait.
    /// </summary>
    void UpdateAutoReConnection()
    {
        //접속 끊어진 경우 
        if (IsConnected == false)
        {
            if (GALRALIX.UI.IsShowDialog() == false && GALRALIX.UI.IsShowConnecting() == false)
            {
                m_ReconnectionTimer += Time.deltaTime;

                //AutoReConnection.
                if (m_ReconnectionTimer > m_ReconnectionTimeMax)
                {
                    m_ReconnectionTimer = 0.0f;
                    StartCoroutine(ReConnect());
                }
            }
            else if (GALRALIX.UI.IsShowConnecting())
            {
                m_ConnectingUITimer += Time.deltaTime;
                if (m_ConnectingUITimer > m_ConnectingUITimeMax)
                {
                    //시간내로 connecting 이 끝나지 않으면 접속 에러 팝업 출력.
                    DS_ServerClient.ServerCallBackFuncs.FailConnected_Callback();
                    m_ConnectingUITimer = 0.0f;
                }
            }

        }
    }

    /// <summary>
    /// State handed from the CallBackFunc_* methods to UpdateServerMessageCallBack: the chosen
    /// callbacks, a flag per kind saying it is due, and how many non-return and return entries have
    /// been matched since the last send dispatch.
    /// </summary>
    float m_ServerCallBackTimer = 0.0f;
    delSessionCallBack m_ConnectCallBack = null;
    delSessionCallBack m_SendCallBack = null;
    delSessionCallBack m_DisconnectCallBack = null;
    bool m_bCallConnectCallBack = false;
    bool m_bCallSendCallBack = false;
    int m_CallSendCallBackCount = 0;
    int m_CallSendCallBackCount_Return = 0;
    bool m_bCallDisconnectCallBack = false;

    /// <summary>
    /// Send callbacks run on every call and reset both match counters, so the next
    /// CallBackFunc_Send or CallBackFunc_Return starts again from the first matching entry. Connect
    /// and disconnect callbacks run at most once per 0.2 seconds: with the last run at Time.time
    /// 5.0, nothing runs before 5.2. A due disconnect callback runs only while disconnected, and a
    /// due connect callback only while connected.
    /// </summary>
    void UpdateServerMessageCallBack()
    {
        // Connect 보다 Login이 빠르게 오는 경우 패킷 처리 후 실시 하도록 
        if (m_PostProcessMessage.Count > 0)
        {
            // Only the first message's kind is acted on, then the whole list is cleared, so
            // several LOGIN entries added before one Update send a single login packet.
            PostProcessMessage tempMessage = m_PostProcessMessage[0];

            switch (tempMessage)
            {
                case PostProcessMessage.LOGIN:
                    PostProcess_Login();
                    break;
                default:
                    break;
            }

            m_PostProcessMessage.Clear();
        }

        if (m_bCallSendCallBack)
        {
            if (m_SendCallBack != null)
            {
                // m_SendCallBack may hold several callbacks chained with +=; they run in the order
                // they were matched.
                m_SendCallBack();
            }

            m_bCallSendCallBack = false;
            m_CallSendCallBackCount = 0;
            m_CallSendCallBackCount_Return = 0;
            m_SendCallBack = null;
        }
        if (m_ServerCallBackTimer + m_ServerCallBackInterval > Time.time)
        {
            return;
        }

        m_ServerCallBackTimer = Time.time;
        if (IsConnected == false)
        {
            if (m_bCallDisconnectCallBack)
            {
                if (m_DisconnectCallBack != null)
                {
                    m_DisconnectCallBack();
                }
                m_bCallDisconnectCallBack = false;
            }

            return;
        }

        if (m_bCallConnectCallBack)
        {
            if (m_ConnectCallBack != null)
            {
                m_ConnectCallBack();
            }

            m_bCallConnectCallBack = false;
        }
    }

    /// <summary>
    /// Keeps m_FirstSendTime at the first frame the queue was non-empty, and moves it to the
    /// current time while a dialog is shown, so time spent under a dialog is not counted.
    /// </summary>
    void CheckReturnPacket()
    {
        if (m_SendPackets.Count == 0)
        {
            m_FirstSendTime = 0.0f;
            return;
        }

        if (m_FirstSendTime == 0.0f)
        {
            m_FirstSendTime = Time.time;
        }

        if (GALRALIX.UI.IsShowDialog())
        {
            m_FirstSendTime = Time.time;
        }
    }
    
    /// <summary>
    /// Flushes the queue. An error dialog is shown once if any queued ReturnPacket other than the
    /// login, mail-list, accept-friend-list and friend-list requests is still waiting. Then
    /// coroutines are stopped on every component of each AnsTargetObj and on the MonoBehaviour that
    /// is the Target of each AnsTargetFunc. This also ends a coroutine Send overload running on
    /// such a component, and every other coroutine on those components stops as well.
    /// </summary>
    void SendPacketClearNCheck()
    {
        if (m_SendPackets.Count == 0)
        {
            GALRALIX.UI.ShowConnecting(false);

            return;
        }

        bool bServerError = false;
        // Entries with no packet, and packets that are not ReturnPacket, never raise the error
        // dialog.
        foreach (var itor in m_SendPackets)
        {
            if (itor.SendPacket == null)
            {
                continue;
            }

            var returnPacket = itor.SendPacket as DS_ServerClient.ReturnPacket;
            if (returnPacket == null)
            {
                continue;
            }

            //로그인에서 넘어가긴 전이지만, 패킷을 전송했다면 왠지 이상한 상황에 처했을 가능성이 높다고 생각한다.
			if (itor.SendPacket.PacketId == DS_ServerClient.PacketIdEnum.CS_LoginId ||
				itor.SendPacket.PacketId == DS_ServerClient.PacketIdEnum.CS_GetMailListId ||
				itor.SendPacket.PacketId == DS_ServerClient.PacketIdEnum.CS_AcceptFriendListReqId ||
				itor.SendPacket.PacketId == DS_ServerClient.PacketIdEnum.CS_FriendListReqId
                )
            {
                continue;
            }
            //시작이 아닌게 있으면 바로 팝업
            Log.Normal(Log.Category.Network, string.Format("SendPacketClearNCheck : {0} ", itor.SendPacket.PacketId.ToString()));
            bServerError = true;
                break;
        }

        if (bServerError)
        {
            string msg = DSUtil.OutputString("STR_SCRIPT_SEVER_SERVERERROR", StringTableType.UI);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg, true, null);
            UITitle.m_buttonenable = 0.0f;
        }

        foreach (var itor in m_SendPackets)
        {
            //코루틴으로 때우는 부분을 처리하지 못했던 경우-_-a 튜토리얼에서 주로 쓰인다.
            if (itor.AnsTargetObj != null)
            {
                MonoBehaviour[] mbList = itor.AnsTargetObj.transform.GetComponents<MonoBehaviour>();
                foreach (MonoBehaviour mb in mbList)
                {
                    mb.StopAllCoroutines();
                }
            }
            //람다식으로 이루어진 부분에서 코루틴이 진행되고 있었다면 여기서 처리해줌.
            if (itor.AnsTargetFunc != null)
            {
                // Only a delegate whose Target is a MonoBehaviour is handled; a static method has
                // a null Target and is skipped.
                MonoBehaviour mbClass = itor.AnsTargetFunc.Target as MonoBehaviour;
                if (mbClass != null)
                {
                    mbClass.StopAllCoroutines();
                }
            }
        }
        m_SendPackets.Clear();
        GALRALIX.UI.ShowConnecting(false);
    }

    /// <summary>
    /// Sends without queuing and without the IsPossibleSend check, so no callbacks are matched and
    /// nothing is resent after a reconnect.
    /// </summary>
    public void Send(DS_ServerClient.PacketBase packet)
    {
        if (packet != null)
        {
            _SendBase(packet);
        }
    }

    /// <summary>
    /// A rejected packet is dropped without any callback. The entry is added before sending so the
    /// reply callbacks can find it. It stays queued while disconnected, so CallBackFunc_ConnectBase
    /// can send it again.
    /// </summary>
    public void Send(DS_ServerClient.PacketBase packet,
                    delSessionCallBack p_SendCallBack,
                    delSessionCallBack p_ConnectCallBack,
                    delSessionCallBack p_DisConnectCallBack)
    {
        
        if (IsPossibleSend(packet.PacketId) == false)
        {
            return;
        }

        //패킷 넣어 놓기.
        SendPack newSend = new SendPack();
        newSend.SendPacket = packet;

        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Add(newSend);

        if (packet != null)
        {
            _SendBase(packet);
        }
    }

    /// <summary>
    /// Inserts a placeholder with no packet at the head. CallBackFunc_Connect,
    /// CallBackFunc_Reconnect and CallBackFunc_Disconnect read their callbacks from index 0, so the
    /// newest placeholder supplies them; CallBackFunc_Send also counts it as a non-return entry.
    /// </summary>
    public void ConnectCallBack(delSessionCallBack p_SendCallBack,
                    delSessionCallBack p_ConnectCallBack,
                    delSessionCallBack p_DisConnectCallBack)
    {
        //패킷 넣어 놓기.
        SendPack newSend = new SendPack();
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Insert(0, newSend);
    }

    /// <summary>
    /// Same as the callback-only overload, and also stores p_TargetObj so that a queue flush stops
    /// coroutines on its components.
    /// </summary>
    public void Send(DS_ServerClient.PacketBase packet, 
                    GameObject p_TargetObj,
                    delSessionCallBack p_SendCallBack, 
                    delSessionCallBack p_ConnectCallBack, 
                    delSessionCallBack p_DisConnectCallBack)
    {
        if (IsPossibleSend(packet.PacketId) == false)
        {
            return;
        }

        //패킷 넣어 놓기.
        SendPack newSend = new SendPack();
        newSend.SendPacket = packet;
        newSend.AnsTargetObj = p_TargetObj;
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Add(newSend);

        if (packet != null)
        {
            _SendBase(packet);
        }
    }
    
    /// <summary>
    /// Because this is an iterator, nothing is checked, queued or sent until the caller starts it,
    /// for example with StartCoroutine. Within this class, ans is used only to find a MonoBehaviour
    /// whose coroutines a flush stops.
    /// </summary>
    public IEnumerator Send(DS_ServerClient.PacketBase packet,
                            System.Action<JObject> ans,
                            delSessionCallBack p_SendCallBack,
                            delSessionCallBack p_ConnectCallBack,
                            delSessionCallBack p_DisConnectCallBack)
    {
        if (IsPossibleSend(packet.PacketId) == false)
        {
            yield break;
        }

        //패킷 넣어 놓기.
        SendPack newSend = new SendPack();
        newSend.SendPacket = packet;
        newSend.AnsTargetFunc = ans;
        newSend.SendCallBack = p_SendCallBack;
        newSend.ConnectCallBack = p_ConnectCallBack;
        newSend.DisconnectCallBack = p_DisConnectCallBack;

        m_SendPackets.Add(newSend);

        if (packet != null)
        {
            _SendBase(packet);
        }

        // Waits until this packet's own reply has been handled and its entry left the queue; a
        // reply to another packet does not end the wait.
        while (m_SendPackets.Contains(newSend))
        {
            yield return null;
        }
    }

    /// <summary>
    /// Before FirstLogin is true only the five listed packet ids pass; afterwards every packet
    /// does.
    /// </summary>
    private bool IsPossibleSend(DS_ServerClient.PacketIdEnum p_SendPacket)
    {
        if (m_FirstLogin == false)
        {
            switch (p_SendPacket)
            {
                case DS_ServerClient.PacketIdEnum.CS_LoginId:
                case DS_ServerClient.PacketIdEnum.CS_MakeUserAnsId:
                case DS_ServerClient.PacketIdEnum.CS_VerifyDataReqId:
                case DS_ServerClient.PacketIdEnum.CS_StartTutorialReqId:
                case DS_ServerClient.PacketIdEnum.CS_ChangeMachineReqId:
                    {
                        return true;
                    }
                default:
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// When disconnected the packet is not sent; a reconnect is started instead, and only queued
    /// packets are sent again later through CallBackFunc_ConnectBase. Each actual send shows the
    /// connecting UI, which SendPacketClearNCheck and HideConnecting hide.
    /// </summary>
    void _SendBase(DS_ServerClient.PacketBase packet)
    {
        if (IsConnected == false)
        {
            Reconnection();
        }
        else
        {
            Log.Normal(Log.Category.Network, string.Format("Send Packet : {0} ", packet.PacketId.ToString()));
            GALRALIX.UI.ShowConnecting(true);
            m_UserSession.MySession.Send(packet);

            Log.Normal(Log.Category.General, "Finished Send.");
        }

    }

    #region Connection
    public void Connection()
    {
        StartCoroutine(InitConnect());
    }

    /// <summary>
    /// Does nothing while connected. Resetting the timer keeps the automatic 30-second reconnect
    /// from firing right after this attempt.
    /// </summary>
    public void Reconnection()
    {
        if (IsConnected)
        {
            return;
        }

        m_ReconnectionTimer = 0.0f;
        StartCoroutine(ReConnect());
    }

    /// <summary>
    /// Replaces any previous session and queues the first placeholder, whose callbacks handle the
    /// first connection result. It then connects by host name when HostAdress is longer than two
    /// characters, otherwise by ServerIP; IPAddress.Parse throws FormatException if ServerIP is not
    /// an address. m_IsInit is set as soon as ConnectTo returns, which enables Update.
    /// </summary>
    IEnumerator InitConnect()
    {
        m_UserSession = new User();
        GALRALIX.UI.ShowConnecting(true);

        ConnectCallBack(null, DS_ServerClient.ServerCallBackFuncs.SuccessInitConnected_Callback, DS_ServerClient.ServerCallBackFuncs.FailInitConnected_Callback);

        if (HostAdress.Length > 2)
        {
            m_UserSession.ConnectTo(HostAdress, ServerPort);
        }
        else
        {
            var ep = new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort);
            m_UserSession.ConnectTo(ep);
        }

        m_IsInit = true;
        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Needs the session created by InitConnect. The 3-second wait only delays the end of this
    /// coroutine.
    /// </summary>
    IEnumerator ReConnect()
    {
        if (IsConnected == false)
        {
            m_UserSession.Reconnect();
        }

        yield return new WaitForSeconds(m_WaitingTimeOfConnection);
    }

    /// <summary>
    /// Builds the RECONNECT login packet with the machine id, the server index saved by
    /// SaveBeforeConnectionInfo (0 if none), the version, the push registration id and the push
    /// option. Packet encryption is turned on only when the ENCRYPTEDCOMMUNICATION config value is
    /// exactly true or TRUE; other spellings such as True leave it off.
    /// </summary>
    void PostProcess_Login()
    {
        var packet = new DS_ServerClient.CSPacket.LoginPacket();

        packet.MachineId = Instance.MachineId;
        packet.LoginType = DS_ServerClient.LoginType.RECONNECT;
        packet.ServerIP = Instance.LoadBeforeConnectionInfo();
        packet.Version = ResourceMgr.Instance.GetVersion();
        packet.DeviceId = Bridge_Android.Instance.GetGCMRegId();
        packet.IsIos = false;
        packet.IsPushOn = OptionData.Instance.push;
        
        Instance.IsUsePacketEncrypt = false;
        Instance.IsFirstSend = true;
		if(DSTableDB.SharedConfig.rowsByNAME["ENCRYPTEDCOMMUNICATION"].STRINGVALUE == "true" || DSTableDB.SharedConfig.rowsByNAME["ENCRYPTEDCOMMUNICATION"].STRINGVALUE == "TRUE") 
		{
            Instance.IsUsePacketEncrypt = true;
        }


        Log.Normal(Log.Category.Network, string.Format("Send Packet : {0} ", packet.PacketId.ToString()));
        GALRALIX.Server.Send(packet, null);
        GALRALIX.UI.ShowConnecting(true);

        Log.Normal(Log.Category.General, "Finished Reconnectpacket Send.");
    }
    #endregion


    #region 패킷 체크
    /// <summary>
    /// Matches a queued entry by the id of the packet that was sent.
    /// </summary>
    static private bool CheckPacket(SendPack p_SendPack, DS_ServerClient.PacketIdEnum p_RecivePacket)
    {
        if (p_SendPack.SendPacket != null &&
            p_SendPack.SendPacket.PacketId == p_RecivePacket)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Matches a queued ReturnPacket by the reply id it waits for; other packets and placeholders
    /// never match.
    /// </summary>
    static private bool CheckReturnpacket(SendPack p_SendPack, DS_ServerClient.PacketIdEnum p_RecivePacket)
    {
        var returnPacket = p_SendPack.SendPacket as DS_ServerClient.ReturnPacket;
        if (returnPacket == null)
        {
            return false;
        }

        if (returnPacket.ReceivePacketId == p_RecivePacket)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first queued entry, in queue order, whose ReturnPacket waits for p_RecivePacket,
    /// or null; the entry stays in the queue.
    /// </summary>
    public SendPack IsReturnPacket(DS_ServerClient.PacketIdEnum p_RecivePacket)
    {
        var findPack =
            m_SendPackets.Find
            (tempPacket =>
                CheckReturnpacket(tempPacket, p_RecivePacket)
             );

        if (findPack != null)
        {
            return findPack;
        }
        return null;
    }
    #endregion


    #region CallBackFunction
    /// <summary>
    /// Sends every queued packet again in queue order and skips placeholders; while still
    /// disconnected, each one calls Reconnection instead.
    /// </summary>
    public void CallBackFunc_ConnectBase()
    {
        foreach (var itor in m_SendPackets)
        {
            if (itor.SendPacket != null)
            {
                _SendBase(itor.SendPacket);
            }
        }
    }


    /// <summary>
    /// Login 패킷에서만
    /// </summary>
    public void CallBackFunc_Connect()
    {
        // In LOGIN_WAIT, or when FirstLogin is not yet true, the connect callback at the queue
        // head is marked due and runs from UpdateServerMessageCallBack once connected. When
        // FirstLogin is true, the state passes through CONNECT to LOGIN and a LOGIN message is
        // queued, so the next Update sends the RECONNECT login packet instead.
        if (ServerState == ServerStateType.LOGIN_WAIT)
        {
            //아직 로그인이 덜 됬으면 유보
            m_bCallConnectCallBack = true;

            if (m_SendPackets.Count > 0)
            {
                m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
            }

            m_ReconnectionTimer = 0.0f;
		}
		else
		{
			ServerState = ServerStateType.CONNECT;
			if (m_FirstLogin) 
			{
				//최초 진입 시엔 PostProcess 에서 시퀀스 처리 후 이어 나간다.
				m_PostProcessMessage.Add
				(
					PostProcessMessage.LOGIN
					);
				ServerState = ServerStateType.LOGIN;
			}
			else
			{
				//접속 끊어졌다 자동 시도
				m_bCallConnectCallBack = true;

				if (m_SendPackets.Count > 0)
				{
					m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
				}

				m_ReconnectionTimer = 0.0f;
			}
		}
    }

	/// <summary>
	/// Reciver 단에서 호출하는 재접속 CallBack
	/// </summary>
    public void CallBackFunc_Reconnect()
    {
        // Marks the queue head's connect callback due, restarts the auto-reconnect wait and hides
        // the connecting UI.
        m_bCallConnectCallBack = true;
        if (m_SendPackets.Count > 0)
        {
            m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
        }

        m_ReconnectionTimer = 0.0f;
        GALRALIX.UI.ShowConnecting(false);
    }

    /// <summary>
    /// Matches one reported reply to a queued ReturnPacket by position: the Nth ReturnPacket entry,
    /// where N is how many have been matched since the last dispatch. Example: with [placeholder,
    /// ReturnPacket A, plain B, ReturnPacket C], the first call picks A and the second picks C, and
    /// both callbacks are chained for the next UpdateServerMessageCallBack. Entries are not removed
    /// here, and the send flag is raised even when nothing matches.
    /// </summary>
    public void CallBackFunc_Return()
    {
		m_bCallSendCallBack = true;
        SendPack temp = null;
        int index = 0;

        foreach (var itor in m_SendPackets)
        {
            if (itor.SendPacket is DS_ServerClient.ReturnPacket)
            {
                if (index == m_CallSendCallBackCount_Return)
                {
                    temp = itor;
                    break;
                }
                ++index;
            }
        }

        if (temp != null)
        {
            m_bCallSendCallBack = true;
            if (temp.SendCallBack != null)
            {
                m_SendCallBack += temp.SendCallBack;
            }

            ++m_CallSendCallBackCount_Return;
        }
    }

    /// <summary>
    /// Uses the same positional matching over entries that are not ReturnPacket. Entries with no
    /// packet count too, because null is not a ReturnPacket: with [placeholder, plain B], the first
    /// call picks the placeholder and the second picks B. With an empty queue the flag is still
    /// raised, so the dispatch and counter reset still happen.
    /// </summary>
    public void CallBackFunc_Send()
    {
        Log.Normal(Log.Category.General, string.Format("CallBackFunc_Send::ServerState( {0} )", ServerState.ToString()));

        SendPack temp = null;
        int index = 0;
        foreach (var itor in m_SendPackets)
        {
            if (itor.SendPacket is DS_ServerClient.ReturnPacket == false)
            {
                if (index == m_CallSendCallBackCount)
                {
                    temp = itor;
                    break;
                }
                ++index;
            }
        }

        //패킷을 찾았거나 perf_none은 패킷도 없이 콜백만 하는 경우도 있기 때문에 예외 처리
        if (temp != null)
        {
            m_bCallSendCallBack = true;
            if (temp.SendCallBack != null)
            {
                m_SendCallBack += temp.SendCallBack;
            }

            ++m_CallSendCallBackCount;
        }
		//버튼으로 인한 패킷이 아닌경우 temp는 null 일 수 있음
        else if (m_SendPackets.Count == 0)
        {
            m_bCallSendCallBack = true;
        }
		//Connect시 다시한번 전달해 줄 Send가 있는 경우
        else if (m_SendPackets[0].SendPacket == null)
        {
            // Reached only when every non-return entry has already been matched this round and the
            // head is a placeholder. Its send callback is chained again, so with only
            // [placeholder] queued, a second call adds the same callback a second time.
            m_bCallSendCallBack = true;
            if (m_SendPackets[0].SendCallBack != null)
            {
                m_SendCallBack += m_SendPackets[0].SendCallBack;
            }
        }
    }

    /// <summary>
    /// Marks the queue head's disconnect callback due; it runs from UpdateServerMessageCallBack
    /// only while still disconnected. With an empty queue, the previously chosen disconnect
    /// callback is kept and runs again.
    /// </summary>
    public void CallBackFunc_Disconnect()
    {
        m_bCallDisconnectCallBack = true;
        IsFirstSend = true;

        if (m_SendPackets.Count > 0)
        {
            m_DisconnectCallBack = m_SendPackets[0].DisconnectCallBack;
        }

        // 세션의 종료 상태를 돌려 놓는다.
        ServerState = ServerStateType.DISCONNECT;
    }
    #endregion

    /// <summary>
    /// Out-of-range indexes are ignored. Removing an entry shifts the positions that
    /// CallBackFunc_Send and CallBackFunc_Return count from.
    /// </summary>
    public void RemovePacket(int p_Index)
    {
        if (m_SendPackets.Count > p_Index
            && p_Index >= 0)
        {
            m_SendPackets.RemoveAt(p_Index);
        }
    }

    /// <summary>
    /// Goes through the full flush, including the possible server-error dialog and the coroutine
    /// stops.
    /// </summary>
    public void RemovePacketAll()
    {
        SendPacketClearNCheck();
    }

    /// <summary>
    /// Removes the first entry whose sent packet has this id. Returns true whenever the queue was
    /// non-empty, even if no entry matched and nothing was removed.
    /// </summary>
    public bool RemovePacket(DS_ServerClient.PacketIdEnum p_PacketIdEnum)
    {
        if (m_SendPackets.Count > 0)
        {
            var findPacket =
                m_SendPackets.Find
                (SendPack =>
                    CheckPacket(SendPack, p_PacketIdEnum)
                 );

            m_SendPackets.Remove(findPacket);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the message in an OK dialog with FailConnected_Dialog as its callback.
    /// </summary>
    public void CallServerException(string p_ExpectionMessage)
    {
        //일단 true 팝업이 뜬다.
        GALRALIX.UI.ShowDialog(UIDialog.Type.OK, p_ExpectionMessage, true, DS_ServerClient.ServerCallBackFuncs.FailConnected_Dialog);
    }

    /// <summary>
    /// Leaves the connecting UI up while any entry, including a placeholder, is still queued.
    /// </summary>
    public void HideConnecting()
    {
        //통신중이 아니라고 생각될 때.
        if (m_SendPackets.Count == 0)
        {
            GALRALIX.UI.ShowConnecting(false);
        }
    }

    private string m_Command;
    /// <summary>
    /// Sends p_Command as an admin command packet and keeps the last command in m_Command.
    /// </summary>
    private void OnCommand(string p_Command)
    {
        m_Command = p_Command;

        var packet = new DS_ServerClient.CSPacket.AdminCommandPacket();
        packet.Command = m_Command;
        GALRALIX.Server.Send(packet, null);
    }
    
    /// <summary>
    /// Set by PostProcess_Login from the ENCRYPTEDCOMMUNICATION config value before each reconnect
    /// login.
    /// </summary>
    public bool IsUsePacketEncrypt
    {
        get;
        set;
    }
}
