/*
 * Purchase outcome carrying only an error code.
 */
namespace DS_ServerClient.SCPacket
{
	public class BuyItemResultPacket : PacketBase
    {
		public ContentsErrorCode ErrorCode;
		public BuyItemResultPacket() : base(PacketIdEnum.SC_BuyItemResultId){ }
	}
}
