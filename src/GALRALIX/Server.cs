/*
 * Static entry point for sending packets. Overload resolution picks the connection from the
 * request's type: PacketBase goes to ServerMgr, ChatPacketBase to ServerMgr_Chat and
 * RaidPacketBase to ServerMgr_Raid. Each call hands its manager a success lambda that reports
 * req.PacketId, that manager's CallBackFunc_ConnectBase, and a failure callback owned by
 * ServerCallBackFuncs, User_Chat or User_Raid. The GameObject overloads return nothing, so any
 * answer goes to ansHandler. SendAndWait returns an enumerator instead.
 */
using System;
using UnityEngine;
using System.Collections;
using DS_ServerClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DS_Client_Network;

namespace GALRALIX
{
	/// <summary>
	/// Wrapper class to hide client details from the pages
	/// </summary>
	public class Server
	{
		public static bool IsConnected()
		{
			return ServerMgr.Instance.IsConnected;
		}
		
		public static void Send(PacketBase req, GameObject ansHandler = null)
		{
            ServerMgr.Instance.Send(req, ansHandler, () =>
                {
                    ServerCallBackFuncs.SuccessSend_Callback(req.PacketId);
                },
                ServerMgr.Instance.CallBackFunc_ConnectBase,
                ServerCallBackFuncs.FailConnected_Callback);
		}

        public static void Send(ChatPacketBase req, GameObject ansHandler = null)
        {
            ServerMgr_Chat.Instance.Send(req, ansHandler, () =>
            {
                User_Chat.SuccessSend_Callback_Chat(req.PacketId);
            },
                ServerMgr_Chat.Instance.CallBackFunc_ConnectBase,
                User_Chat.FailInitConnected_Callback_Chat);
        }

        /// <summary>
        /// Returns ServerMgr's enumerator without starting it, so the caller must run or yield it.
        /// The parsed JObject reply is passed to ans rather than to a GameObject handler.
        /// </summary>
        public static IEnumerator SendAndWait(PacketBase req, Action<JObject> ans)
        {
            return ServerMgr.Instance.Send(req, ans, () =>
            {
                ServerCallBackFuncs.SuccessSend_Callback(req.PacketId);
            },
                ServerMgr.Instance.CallBackFunc_ConnectBase,
                ServerCallBackFuncs.FailConnected_Callback);
        }

        public static void Send(RaidPacketBase req, GameObject ansHandler = null)
        {
            ServerMgr_Raid.Instance.Send(req, ansHandler, () =>
            {
                User_Raid.SuccessSend_Callback_Raid(req.PacketId);
            },
                ServerMgr_Raid.Instance.CallBackFunc_ConnectBase,
                User_Raid.FailInitConnected_Callback_Raid);
        }
	}
}
