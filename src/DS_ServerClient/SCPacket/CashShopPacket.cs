/*
 * Server answers for the cash shop, each deriving PacketBase with only its own SC id. The state
 * change answer returns an error code and the new progress state; the sale list starts empty
 * rather than null.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class ChangeCashShopStateAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public CashProgressState State;

        public ChangeCashShopStateAnsPacket()
            : base(PacketIdEnum.SC_ChangeCashShopStateAnsId)
        {

        }
    }

    public class BuyCashItemAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public BuyCashItemAnsPacket()
            : base(PacketIdEnum.SC_BuyCashItemAnsId)
        {

        }
    }

    public class OpenSaleCashDataListAnsPacket : PacketBase
    {
        public List<OpenSaleCashData> OpenSaleCashDataList = new List<OpenSaleCashData>();

        public OpenSaleCashDataListAnsPacket()
            : base(PacketIdEnum.SC_OpenSaleCashDataListAnsId)
        {

        }
    }
}
