// Stand-in chat server (plain frames): channels of logged-in players, messages to the whole channel; and the game server's broadcasts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		class ChatMember
		{
			public string Name;
			public int Channel;
		}

		readonly Dictionary<Connection, ChatMember> m_chat = new Dictionary<Connection, ChatMember>();

		void RegisterChatHandlers()
		{
			On(ChatPacketIdEnum.CS_LoginId, ChatLogin);
			On(ChatPacketIdEnum.CS_SendMessageId, ChatMessage);
			On(ChatPacketIdEnum.CS_ChangeChannelId, ChangeChannel);
		}

		/// <summary>
		/// Channel "0" (or anything not a positive number) means any channel: the first one.
		/// </summary>
		static int Channel(string id)
		{
			int channel;
			return int.TryParse(id, out channel) && channel > 0 ? channel : 1;
		}

		void ChatLogin(Connection c, JObject o)
		{
			LoginReqPacket req = o.ToObject<LoginReqPacket>();
			var member = new ChatMember { Name = req.Name, Channel = Channel(req.ChannelId) };
			m_chat[c] = member;
			c.Send(new LoginAnsPacket { ErrorCode = ChattingErrorType.SUCCESS, ChannelId = member.Channel });
		}

		/// <summary>
		/// Every member of the sender's channel gets the line, the sender too (the client shows its own line from this echo).
		/// </summary>
		void ChatMessage(Connection c, JObject o)
		{
			ChatMember sender;
			if (!m_chat.TryGetValue(c, out sender))
				return;
			var line = new SendMessageAnsPacket { Sender = sender.Name, Message = o.ToObject<SendMessageReqPacket>().Message };
			foreach (var member in m_chat.Where(m => m.Value.Channel == sender.Channel).ToList())
				SendOrDrop(member.Key, line);
		}

		void ChangeChannel(Connection c, JObject o)
		{
			ChatMember member;
			if (!m_chat.TryGetValue(c, out member))
				return;
			member.Channel = Channel(o.ToObject<ChangeChannelReqPacket>().ChannelId);
			c.Send(new ChangeChannelAnsPacket { ErrorCode = ChattingErrorType.SUCCESS, ChannelId = member.Channel });
		}

		/// <summary>
		/// A closed connection leaves its chat channel.
		/// </summary>
		void SendOrDrop(Connection c, object packet)
		{
			try
			{
				c.Send(packet);
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
			{
				m_chat.Remove(c);
			}
		}

		/// <summary>
		/// A game server packet to every logged-in player (BroadcastInfo, NotifyMessage); the client writes it into the chat log.
		/// </summary>
		public void Broadcast(PacketBase packet)
		{
			List<Connection> players;
			lock (m_connections)
				players = m_connections.Where(x => x.Kind == ServerKind.Game && x.Player != null).ToList();
			foreach (Connection player in players)
			{
				try
				{
					player.Send(packet);
				}
				catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
				{
				}
			}
		}

		/// <summary>
		/// The stage clear every player sees in the chat log.
		/// </summary>
		void BroadcastStageClear(Player p, int stageId)
		{
			Broadcast(new BroadcastInfo { BroadcastingType = BroadcastingType.STAGE_CLEAR, UserName = p.Account.Name, StageId = stageId });
		}
	}
}
