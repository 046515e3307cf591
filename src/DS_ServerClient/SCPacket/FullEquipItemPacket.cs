/*
 * Equipped items as an int array that the constructor does not allocate.
 */
namespace DS_ServerClient.SCPacket
{
	public class FullEquipItemPacket : PacketBase
	{
		public int[] EquipItemSlot;
		public FullEquipItemPacket() : base(PacketIdEnum.SC_FullEquipItemId) { }
	}
}
