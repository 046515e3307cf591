/*
 * Refine request naming a target item and material item ids, answered under SC_RefineResultId.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
	public class RequestRefineItemPacket  : ReturnPacket
	{
		public int TargetItemUniqueId;
		public List<int> MaterialUniqueIdList;

		public int TutorialId;

		public RequestRefineItemPacket() : base(PacketIdEnum.CS_RequestRefineItemId, PacketIdEnum.SC_RefineResultId)
		{ }
	}
}
