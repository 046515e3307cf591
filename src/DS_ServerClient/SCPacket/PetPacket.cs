/*
 * Server pet replies and pushes, each fixing its SC_ id. The create, equip, compose and sell
 * answers start with ErrorCode SUCCESS, so failures must be written over it, while the training
 * and build-up answers leave the code at its enum default. Several answers return a PetInfo
 * alongside feed or delete UIDs, and FullPetListPacket and FullEquipPetPacket give the whole pet
 * state.
 */
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    public class CreatePetPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public PetInfo PetInfo;

        public CreatePetPacket()
            : base(PacketIdEnum.SC_CreatePetId)
        {
            // Allocated up front so callers can fill PetInfo fields directly; the other answers
            // leave PetInfo null.
            this.PetInfo = new PetInfo();
            ErrorCode = ContentsErrorCode.SUCCESS;
        }
    }

    public class EquipPetAnsPacket : PacketBase
    {
        public byte UsingPetGroupId;           // Pet DeckTypeId
        /// <summary>
        /// A plain int list, not the PetEquipRequestData list the request sends, and not allocated
        /// here.
        /// </summary>
        public List<int> PetEquipList;
        
        public ContentsErrorCode ErrorCode;

        public EquipPetAnsPacket()
            : base(PacketIdEnum.SC_EquipPetAnsId)
        {
            ErrorCode = ContentsErrorCode.SUCCESS;
        }
    }

    public class UpdatePetLvPacket : PacketBase
    {
        public PetInfo PetInfo;

        public UpdatePetLvPacket()
            : base(PacketIdEnum.SC_UpdatePetLvId)
        {

        }
    }

    public class ComposePetAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public PetInfo PetInfo;          //합성 결과 UnitInfo
        public List<int> DeletePetUIDList;
        /// <summary>
        /// An auto-property, unlike the surrounding fields, set to ComposeSuccessType.GOOD by the
        /// constructor.
        /// </summary>
        public ComposeSuccessType SuccessType { get; set; }
    
        public ComposePetAnsPacket()
            : base(PacketIdEnum.SC_ComposePetAnsId)
        {
            ErrorCode = ContentsErrorCode.SUCCESS;
            SuccessType = ComposeSuccessType.GOOD;
        }
    }

    public class FullPetListPacket : PacketBase
    {
        /// <summary>
        /// Starts at 0, as in FullItemListPacket.
        /// </summary>
        public int Seq = 0;

        public List<PetInfo> PetList = new List<PetInfo>();

        public FullPetListPacket() : base(PacketIdEnum.SC_FullPetListId){ }
    }

    public class FullEquipPetPacket : PacketBase
    {
        public int[] EquipPetIds;
        public byte PetGroupId;
        public FullEquipPetPacket() : base(PacketIdEnum.SC_FullEquipPetId)
        {
            // Thirty zero entries are allocated up front, so the array exists before any pet id is
            // written.
            EquipPetIds = new int[30];
        }
    }

    public class SellPetAns : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        /// <summary>
        /// One UID, while SellPetReq sends a list of UIDs.
        /// </summary>
        public int PetUID;

        public SellPetAns() : base(PacketIdEnum.SC_SellPetAnsId) { ErrorCode = ContentsErrorCode.SUCCESS; }
    }

    public class PetTrainingAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public PetInfo PetInfo;
        public List<int> FeedPetUIDList;

        public PetTrainingAnsPacket()
            : base(PacketIdEnum.SC_PetTrainingAnsId)
        {

        }
    }

    public class DeletePetAns : PacketBase
    {
        public int PetUID;

        public DeletePetAns() : base(PacketIdEnum.SC_DeletePetId) {}
    }

    public class PetBuildUpAnsPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;
        public PetInfo PetInfo;
        public int FeedPetUID; //삭제 해야 하는 Pet의 UID

        public PetBuildUpAnsPacket()
            : base(PacketIdEnum.SC_PetBuildUpAnsId)
        {

        }
    }

    public class PetPowerUpAnsPacket : PacketBase
    {
        /// <summary>
        /// A map of int keys to int values, left null by the constructor.
        /// </summary>
        public Dictionary<int, int> WeekPetPowerUpDataList;

        public PetPowerUpAnsPacket()
            : base(PacketIdEnum.SC_PetPowerUpAnsId)
        {

        }
    }

    public class GainPetIdListAnsPacket : PacketBase
    {
        public bool isReset;
        public List<int> GainPetIdList;
        
        public GainPetIdListAnsPacket()
            : base(PacketIdEnum.SC_GainPetIdListAnsId)
        {

        }
    }

    public class DisassemblyPetAnsPacket : PacketBase
    {
        /// <summary>
        /// The request sends a list of pet UIDs; the answer is an int array that is not allocated
        /// here.
        /// </summary>
        public int[] ItemArray;

        public DisassemblyPetAnsPacket()
            : base(PacketIdEnum.SC_DisassemblyPetAnsId)
        {

        }
    }


}
