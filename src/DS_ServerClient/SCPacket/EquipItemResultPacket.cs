/*
 * Answer to RequestEquipItemPacket: an error code, the newly equipped unique id and its part.
 */
namespace DS_ServerClient.SCPacket
{
	public class EquipItemResultPacket : PacketBase
    {
		public ContentsErrorCode ErrorCode;
		public int NewEquipItemUniqueId;
		public ItemEquipType EquipType;  //장착한 아이템의 Part 필드

		public EquipItemResultPacket() : base(PacketIdEnum.SC_EquipItemResultId)
		{ }
	}
}
