/*
 * Pairs an item unique id with an amount.
 */
namespace DS_ServerClient.SCPacket
{
	public class UpdateItemAmountPacket : PacketBase
	{
		public int ItemUniqueId;
		public int Amount;
        public UpdateItemAmountPacket() : base(PacketIdEnum.SC_UpdateItemAmountId)
		{ }
	}
}
