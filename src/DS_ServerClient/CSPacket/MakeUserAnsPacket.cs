/*
 * Character-creation answer from the client with name, machine id and character id, expecting
 * SC_UserFullDataEndId back.
 */
namespace DS_ServerClient.CSPacket
{
    public class MakeUserAnsPacket : ReturnPacket
    {
        public string Name;
        public string MachineId;
        public int CharId;
        public string ClientInfo;

        public MakeUserAnsPacket() : base(PacketIdEnum.CS_MakeUserAnsId, PacketIdEnum.SC_UserFullDataEndId)
        {
        }
    }
}
