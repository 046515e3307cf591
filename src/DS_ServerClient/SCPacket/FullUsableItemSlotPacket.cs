/*
 * Slot replies: the full slot state as an unallocated int array, and the result of one slot
 * change, carrying the same slot and item unique id fields as the request plus an error code.
 */
namespace DS_ServerClient.SCPacket
{
    public class FullUsableItemSlotPacket : PacketBase
    {
        public int[] UsableItemSlot;
        public FullUsableItemSlotPacket()
            : base(PacketIdEnum.SC_FullUsableItemSlotId)
        { }
    }

    public class ChangeUsableItemSlotResultPacket : PacketBase
    {
        public ConsumeItemEquipType Slot;
        public int ItemUniqueId;
        public ContentsErrorCode ErrorCode;
        public ChangeUsableItemSlotResultPacket()
            : base(PacketIdEnum.SC_ChangeUsableItemSlotResultId)
        { }
    }
}
