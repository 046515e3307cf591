/*
 * Requests for a separate raid channel: they derive from RaidPacketBase, use RaidPacketIdEnum ids,
 * and none declares a reply id. A raid login supplies a long user id, a name and a machine id.
 * Boss entry and boss finish identify the boss by a string UId and carry the party member list.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
	public class RaidLoginReqPacket : RaidPacketBase
	{
		public long UserId;
		public string Name;
		public string MachineId;

		public RaidLoginReqPacket()
			: base(RaidPacketIdEnum.CS_LoginId)
		{

		}
	}

	public class RaidStageEnterReqPacket : RaidPacketBase
	{
		public RaidStageEnterReqPacket()
			: base(RaidPacketIdEnum.CS_RaidStageEnterReqId)
		{

		}
	}

	public class RaidStageFinishReqPacket : RaidPacketBase
	{
		public int StageId;

		public RaidStageFinishReqPacket()
			: base(RaidPacketIdEnum.CS_RaidStageFinishReqId)
		{

		}
	}

	public class RaidBossEnterReqPacket : RaidPacketBase
	{
		public string RaidBossUId;
		/// <summary>
		/// Not allocated by the constructor, so it stays null unless assigned.
		/// </summary>
		public List<PartyMemberData> PartyMemberList;

		public RaidBossEnterReqPacket()
			: base(RaidPacketIdEnum.CS_RaidBossEnterReqId)
		{

		}
	}

	public class RaidBossFinishReqPacket : RaidPacketBase
	{
		public string RaidBossUId;
		public bool IsSuccess;
		public int Damage;
		public List<PartyMemberData> PartyMemberList;

		public RaidBossFinishReqPacket()
			: base(RaidPacketIdEnum.CS_RaidBossFinishReqId)
		{

		}
	}

	public class RaidBossListReqPacket : RaidPacketBase
	{
		public RaidBossListReqPacket()
			: base(RaidPacketIdEnum.CS_RaidBossListReqId)
		{

		}
	}
}
