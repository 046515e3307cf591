/*
 * Answer to RequestRefineItemPacket with the error code, the target item's data, a success type
 * and the destroyed material ids.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
	public class RefineResultPacket  : PacketBase
	{
		public ContentsErrorCode ErrorCode;
		public SharedItemData TargetItem;
		public RefineSuccessType SuccessType;
		public List<int> DeletedItemUniqueIdList;	//재료앱템 파괴 결과만 알려준다

		public RefineResultPacket() : base(PacketIdEnum.SC_RefineResultId)
		{ }
	}
}
