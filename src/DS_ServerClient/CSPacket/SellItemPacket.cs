/*
 * Sells a list of items by unique id; the list starts null.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
	public class SellItemPacket : ReturnPacket
    {
		public List<int> ItemUniqueIdList;

		public SellItemPacket() : base(PacketIdEnum.CS_SellItemId, PacketIdEnum.SC_SellItemResultId)
		{ }
	}
}
