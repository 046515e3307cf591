// Stand-in raid server: the raid server's request handlers, one per request id (network notes section 3.3).
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public partial class Server
	{
		void RegisterRaidHandlers()
		{
			On(RaidPacketIdEnum.CS_LoginId, RaidLogin);
			On(RaidPacketIdEnum.CS_EnterWorldMapReqId, (c, o) => c.Send(new EnterWorldMapAnsPacket { AvailableRaidBossCount = 0 }));
		}

		/// <summary>
		/// The raid login names the game account by its MachineId; an unknown one is refused.
		/// </summary>
		void RaidLogin(Connection c, JObject o)
		{
			RaidLoginReqPacket req = o.ToObject<RaidLoginReqPacket>();
			c.Player = Store.Find(req.MachineId);
			if (c.Player == null || c.Player.Account.Id != req.UserId)
			{
				c.Send(new RaidLoginAnsPacket { ErrorCode = ContentsErrorCode.INVALID_TARGET });
				return;
			}
			c.Send(new RaidLoginAnsPacket { ErrorCode = ContentsErrorCode.SUCCESS, RaidPoint = c.Player.RaidPoint });
		}
	}
}
