using System;

namespace DS_ServerClient.CSPacket
{
    public class UseItemReqPacket : ReturnPacket
    {
        public UseItemType Type;
        public int ItemId;      //사용한 아이템의 TableID
        /// <summary>
        /// Amount to restore or grant, so its meaning depends on Type.
        /// </summary>
        public int Value;       //스태미너 회복 또는 다이아, 골드 획득 Value

        public UseItemReqPacket()
            : base(PacketIdEnum.CS_UseItemReqId, PacketIdEnum.SC_UseItemAnsId)
        {

        }
    }
}
