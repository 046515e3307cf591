/*
 * Item list push with Seq starting at 0 and an empty preallocated list.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
	public class FullItemListPacket : PacketBase
	{
		public int Seq = 0;
		public List<SharedItemData> ItemList = new List<SharedItemData>();

		public FullItemListPacket() : base(PacketIdEnum.SC_FullItemListId)
		{ }
	}
}
