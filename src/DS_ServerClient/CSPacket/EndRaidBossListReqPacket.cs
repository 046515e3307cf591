/*
 * Client-to-server raid request for the ended raid boss list, whose only payload besides the
 * packet id is ReceivedCount.
 */
namespace DS_ServerClient.CSPacket
{
    public class EndRaidBossListReqPacket : RaidPacketBase
    {
        public int ReceivedCount;        

        public EndRaidBossListReqPacket() : base( RaidPacketIdEnum.CS_EndRaidBossListReqId ) { }
    }
}
