/*
 * Client-to-server cash shop requests, each only a set of public fields. Types deriving PacketBase
 * pass just their own CS id to the base constructor; those deriving ReturnPacket also pass an SC
 * answer id, so BuyCashItemReqPacket names SC_BuyCashItemAnsId.
 */
using System;

namespace DS_ServerClient.CSPacket
{
    /// <summary>
    /// Sends a shop type and progress state together with an item id and three strings, and names
    /// no answer id.
    /// </summary>
    public class ChangeCashShopStateReqPacket : PacketBase
    {
        public CashShopType Type;
        public CashProgressState State;
        public int CashItemId;
        public string AppId;
        public string CashData;
        public string Signature;

        public ChangeCashShopStateReqPacket()
            : base(PacketIdEnum.CS_ChangeCashShopStateReqId)
        {

        }
    }

    public class BuyCashItemReqPacket : ReturnPacket
    {
        public int CashItemId;

        public BuyCashItemReqPacket()
            : base(PacketIdEnum.CS_BuyCashItemReqId, PacketIdEnum.SC_BuyCashItemAnsId)
        {

        }
    }

    public class OpenSaleCashDataListReqPacket : ReturnPacket
    {
        public CashShopType ShopType;

        public OpenSaleCashDataListReqPacket()
            : base(PacketIdEnum.CS_OpenSaleCashDataListReqId, PacketIdEnum.SC_OpenSaleCashDataListAnsId)
        {

        }
    }

    public class RegisterBirthDateReqPacket : PacketBase
    {
        public DateTime Date;

        public RegisterBirthDateReqPacket()
            : base(PacketIdEnum.CS_RegisterBirthDateReqId)
        {

        }
    }
}
