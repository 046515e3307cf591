/*
 * Server broadcast with two user name fields, a drop type, table id, pet grade, gain type, stage
 * id and one generic Value1, tagged by BroadcastingType.
 */
namespace DS_ServerClient.SCPacket
{
    public class BroadcastInfo : PacketBase
    {
        public string UserName;
        public string UserName2;
        public DropItemType DropType;
        public int TableId;
        public byte PetGrade;
        public GetDropItemType GainType;
        public int StageId;

        public BroadcastingType BroadcastingType;
        public int Value1;

        public BroadcastInfo()
            : base(PacketIdEnum.SC_BroadcastInfoId)
        {

        }
    }
}
