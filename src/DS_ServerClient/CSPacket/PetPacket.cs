/*
 * Client pet requests for creating, equipping, composing, selling, training, building up, powering
 * up, listing gains and disassembling pets. Pets are referred to by int UIDs, singly or in lists,
 * and each ReturnPacket subclass names the SC_ id of its answer. CreatePetReqPacket and
 * PetPowerUpReqPacket derive from PacketBase and declare no reply id.
 */
using System.Collections.Generic;

namespace DS_ServerClient.CSPacket
{
    public class CreatePetReqPacket : PacketBase
    {
        public short PetTableID;

        public CreatePetReqPacket()
            : base(PacketIdEnum.CS_CreatePetId)
        {

        }
    }

    public class EquipPetReqPacket : ReturnPacket
    {
        public byte UsingPetGroupId;           // Pet DeckTypeId

        /// <summary>
        /// Initialized to an empty list, so callers can add entries directly; the UID lists in the
        /// other requests start null and must be assigned.
        /// </summary>
        public List<PetEquipRequestData> PetEquipList = new List<PetEquipRequestData>();

        public EquipPetReqPacket()
            : base(PacketIdEnum.CS_EquipPetReqId, PacketIdEnum.SC_EquipPetAnsId)
        {

        }
    }

    public class ComposePetReqPacket : ReturnPacket
    {
        public int BasePetUID;
        /// <summary>
        /// Null until assigned; ComposePetAnsPacket returns a DeletePetUIDList alongside the
        /// resulting PetInfo.
        /// </summary>
        public List<int> FeedPetUIDList;

        public int TutorialId;
        
        public ComposePetReqPacket()
            : base(PacketIdEnum.CS_ComposePetId, PacketIdEnum.SC_ComposePetAnsId)
        {

        }
    }

    public class SellPetReq : ReturnPacket
    {
        /// <summary>
        /// A list of UIDs goes out, but SellPetAns carries a single PetUID back.
        /// </summary>
        public List<int> PetUIDList;

        public SellPetReq()
            : base(PacketIdEnum.CS_SellPetReqId, PacketIdEnum.SC_SellPetAnsId)
        {

        }
    }

    public class PetTrainingReqPacket : ReturnPacket
    {
        public int BasePetUID;
        public List<int> FeedPetUIDList;

        public int TutorialId;

        public PetTrainingReqPacket()
            : base(PacketIdEnum.CS_PetTrainingReqId, PacketIdEnum.SC_PetTrainingAnsId)
        {

        }
    }

    public class PetBuildUpReqPacket : ReturnPacket
    {
        public int BasePetUID;
        /// <summary>
        /// Unlike compose and training, build-up takes exactly one feed pet UID rather than a list.
        /// </summary>
        public int FeedPetUID;

        public int TutorialId;

        public PetBuildUpReqPacket()
            : base(PacketIdEnum.CS_PetBuildUpReqId, PacketIdEnum.SC_PetBuildUpAnsId)
        {

        }
    }

    public class PetPowerUpReqPacket : PacketBase
    {
        public PetPowerUpReqPacket()
            : base(PacketIdEnum.CS_PetPowerUpReqId)
        {

        }
    }

    public class GainPetIdListReqPacket : ReturnPacket
    {
        public int GainPetTotalTableId;

        public GainPetIdListReqPacket()
            : base(PacketIdEnum.CS_GainPetIdListReqId, PacketIdEnum.SC_GainPetIdListAnsId)
        {

        }
    }

    public class DisassemblyPetReqPacket : ReturnPacket
    {
        public List<int> PetUIdList;

        public DisassemblyPetReqPacket()
            : base(PacketIdEnum.CS_DisassemblyPetReqId, PacketIdEnum.SC_DisassemblyPetAnsId)
        {

        }
    }
}
