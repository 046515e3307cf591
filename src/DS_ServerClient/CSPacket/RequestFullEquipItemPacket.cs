/*
 * Parameterless request; its PacketBase base declares no reply id.
 */
namespace DS_ServerClient.CSPacket
{
	public class RequestFullEquipItemPacket : PacketBase
	{
		public RequestFullEquipItemPacket() : base(PacketIdEnum.CS_RequestFullEquipItemId)
		{ }
	}
}
