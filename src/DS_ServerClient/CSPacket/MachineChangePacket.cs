/*
 * Client requests for machine change: RegisterMachineChangeInfoPacket sends a password and
 * ChangeMachineReqPacket a service id, password and machine id; each derives ReturnPacket with its
 * SC answer id.
 */
namespace DS_ServerClient.CSPacket
{
    public class RegisterMachineChangeInfoPacket : ReturnPacket
    {
        public string Password;

        public RegisterMachineChangeInfoPacket()
            : base(PacketIdEnum.CS_RegisterMachineChangeInfoId, PacketIdEnum.SC_RegisterMachineChangeInfoAnsId)
        {

        }
    }

    public class ChangeMachineReqPacket : ReturnPacket
    {
        public string ServiceId;
        public string Password;
        public string MachineId;

        public ChangeMachineReqPacket()
            : base(PacketIdEnum.CS_ChangeMachineReqId, PacketIdEnum.SC_ChangeMachineAnsId)
        {

        }
    }
}
