/*
 * Equip request for one part, answered under SC_EquipItemResultId by EquipItemResultPacket.
 */
namespace DS_ServerClient.CSPacket
{
    public class RequestEquipItemPacket : ReturnPacket
    {
		public ItemEquipType Part;
        public int UniqueId;   //장착시키는 아이템 UniqueId

        public RequestEquipItemPacket() : base(PacketIdEnum.CS_RequestEquipItemId, PacketIdEnum.SC_EquipItemResultId)
        { }
    }
}
