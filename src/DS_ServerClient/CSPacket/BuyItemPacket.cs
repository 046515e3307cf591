/*
 * Purchase request naming a table id and an amount, answered under SC_BuyItemResultId.
 */
namespace DS_ServerClient.CSPacket
{
	public class BuyItemPacket : ReturnPacket
    {
		public int TableId;
		public int Amount;

		public BuyItemPacket() : base(PacketIdEnum.CS_BuyItemId, PacketIdEnum.SC_BuyItemResultId)
		{ }
	}
}
