/*
 * Sale outcome for SellItemPacket, carrying only an error code.
 */
namespace DS_ServerClient.SCPacket
{
	public class SellItemResultPacket : PacketBase
    {
		public ContentsErrorCode ErrorCode;
		public SellItemResultPacket() : base(PacketIdEnum.SC_SellItemResultId)
		{ }
	}
}
