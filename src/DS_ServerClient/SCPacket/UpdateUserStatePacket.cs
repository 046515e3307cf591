/*
 * Server pushes that each update one part of the user's state: stamina, magic stones, rubit,
 * experience and level, slot counts, adventure points, gacha tokens, tutorial progress and
 * collections. Each derives PacketBase with only its own SC id and carries plain fields.
 */
using System;

namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// Gives a regen time with a short extra stamina amount.
    /// </summary>
    public class UpdateStaminaPacket : PacketBase
    {
        public DateTime RegenTime;
        public short AdditionalStamina;

        public UpdateStaminaPacket()
            : base(PacketIdEnum.SC_UpdateStaminaId)
        {

        }
    }

    public class UpdateStaminaPointAnsPacket : PacketBase
    {
        public int StaminaPoint;

        public UpdateStaminaPointAnsPacket()
            : base(PacketIdEnum.SC_UpdateStaminaPointAnsId)
        {

        }
    }

    /// <summary>
    /// Sends a Total with a separate CashTotal.
    /// </summary>
    public class UpdateMagicStonePacket : PacketBase
    {
        public int Total;
        public int CashTotal;

        public UpdateMagicStonePacket()
            : base(PacketIdEnum.SC_UpdateMagicStoneId)
        {

        }
    }

    public class UpdateRubitPacket : PacketBase
    {
        public int Total;

        public UpdateRubitPacket()
            : base(PacketIdEnum.SC_UpdateRubitId)
        {

        }
    }

    /// <summary>
    /// Experience is an int, level a short.
    /// </summary>
    public class UpdateExpLevelPacket : PacketBase
    {
        public int Exp;
        public short Level;

        public UpdateExpLevelPacket()
            : base(PacketIdEnum.SC_UpdateExpLevelId)
        {

        }
    }

    public class UpdateInvenSlotPacket : PacketBase
    {
        public short TotalSlotCount;

        public UpdateInvenSlotPacket()
            : base(PacketIdEnum.SC_UpdateInvenSlotId)
        {

        }
    }

    /// <summary>
    /// Item and pet slot packets share one layout, a short TotalSlotCount, under different ids.
    /// </summary>
    public class UpdatePetSlotPacket : PacketBase
    {
        public short TotalSlotCount;

        public UpdatePetSlotPacket()
            : base(PacketIdEnum.SC_UpdatePetSlotId)
        {

        }
    }

    public class UpdateAdventurePointPacket : PacketBase
    {
        public int Total;

        public UpdateAdventurePointPacket()
            : base(PacketIdEnum.SC_UpdateAdventurePointId)
        {

        }
    }

    /// <summary>
    /// Carries a Point with no sender field.
    /// </summary>
    public class OtherGivenAdventurePointPacket : PacketBase
    {
        public int Point;

        public OtherGivenAdventurePointPacket()
            : base(PacketIdEnum.SC_OtherGivenAdventurePointId)
        {

        }
    }

    /// <summary>
    /// Names the token by item table id, with its amount.
    /// </summary>
    public class UpdateGachaTokenAnsPacket : PacketBase
    {
        public int ItemTableId;
        public int Amount;

        public UpdateGachaTokenAnsPacket()
            : base(PacketIdEnum.SC_UpdateGachaTokenAnsId)
        {

        }
    }

    public class UpdateTutorialResultPacket : PacketBase
    {
        public int NewProgress;

        public UpdateTutorialResultPacket()
            : base(PacketIdEnum.SC_UpdateTutorialResultId)
        {

        }
    }

    /// <summary>
    /// Collection state arrives as a raw byte array.
    /// </summary>
    public class CollectionDataRetPacket : PacketBase
    {
        public byte[] BitData;

        public CollectionDataRetPacket()
            : base(PacketIdEnum.SC_CollectionDataId)
        {

        }
    }

    /// <summary>
    /// Uses SC_RewardCollectionId, the id RewardCollectionReqPacket names as its answer, and
    /// returns a result code, the table id and one DropItem.
    /// </summary>
    public class RewardCollectionRetPacket : PacketBase
    {
        public ContentsErrorCode Result;
        public int TableId;
        public DropItem DropItem;

        public RewardCollectionRetPacket()
            : base(PacketIdEnum.SC_RewardCollectionId)
        {

        }
    }
}
