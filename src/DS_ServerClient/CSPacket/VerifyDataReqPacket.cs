/*
 * Client state digest made of counts and totals over items, pets, equipment, slots, spots and
 * stages rather than the records themselves, with long fields for several of the larger sums. It
 * derives from PacketBase, so no reply id is declared.
 */
namespace DS_ServerClient.CSPacket
{
	public class VerifyDataReqPacket : PacketBase
	{
		public VerifyDataErrorType VerifyType;
		public int ItemCount;
		public long ItemTotalUId;
		public int ItemTotalAmount;
        public long ItemTotalLevelExp;
		public int PetCount;
		public long PetTotalUId;
        public int PetTotalTableId;
		public long ItemEquipValue;
		public long PetEquipValue;
		public long UsableItemSlotValue;
		public int SpotCount;
		public int SpotTotalId;
		public int StageCount;	//클리어 스테이지 갯수
		public int StageTotalId;		//클리어 스테이지 Id 총합
		public int StageTotalClearCount;
		public bool IsLogin;

		public VerifyDataReqPacket() : base(PacketIdEnum.CS_VerifyDataReqId)
		{ }
	}
}
