/*
 * Verification answer made of an error code and a raw byte error type.
 */
namespace DS_ServerClient.SCPacket
{
	public class VerifyDataAnsPacket : PacketBase
	{
		public ContentsErrorCode ErrorCode;
		public byte DataErrorType;
		public VerifyDataAnsPacket() : base(PacketIdEnum.SC_VerifyDataAnsId)
		{ }
	}
}
