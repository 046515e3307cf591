/*
 * Runs the client side of the chat connection: it opens and reopens a Network_Chat.Session_Chat,
 * sends packets through it, and holds handlers for the server's answers. The constructor scans
 * ChatPacketIdEnum by reflection and fills PacketHandlerTable, so a packet's enum value indexes
 * straight to the public method named after it. The handlers turn login, message and
 * channel-change answers into UI updates. They pick one of two chat views by
 * ServerMgr_Chat.Instance.ChatObjectName and share channel state through ServerMgr_Chat. The
 * static callbacks react to connect and send outcomes, and a successful connect sends the first
 * login request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using DS_ServerClient;

namespace DS_Client_Network
{
	internal class User_Chat
	{
        public List<Action<JObject>> PacketHandlerList = new List<Action<JObject>>();
        /// <summary>
        /// Indexed by the integer value of a ChatPacketIdEnum member; slots with no matching
        /// handler method stay null.
        /// </summary>
        public Action<JObject>[] PacketHandlerTable;
        /// <summary>
        /// Reconnect prefers this host name over ConnectServerIP when it is longer than two
        /// characters; it stays empty until the host-name overload of ConnectTo runs.
        /// </summary>
        private string hostAdress = string.Empty;
        private IPEndPoint ConnectServerIP;
        private int hostPost;

        public Network_Chat.Session_Chat MySession;

        /// <summary>
        /// Static so that the static FailInitConnected_Callback_Chat can reach the record view; it
        /// is only touched when not null.
        /// </summary>
        public static UIRecordContent m_record = null;

        public User_Chat()
        {
            // The table has to be filled before the session delivers any packet, so it is built
            // here rather than on connect.
            InitPacketHandler();
        }
        
        /// <summary>
        /// Only a SUCCESS answer changes anything; any other error code is ignored. The channel ID
        /// is saved before the UI is touched, so the entry message and chat views read the new
        /// value.
        /// </summary>
        public void LoginHandler(JObject p_JObject)
        {
            var packet = p_JObject.ToObject<SCPacket.LoginAnsPacket>();
            if (packet.ErrorCode == ChattingErrorType.SUCCESS)
            {
                string oldchannelId = ServerMgr_Chat.Instance.ChatChannelId;
                string channelId = packet.ChannelId.ToString();

                ServerMgr_Chat.Instance.ChatChannelId = packet.ChannelId.ToString();
                
                // The entry message is posted on the first successful login, while the flag is
                // still false, and on any later login that lands in a different channel. Example:
                // old "3", new "3", flag true gives no message; old "3", new "5" gives one.
                if ((false == ServerMgr_Chat.Instance.IsChatConnectionFrist) || oldchannelId != channelId)
                {
                    UISystemPage.Instance.StartCoroutine_ChannelEntreeMsgAdd(ServerMgr_Chat.Instance.ChatChannelId);
                    ServerMgr_Chat.Instance.IsChatConnectionFrist = true;
                }

                if ("Chat" == ServerMgr_Chat.Instance.ChatObjectName)
                {
                    // Each view gets its own copy of the broadcast history, so changes the view
                    // makes do not alter the list BroadCastingMgr returns.
                    List<string> _chat = new List<string>(BroadCastingMgr.instance.GetContent());
                    UISystemPage.Instance.m_uiChat.Open(_chat);
                    UISystemPage.Instance.m_uiChat.gameObject.SetActive(true);
                }
                else if ("Chatting" == ServerMgr_Chat.Instance.ChatObjectName)
                {
                    List<string> _chat = new List<string>(BroadCastingMgr.instance.GetContent());
                    UISystemPage.Instance.UIChatOut().Open(_chat);
                    UISystemPage.Instance.UIChatOut().gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Every chat message is formatted once and then goes to two places: the shared broadcast
        /// history, which LoginHandler later feeds to a reopened view, and the chat view that is
        /// currently named.
        /// </summary>
        public void SendMessageHandler(JObject p_JObject)
        {
            var packet = p_JObject.ToObject<SCPacket.SendMessageAnsPacket>();            

            string SendMsg = null;
            // Messages whose sender equals the local player's name get a different leading tag
            // from everyone else's; the sender is wrapped in angle brackets and the tag is closed
            // with "[-]" before the text.
            if (packet.Sender == PlayerData.Instance.m_name)
            {
                SendMsg = "[ffde26]<" + packet.Sender + ">" + "[-]" + packet.Message;
            }
            else
            {
                SendMsg = "[25e18f]<" + packet.Sender + ">" + "[-]" + packet.Message;
            }

            BroadCastingMgr.instance.AddMessage(SendMsg, BroadCastingType.CHAT);

            // If ChatObjectName is neither "Chat" nor "Chatting", the message is only kept in the
            // history.
            if ("Chat" == ServerMgr_Chat.Instance.ChatObjectName)
            {
                UISystemPage.Instance.m_uiChat.ListAdd(SendMsg);
            }
            else if ("Chatting" == ServerMgr_Chat.Instance.ChatObjectName)
            {
                UISystemPage.Instance.UIChatOut().ListAdd(SendMsg);
            }
        }

        /// <summary>
        /// On success the new channel becomes current and its entry message is posted. On any
        /// failure the player sees the localized channel-full notice, and the open view is told to
        /// restore its channel selection.
        /// </summary>
        public void ChangeChannelHandler(JObject p_JObject)
        {
            var packet = p_JObject.ToObject<SCPacket.ChangeChannelAnsPacket>();
            if (packet.ErrorCode == ChattingErrorType.SUCCESS)
            {
                ServerMgr_Chat.Instance.ChatChannelId = packet.ChannelId.ToString();

                UISystemPage.Instance.StartCoroutine_ChannelEntreeMsgAdd(ServerMgr_Chat.Instance.ChatChannelId);
            }
            else
            {
                String _chat = DSUtil.OutputString("STR_CAUTION_CHAT_CHANNEL_FULL", StringTableType.UI);
                if ("Chat" == ServerMgr_Chat.Instance.ChatObjectName)
                {
                    UISystemPage.Instance.m_uiChat.ListAdd(_chat);
                    UISystemPage.Instance.m_uiChat.RestoreChannel();
                }
                else if ("Chatting" == ServerMgr_Chat.Instance.ChatObjectName)
                {
                    UISystemPage.Instance.UIChatOut().ListAdd(_chat);
                    UISystemPage.Instance.UIChatOut().RestoreChannel();
                }
            }
        }

        public void SendChatErrorHandler(JObject p_JObject)
        {
        }

        /// <summary>
        /// Called once the chat connection is up. It clears the pending BEGIN packet and logs in
        /// with the game server's user ID and the player's name, always asking for channel "0" with
        /// the NORMAL login type.
        /// </summary>
        public static void SuccessInitConnected_Callback_Chat()
        {
            ServerMgr_Chat.Instance.RemovePacket((int)ChatPacketIdEnum.BEGIN);

            DS_ServerClient.CSPacket.LoginReqPacket _chatPacket = new global::DS_ServerClient.CSPacket.LoginReqPacket();

            _chatPacket.UserId = ServerMgr.Instance.UserUniqueId;
            _chatPacket.Name = PlayerData.Instance.m_name;
            _chatPacket.Type = ChattingLoginType.NORMAL;
            _chatPacket.ChannelId = "0";

            GALRALIX.Server.Send(_chatPacket, null);
        }

        /// <summary>
        /// Drops the packet that has now been confirmed as sent from ServerMgr_Chat's pending list.
        /// </summary>
        public static void SuccessSend_Callback_Chat(DS_ServerClient.ChatPacketIdEnum p_SuccessPacketId)
        {
            ServerMgr_Chat.Instance.RemovePacket(p_SuccessPacketId);
        }

        /// <summary>
        /// On a failed connect, the currently named chat view is hidden and the same localized
        /// notice is shown, through UIDungeon for "Chat" or on the record view for "Chatting".
        /// </summary>
        public static void FailInitConnected_Callback_Chat()
        {
            if ("Chat" == ServerMgr_Chat.Instance.ChatObjectName)
            {
                UISystemPage.Instance.m_uiChat.gameObject.SetActive(false);
                UIDungeon.UpdateNoticeText("STR_CAUTION_INVALID_CASH_STATE");
            }
            else if ("Chatting" == ServerMgr_Chat.Instance.ChatObjectName)
            {
                if (null != m_record)
                {
                    m_record.m_uiChat.gameObject.SetActive(false);
                    m_record.m_notice.gameObject.SetActive(true);
                    m_record.m_notice.text = DSUtil.OutputString("STR_CAUTION_INVALID_CASH_STATE", StringTableType.UI);
                }
            }
        }

        /// <summary>
        /// Handlers are found by name: each server-to-client enum member is mapped to a public
        /// instance method of this class and bound as a delegate to this instance.
        /// </summary>
        private void InitPacketHandler()
        {   
            // Sized one past the number of enum names. This fits only when the enum's values run
            // below that count; a larger value throws, the catch logs it, and registration stops
            // at that member.
            this.PacketHandlerTable = new Action<JObject>[Enum.GetNames(typeof(ChatPacketIdEnum)).Length + 1];

            try
            {
                foreach (var elem in Enum.GetValues(typeof(ChatPacketIdEnum)))
                {
                    // Members containing "CS_" are client-to-server packets and have no handler.
                    if (elem.ToString().Contains("CS_"))
                    {
                        continue;
                    }
                    // Every "Id" and the "SC_" prefix are stripped. For example, a member named
                    // SC_LoginId would become "Login" and bind LoginHandler.
                    string identifierName = elem.ToString().Replace("Id", string.Empty).Replace("SC_", string.Empty);

                    // 함수 끝에 Handler 를 붙인 이름성의 함수가 존재하지 않는다면 Null 반환.
                    MethodInfo mInfo = typeof(User_Chat).GetMethod(identifierName + "Handler",
                        BindingFlags.Instance | BindingFlags.Public);

                    if (mInfo == null)
                    {
                        continue;
                    }
                   
                    PacketHandlerTable[(int)elem] = (Action<JObject>)Delegate.CreateDelegate(typeof(Action<JObject>), this, mInfo);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        /// <summary>
        /// Endpoint variant; the endpoint is kept for Reconnect. Each call replaces MySession with
        /// a new session, and the old one is not disconnected here.
        /// </summary>
        public void ConnectTo(IPEndPoint ep)
        {
            this.ConnectServerIP = ep;
            this.MySession = new Network_Chat.Session_Chat(this);
            this.MySession.Connect(this.ConnectServerIP);
            Log.Normal(Log.Category.General, "IPadress Connet");
        }

        /// <summary>
        /// Host-name variant; host and port are kept so Reconnect can reuse them.
        /// </summary>
        public void ConnectTo(string hostName, int port)
        {
            this.hostAdress = hostName;
            this.hostPost = port;
            this.MySession = new Network_Chat.Session_Chat(this);
            this.MySession.Connect(this.hostAdress, this.hostPost);
            Log.Normal(Log.Category.General, "Host Connet");
        }

        /// <summary>
        /// Reuses whichever target the last ConnectTo stored. It does nothing when neither a target
        /// endpoint nor a host name of at least two characters is known.
        /// </summary>
        public void Reconnect()
        {
            if (this.ConnectServerIP == null && hostAdress.Length < 2)
                return;

            // The old session is disconnected before the new one is created, so only one session
            // is connected at a time.
            this.MySession.Disconnect();
            this.MySession = new Network_Chat.Session_Chat(this);
            Log.Normal(Log.Category.General, "Start Reconnet");

            if (hostAdress.Length > 2)
            {
                this.MySession.Connect(this.hostAdress, this.hostPost);
                Log.Normal(Log.Category.General, "Host Reconnet");
            }

            else
            {
                this.MySession.Connect(this.ConnectServerIP);
                Log.Normal(Log.Category.General, "IPadress Reconnet");
            }
        }

        /// <summary>
        /// Packets sent before any ConnectTo are dropped silently.
        /// </summary>
        public void Send(DS_ServerClient.ChatPacketBase packet)
        {
            if (this.MySession != null)
                this.MySession.Send(packet);
        }
	}
}
