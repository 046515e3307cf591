/*
 * Server packet with a single test-server flag.
 */
namespace DS_ServerClient.SCPacket
{
    public class MakeUserReqPacket : PacketBase
    {
        public bool IsTestServer;

        public MakeUserReqPacket() : base(PacketIdEnum.SC_MakeUserReqId)
        { }
    }
}
