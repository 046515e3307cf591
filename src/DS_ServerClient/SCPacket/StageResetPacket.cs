/*
 * Server push holding one int, the stage reset day.
 */
namespace DS_ServerClient.SCPacket
{
	public class StageResetPacket : PacketBase
	{
		public int StageResetDay;
		public StageResetPacket() : base(PacketIdEnum.SC_StageResetId)	{ }
	}
}
