/*
 * Standalone error push carrying a single ContentsErrorCode.
 */
namespace DS_ServerClient.SCPacket
{
	public class ContentsErrorPacket : PacketBase
	{
		public ContentsErrorCode ErrorCode;
		public ContentsErrorPacket() : base(PacketIdEnum.SC_ContentsErrorId)	{ }
	}
}
