/*
 * Client requests for the friend list and friend actions. Most derive ReturnPacket and pass their
 * CS id together with an SC answer id; FriendListConfirmReqPacket and UpdateMemoReqPacket derive
 * PacketBase and name no answer. Requests that act on an existing friend name them by a long
 * UserId, while the add, search and detail requests use a name string.
 */
namespace DS_ServerClient.CSPacket
{
    /// <summary>
    /// Carries no fields; its answer id is the one FriendListAnsPacket uses.
    /// </summary>
    public class FriendListReqPacket : ReturnPacket
    {
        public FriendListReqPacket()
            : base(PacketIdEnum.CS_FriendListReqId, PacketIdEnum.SC_FriendListAnsId)
        {

        }
    }

    public class AcceptFriendListReqPacket : ReturnPacket
    {
        public AcceptFriendListReqPacket()
            : base(PacketIdEnum.CS_AcceptFriendListReqId, PacketIdEnum.SC_AcceptFriendListAnsId)
        {

        }
    }

    public class AddFriendReqPacket : ReturnPacket
    {
        public string Name;

        public AddFriendReqPacket()
            : base(PacketIdEnum.CS_AddFriendReqId, PacketIdEnum.SC_AddFriendAnsId)
        {

        }
    }

    public class AcceptFriendReqPacket : ReturnPacket
    {
        public long UserId;

        public AcceptFriendReqPacket()
            : base(PacketIdEnum.CS_AcceptFriendReqId, PacketIdEnum.SC_AcceptFriendAnsId)
        {

        }
    }

    public class RefuseFriendReqPacket : ReturnPacket
    {
        public long UserId;

        public RefuseFriendReqPacket()
            : base(PacketIdEnum.CS_RefuseFriendReqId, PacketIdEnum.SC_RefuseFriendAnsId)
        {

        }
    }

    public class DeleteFriendReqPacket : ReturnPacket
    {
        public long UserId;

        public DeleteFriendReqPacket()
            : base(PacketIdEnum.CS_DeleteFriendReqId, PacketIdEnum.SC_DeleteFriendAnsId)
        {

        }
    }

    /// <summary>
    /// Searches by name with a short Index; its answer id is SC_FindFriendListAnsId.
    /// </summary>
    public class FindUserListReqPacket : ReturnPacket
    {
        public string Name;
        public short Index;

        public FindUserListReqPacket()
            : base(PacketIdEnum.CS_FindUserListReqId, PacketIdEnum.SC_FindFriendListAnsId)
        {

        }
    }

    public class DetailFriendInfoReqPacket : ReturnPacket
    {
        public string Name;

        public DetailFriendInfoReqPacket()
            : base(PacketIdEnum.CS_DetailFriendInfoReqId, PacketIdEnum.SC_DetailFriendInfoAnsId)
        {

        }
    }

    /// <summary>
    /// Sends only a FriendListType and names no answer id.
    /// </summary>
    public class FriendListConfirmReqPacket : PacketBase
    {
        public FriendListType Type;

        public FriendListConfirmReqPacket()
            : base(PacketIdEnum.CS_FriendListConfirmReqId)
        {

        }
    }

    /// <summary>
    /// Carries no fields; answered under SC_FriendNewMarkAnsId.
    /// </summary>
    public class FriendNewMarkReqPacket : ReturnPacket
    {
        public FriendNewMarkReqPacket()
            : base(PacketIdEnum.CS_FriendNewMarkReqId, PacketIdEnum.SC_FriendNewMarkAnsId)
        {

        }
    }

    public class UpdateMemoReqPacket : PacketBase
    {
        public string Memo;

        public UpdateMemoReqPacket()
            : base(PacketIdEnum.CS_UpdateMemoReqId)
        {

        }
    }

    /// <summary>
    /// Carries no fields; its answer id SC_StrangerPartyMemberAnsId is the one
    /// StrangerPartyMemberAnsPacket uses.
    /// </summary>
    public class StrangerPartyMemberReqPacket : ReturnPacket
    {
        public StrangerPartyMemberReqPacket()
            : base(PacketIdEnum.CS_StrangerPartyMemberReqId, PacketIdEnum.SC_StrangerPartyMemberAnsId)
        {

        }
    }

    /// <summary>
    /// Sends a code string; its answer id is SC_InviteCodeUseResultId.
    /// </summary>
    public class InviteCodeUsePacket : ReturnPacket
    {
        public string Code;

        public InviteCodeUsePacket()
            : base(PacketIdEnum.CS_InviteCodeUseId, PacketIdEnum.SC_InviteCodeUseResultId)
        {

        }
    }
}
