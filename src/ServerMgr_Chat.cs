/*
 * Keeps one chat-server socket session as a Unity singleton. InitConnect reads the endpoint from
 * the server table and connects. The Send overloads queue a SendPack record and transmit at once
 * when connected, and Update pumps received packets and checks that queue for timeouts and
 * overflow. The CallBackFunc_* methods only set flags and pick delegates, mostly from the head of
 * m_SendPackets. UpdateServerMessageCallBack invokes them later from Update, with the connect and
 * disconnect callbacks throttled by a timer.
 */
using System;
using System.Net;
using DS_ServerClient;
using DS_Client_Network;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ServerMgr_Chat : MonoBehaviour
{
	private const float m_ReconnectionTimeMax = 30f;
	private const float m_ConnectingUITimeMax = 10f;
	private const float m_WaitingTimeOfConnection = 3f;
	private const float m_ReturnWaitingTime = 15f;
	private const float m_ServerCallBackInterval = 0.2f;

	/// <summary>
	/// Replaced by a new User_Chat on every InitConnect and null before the first one, so
	/// IsConnected and Disconnect check it first.
	/// </summary>
	private User_Chat m_UserSession;
	/// <summary>
	/// Gates Update. It is set once a connection attempt has been issued or the app resumes, and
	/// cleared on pause.
	/// </summary>
	private bool m_IsInit = false;

	/// <summary>
	/// Time the current non-empty queue started waiting for replies; 0 means no wait has started
	/// yet.
	/// </summary>
	private float m_FirstSendTime;
	private bool m_bSendWaitting = false;

	private float m_ServerCallBackTimer;

#region Event Callback Func
	private bool FirstSettingUrl = false;

	private delSessionCallBack m_ConnectCallBack;
	private delSessionCallBack m_SendCallBack;
	private delSessionCallBack m_DisconnectCallBack;

	/// <summary>
	/// Set by the CallBackFunc_* handlers and consumed, then cleared, in
	/// UpdateServerMessageCallBack.
	/// </summary>
	private bool m_bCallConnectCallBack = false;
	private bool m_bCallSendCallBack = false;
	/// <summary>
	/// Index into m_SendPackets of the entry whose send callback the next send acknowledgement will
	/// take; reset to 0 when the combined send callback fires.
	/// </summary>
	private int m_CallSendCallBackCount = 0;
	private bool m_bCallDisconnectCallBack = false;
#endregion

#region variables
	private string ServerIP = string.Empty;
	private string HostAdress = string.Empty;
	private int ServerPort = 20500;

	/// <summary>
	/// Pending requests in send order. An entry with a null SendPacket is a callback-only record
	/// added by ConnectCallBack.
	/// </summary>
	private List<SendPack> m_SendPackets = new List<SendPack>();
	private List<PostProcessMessage> m_PostProcessMessage = new List<PostProcessMessage>();

	public class SendPack
	{
		public ChatPacketBase SendPacket;
		public GameObject AnsTargetObj;
		public Action<JObject> AnsTargetFunc;
		public delSessionCallBack SendCallBack;
		public delSessionCallBack ConnectCallBack;
		public delSessionCallBack DisconnectCallBack;
	}

	private enum PostProcessMessage
	{
		LOGIN = 0,
	}

	public enum ServerStateType
	{
		NONE = 0,
		CONNECT = 1,
		LOGIN_WAIT = 2,
		LOGIN = 3,
		DISCONNECT = 4,
	}
#endregion

#region Instance Func
	/// <summary>
	/// Assigned in Awake, so the most recently awakened component is the one Instance returns.
	/// </summary>
	static ServerMgr_Chat m_Instance = null;
	
	public static ServerMgr_Chat Instance
	{
		get
		{
			return m_Instance;
		}
	}
#endregion
#region Properties.

	public bool IsServerException { get; set; }

	public string LastServerMessage { get; set; }

	public GameObject AnsTargetObj { get; set; }


	public Action<JObject> AnsTargetFunc { get; set; }

	public ServerStateType ServerState { get; set; }

	public bool IsConnected
	{
		get
		{
			if (m_UserSession == null || m_UserSession.MySession == null)
				return false;

			return m_UserSession.MySession.Connected;
		}
	}
#endregion

	void Awake()
	{
		m_Instance = this;

		IsServerException = false;

		HostAdress = "chat.server.example";
		ServerIP = "203.0.113.20";

		ChatChannelId = null;
		ChatObjectName = null;
		IsChatConnectionFrist = false;
	}

	/// <summary>
	/// Pausing drops the socket and stops Update. Resuming empties the queue, which may raise the
	/// server-error dialog, and reconnects only if a chat window was left open.
	/// </summary>
	private void OnApplicationPause(bool p_IsPause)
	{
		if (m_UserSession == null ||
			m_UserSession.MySession == null)
			return;

		if(p_IsPause)
		{
			m_UserSession.MySession.Disconnect();
			m_IsInit = false;
		}
		else
		{
			SendPacketClearNCheck();
			
			if(IsOpenedChatWindow())
			{
				ConnectionStart(null);
			}
			
			m_IsInit = true;
		}
	}

	public void Disconnect()
	{
		if(m_UserSession == null)
			return;

		if(m_UserSession.MySession == null)
			return;

		m_UserSession.MySession.Disconnect();
	}

	/// <summary>
	/// Callbacks are dispatched before new packets are received, and the timeout check runs last on
	/// the queue as it stands after receiving.
	/// </summary>
	private void Update ()
	{
		if(m_IsInit == false)
			return;

		if(IsServerException)
			return;
			
		UpdateServerMessageCallBack();
		
		if(m_UserSession != null)
			m_UserSession.MySession.ExecuteRecvPacket();
		
		CheckReturnPacket();
	}

	private void UpdateServerMessageCallBack()
	{
		if(m_PostProcessMessage.Count > 0)
		{
			PostProcessMessage msg = m_PostProcessMessage[0];
			switch(msg)
			{
				case PostProcessMessage.LOGIN:
					break;
			}

			m_PostProcessMessage.RemoveAt(0);
		}

		m_PostProcessMessage.Clear();

		// The send callback is not throttled. It fires on the first frame after it is flagged and
		// may combine the callbacks of several queue entries added by CallBackFunc_Send.
		if(m_bCallSendCallBack)
		{
			if(m_SendCallBack != null)
				m_SendCallBack();

			m_bCallSendCallBack = false;
			m_CallSendCallBackCount = 0;

			m_SendCallBack = null;
		}

		// Throttle window is 0.2 s scaled by Time.timeScale. At timeScale 1 the rest runs at most
		// every 0.2 s, at 0.5 every 0.1 s, and at 0 every frame.
		if(m_ServerCallBackTimer + (m_ServerCallBackInterval * Time.timeScale) > Time.time)
			return;
		
		m_ServerCallBackTimer = Time.time;

		// While disconnected, only the disconnect callback is considered; a pending connect flag
		// waits until the session reports connected.
		if(IsConnected == false)
		{
			if(m_bCallDisconnectCallBack)
			{
				if(m_DisconnectCallBack != null)
					m_DisconnectCallBack();

				m_bCallDisconnectCallBack = false;
			}
			return;
		}

		if(m_bCallConnectCallBack)
		{
			if(m_ConnectCallBack != null)
				m_ConnectCallBack();

			m_bCallConnectCallBack = false;
		}
	}

	private void CheckReturnPacket()
	{
		if(m_SendPackets.Count == 0)
		{
			m_FirstSendTime = 0;
			m_bSendWaitting = false;
			return;
		}

		if(m_FirstSendTime == 0)
			m_FirstSendTime = Time.time;

		if (GALRALIX.UI.IsShowDialog())
			m_FirstSendTime = Time.time;		

		// Timeout is 15 s times Time.timeScale from the first queued send, e.g. first send at 100
		// s with timeScale 1 expires at 115 s. While a dialog is shown the start is pushed forward
		// each frame, so the timeout never fires behind a dialog. At timeScale 0 it does not fire.
		float BoundaryTime = (m_ReturnWaitingTime * Time.timeScale) + m_FirstSendTime;
		if(Time.timeScale > 0f && BoundaryTime <= Time.time)
		{
			// Received Packet isn't returned in Regular Time.
			m_bSendWaitting = false;
			SendPacketClearNCheck();
		}

		// At 20 or more queued entries the queue is emptied and the socket dropped. A fresh
		// callback-only record is then queued so the chat success and failure handlers run on the
		// next connect or disconnect.
		if(m_SendPackets.Count >= 20)
		{
			// Mass Recieved Packet
			m_bSendWaitting = false;
			SendPacketClearNCheck();

			m_UserSession.MySession.Disconnect();

			if(m_SendPackets.Count == 0 || m_SendPackets[0].SendPacket != null)
			{
				ConnectCallBack(null, User_Chat.SuccessInitConnected_Callback_Chat, User_Chat.FailInitConnected_Callback_Chat);
			}
		}
	}

	/// <summary>
	/// Shows the server-error dialog if any queued packet is something other than BASE, a chat
	/// message or a channel change (a pending login, for example). The queue is then emptied either
	/// way.
	/// </summary>
	private void SendPacketClearNCheck()
	{
		bool SendPacketExceptionCheck = false;

		foreach(SendPack val in m_SendPackets)
		{
			if(val.SendPacket == null)
				continue;
			
			if(val.SendPacket.PacketId == ChatPacketIdEnum.BASE
			|| val.SendPacket.PacketId == ChatPacketIdEnum.CS_SendMessageId
			|| val.SendPacket.PacketId == ChatPacketIdEnum.CS_ChangeChannelId)
				continue;

			Log.Normal(Log.Category.Network, string.Format("SesssionChat : SendPacketClearNCheck : {0} ", val.SendPacket.PacketId.ToString()));

			SendPacketExceptionCheck = true;
			break;
		}

		if(SendPacketExceptionCheck)
		{
			string exceptionMessage = DSUtil.OutputString("STR_SCRIPT_SEVER_SERVERERROR", StringTableType.UI);
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, exceptionMessage, true, null);
		}

		m_SendPackets.Clear();
	}
#region Packet Send
	/// <summary>
	/// Bypasses the queue: no callbacks and no timeout tracking, and the packet is dropped without
	/// notice when not connected.
	/// </summary>
	public void Send(ChatPacketBase packet)
	{
		if (packet == null)
			return;
		
		_SendBase(packet);
	}

	/// <summary>
	/// Only login, chat-message and channel-change IDs pass IsPossibleSend. When not connected the
	/// entry stays queued and CallBackFunc_ConnectBase sends it once the connection is up.
	/// </summary>
	public void Send(ChatPacketBase packet, delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
	{
		if(IsPossibleSend(packet.PacketId) == false)
			return;

		SendPack newSend = new SendPack();
		newSend.SendPacket = packet;

		newSend.SendCallBack = p_SendCallBack;
		newSend.ConnectCallBack = p_ConnectCallBack;
		newSend.DisconnectCallBack = p_DisConnectCallBack;
		
		m_SendPackets.Add(newSend);

		if (packet == null)
			return;
		
		_SendBase(packet);
	}

	/// <summary>
	/// Inserting at index 0 makes these delegates the ones CallBackFunc_Connect, _Reconnect and
	/// _Disconnect read from the queue head.
	/// </summary>
	public void ConnectCallBack(delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
	{
		SendPack newSend = new SendPack();

		newSend.SendCallBack = p_SendCallBack;
		newSend.ConnectCallBack = p_ConnectCallBack;
		newSend.DisconnectCallBack = p_DisConnectCallBack;
		
		m_SendPackets.Insert(0, newSend);
	}

	public void Send(ChatPacketBase packet, GameObject p_TargetObj, delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
	{
		if(IsPossibleSend(packet.PacketId) == false)
			return;

		SendPack newSend = new SendPack();

		newSend.SendPacket = packet;
		newSend.AnsTargetObj = p_TargetObj;

		newSend.SendCallBack = p_SendCallBack;
		newSend.ConnectCallBack = p_ConnectCallBack;
		newSend.DisconnectCallBack = p_DisConnectCallBack;
		
		m_SendPackets.Add(newSend);

		if (packet == null)
			return;

		_SendBase(packet);
	}

	/// <summary>
	/// Coroutine form that stores a reply handler in AnsTargetFunc and then yields until the send
	/// wait is released.
	/// </summary>
	public IEnumerator Send(ChatPacketBase packet, Action<JObject> ans, delSessionCallBack p_SendCallBack, delSessionCallBack p_ConnectCallBack, delSessionCallBack p_DisConnectCallBack)
	{
		if(IsPossibleSend(packet.PacketId) == false)
			yield break;

		SendPack newSend = new SendPack();

		newSend.SendPacket = packet;
		newSend.AnsTargetFunc = ans;

		newSend.SendCallBack = p_SendCallBack;
		newSend.ConnectCallBack = p_ConnectCallBack;
		newSend.DisconnectCallBack = p_DisConnectCallBack;
		
		m_SendPackets.Add(newSend);

		if (packet != null)
			_SendBase(packet);

		// The coroutine spins until CheckReturnPacket clears this flag on an empty queue, a
		// timeout or an overflow.
		m_bSendWaitting = true;
		while (m_bSendWaitting)
			yield return null;
	}

	private bool IsPossibleSend(ChatPacketIdEnum p_SendPacket)
	{
		switch(p_SendPacket)
		{
		case ChatPacketIdEnum.CS_LoginId:
		case ChatPacketIdEnum.CS_SendMessageId:
		case ChatPacketIdEnum.CS_ChangeChannelId:
			return true;
		default:
			break;
		}

		return false;
	}

	/// <summary>
	/// Drops the packet when not connected; queued entries remain for CallBackFunc_ConnectBase to
	/// resend.
	/// </summary>
	private void _SendBase(ChatPacketBase packet)
	{
		if(IsConnected == false)
		{
			return;
		}

		m_UserSession.MySession.Send(packet);
		Log.Normal(Log.Category.General, "SesssionChat : Finished Send.");
	}
#endregion

	public void Connection()
	{
		StartCoroutine(InitConnect());
	}

	/// <summary>
	/// The endpoint is resolved from the CHATTING table row only on the first call. Each call
	/// creates a new session and puts a callback-only record at the queue head.
	/// </summary>
	private IEnumerator InitConnect()
	{
		if(FirstSettingUrl == false)
		{
			string ServerURL = TableDataMgr.Instance.ServerListTable["CHATTING"].SERVERPATH;
			
			// A value with exactly four dot-separated parts that parses as an address is treated
			// as an IPv4 address; anything else is used as a host name.
			IPAddress parsedAddress;
			if(ServerURL.Split('.').Length == 4 && IPAddress.TryParse(ServerURL, out parsedAddress))
			{
				ServerIP = ServerURL;
				HostAdress = string.Empty;
			}
			else
			{
				ServerIP = string.Empty;
				HostAdress = ServerURL;
			}
			
			ServerPort = TableDataMgr.Instance.ServerListTable["CHATTING"].PORT;
			FirstSettingUrl = true;
		}

		m_UserSession = new User_Chat();

		ConnectCallBack(null, User_Chat.SuccessInitConnected_Callback_Chat, User_Chat.FailInitConnected_Callback_Chat);

		// A host name longer than two characters is used for a name-based connect; otherwise
		// ServerIP is parsed into an endpoint.
		if(HostAdress.Length > 2)
			m_UserSession.ConnectTo(HostAdress, ServerPort);
		else
			m_UserSession.ConnectTo(new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort));

		// Set as soon as the connect is issued, not when it completes, so Update starts polling
		// the new session at once.
		m_IsInit = true;

		yield return new WaitForSeconds (1.0f);
	}

	private static bool CheckPacket(SendPack p_SendPack, ChatPacketIdEnum p_RecivePacket)
	{
		if(p_SendPack.SendPacket != null && p_SendPack.SendPacket.PacketId == p_RecivePacket)
			return true;

		return false;
	}

	#region CallBack Func
	/// <summary>
	/// Sends every queued packet in queue order, including ones already transmitted before, and
	/// skips callback-only records.
	/// </summary>
	public void CallBackFunc_ConnectBase()
	{
		foreach(SendPack val in m_SendPackets)
		{
			if(val.SendPacket != null)
				_SendBase(val.SendPacket);
		}
	}

	/// <summary>
	/// In LOGIN_WAIT it only schedules the head entry's connect callback. Otherwise the state
	/// becomes CONNECT. If the session still reports not connected, a LOGIN post-process message is
	/// queued and the state moves to LOGIN; if connected, the head's connect callback is scheduled.
	/// </summary>
	public void CallBackFunc_Connect()
	{
		if(ServerState == ServerStateType.LOGIN_WAIT)
		{
			m_bCallConnectCallBack = true;

			if(m_SendPackets.Count > 0)
				m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
		}
		else
		{
			ServerState = ServerStateType.CONNECT;

			if(IsConnected == false)
			{
				m_PostProcessMessage.Add(PostProcessMessage.LOGIN);
				ServerState = ServerStateType.LOGIN;
			}
			else
			{
				m_bCallConnectCallBack = true;

				if(m_SendPackets.Count > 0)
					m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
			}

			return;
		}
	}
	
	public void CallBackFunc_Reconnect()
	{
		m_bCallConnectCallBack = true;

		if(m_SendPackets.Count > 0)
			m_ConnectCallBack = m_SendPackets[0].ConnectCallBack;
		
		GALRALIX.UI.ShowConnecting(false);
	}

	/// <summary>
	/// Pairs each send acknowledgement with the entry at m_CallSendCallBackCount. For example, with
	/// three queued entries and two acknowledgements before the next Update, the callbacks of
	/// entries 0 and 1 are combined. Once the counter passes the end, the head's callback is used
	/// only if the head is a callback-only record.
	/// </summary>
	public void CallBackFunc_Send()
	{
		Log.Normal(Log.Category.General, string.Format("SesssionChat : CallBackFunc_Send::ServerState( {0} )", ServerState.ToString()));

		SendPack temp = null;
		int index = 0;
		foreach (SendPack p_SendPack in m_SendPackets)
		{
			if(index == m_CallSendCallBackCount)
			{
				temp = p_SendPack;
				break;
			}
			index ++;
		}
		if(temp != null)
		{
			m_bCallSendCallBack = true;
			if(temp.SendCallBack != null)
				m_SendCallBack += temp.SendCallBack;
			m_CallSendCallBackCount ++;
		}
		else if(m_SendPackets.Count == 0)
		{
			m_bCallSendCallBack = true;
		}
		else if(m_SendPackets[0].SendPacket == null)
		{
			m_bCallSendCallBack = true;
			if(m_SendPackets[0].SendCallBack != null)
				m_SendCallBack += m_SendPackets[0].SendCallBack;
		}
	}

	/// <summary>
	/// The head entry's disconnect callback is chosen now but runs on the next throttled tick in
	/// which the session reports not connected.
	/// </summary>
	public void CallBackFunc_Disconnect()
	{
		m_bCallDisconnectCallBack = true;

		if(m_SendPackets.Count > 0)
			m_DisconnectCallBack = m_SendPackets[0].DisconnectCallBack;

		ServerState = ServerStateType.DISCONNECT;
	}
#endregion

	#region Remove Packet
	/// <summary>
	/// Out-of-range indexes are ignored.
	/// </summary>
	public void RemovePacket(int p_Index)
	{
		if(m_SendPackets.Count > p_Index && p_Index >= 0)
			m_SendPackets.RemoveAt(p_Index);
	}

	public void RemovePacketAll()
	{
		SendPacketClearNCheck();
	}

	/// <summary>
	/// Removes the first entry whose packet has this ID; callback-only records never match.
	/// </summary>
	public bool RemovePacket(ChatPacketIdEnum p_PacketIdEnum)
	{
		if(m_SendPackets.Count > 0)
		{
			SendPack RemovePack = m_SendPackets.Find((SendPack SendPack) => {return CheckPacket(SendPack, p_PacketIdEnum);});
			m_SendPackets.Remove(RemovePack);
			return true;
		}

		return false;
	}
	#endregion
#region Server Relative Func
	/// <summary>
	/// Stops Update from pumping packets until IsServerException is reset, and shows the message
	/// with the connection-failure dialog handler.
	/// </summary>
	public void CallServerException(string p_ExpectionMessage)
	{
		IsServerException = true;
		GALRALIX.UI.ShowDialog(UIDialog.Type.OK, p_ExpectionMessage, true, ServerCallBackFuncs.FailConnected_Dialog);
	}
#endregion
#region UI Relative Func
	/// <summary>
	/// Keeps the connecting indicator visible while any request is still queued.
	/// </summary>
	public void HideConnecting()
	{
		if (m_SendPackets.Count == 0)
			GALRALIX.UI.ShowConnecting(false);
	}	
#endregion
#region Global Tag.
	public string ChatChannelId { get; set; }
	public string ChatObjectName { get; set; }
	public bool	 IsChatConnectionFrist { get; set; }

	// Chat 서버의 소켓 연결을 통해 로그인하고, Chat 데이터를 송수신한다.
	public void ConnectionStart(GameObject aChatObject)
	{
		if (null != aChatObject)
			ChatObjectName = aChatObject.name;

		if (IsConnected)
		{
			List<string> tBroadcastContent = new List<string>(BroadCastingMgr.instance.GetContent());

			if ("Chat" == ChatObjectName)
			{
				UISystemPage.Instance.m_uiChat.Open(tBroadcastContent);
				UISystemPage.Instance.m_uiChat.gameObject.SetActive(true);
			}
			else if ("Chatting" == Instance.ChatObjectName)
			{
				UISystemPage.Instance.UIChatOut().Open(tBroadcastContent);
				UISystemPage.Instance.UIChatOut().gameObject.SetActive(true);
			}
		}
		else
		{
			Connection();
		}
	}

	// 채팅 창이 열려있는지 체크함
	private bool IsOpenedChatWindow()
	{
		bool tResult = false;

		if ("Chat" == ChatObjectName)
		{
			tResult = UISystemPage.Instance.m_uiChat.gameObject.activeSelf;
		}
		else if ("Chatting" == Instance.ChatObjectName)
		{
			tResult = UISystemPage.Instance.UIChatOut().gameObject.activeSelf;
		}

		return tResult;
	}

#endregion  // Global Tag. 끝
}
