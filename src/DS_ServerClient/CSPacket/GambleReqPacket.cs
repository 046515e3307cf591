/*
 * Gamble request answered under SC_GambleResultId; UseCount starts at 1, so a count left unset
 * still asks for one use.
 */
namespace DS_ServerClient.CSPacket
{
    public class GambleReqPacket : ReturnPacket
    {
        public short UseCount;
        public int TableId;

        public int TutorialId;

        public GambleReqPacket() : base(PacketIdEnum.CS_GambleReqId, PacketIdEnum.SC_GambleResultId)
        {
            UseCount = 1;
        }
    }
}
