/*
 * Usable-item slot requests: a parameterless full-slot query without a reply id, and a change of
 * one slot to one item, answered under SC_ChangeUsableItemSlotResultId.
 */
namespace DS_ServerClient.CSPacket
{
    public class RequestFullUsableItemSlotPacket : PacketBase
    {
        public RequestFullUsableItemSlotPacket() : base(PacketIdEnum.CS_RequestFullUsableItemSlotId)
        { }
    }

    public class ChangeUsableItemSlotPacket : ReturnPacket
    {
        public ConsumeItemEquipType Slot;
        public int ItemUniqueId;

        public ChangeUsableItemSlotPacket() : base(PacketIdEnum.CS_ChangeUsableItemSlotId, PacketIdEnum.SC_ChangeUsableItemSlotResultId)
        { }
    }
}
