/*
 * Reconnect result with a success flag, stage reset day, standard time and test-server flag.
 */
using System;

namespace DS_ServerClient.SCPacket
{
	public class ReconnectAnsPacket : PacketBase
	{
		public bool Success;
		public int StageResetDay;
		public DateTime StandardTime;
		public bool IsTestServer;

		public ReconnectAnsPacket() : base(PacketIdEnum.SC_ReconnectAnsId) { }
	}
}
