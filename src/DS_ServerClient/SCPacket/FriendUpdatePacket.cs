using System;
using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// 친구 삭제 처리 응답 패킷
    /// </summary>
    public class DeleteFriendAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 친구 정보를 찾을 수 없음, 2 = 유저 정보를 찾을 수 없음, 3 = 친구 정보를 읽지 못함, 4 = 친구 정보를 삭제하지 못함]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// 삭제된 유저 Id
        /// </summary>
        public long DeleteUserId;

        /// <summary>
        /// DeleteUserId tells the receiver which friend to remove from its list.
        /// </summary>
        public DeleteFriendAnsPacket()
            : base(PacketIdEnum.SC_DeleteFriendAnsId)
        {

        }
    }

    /// <summary>
    /// 메모를 갱신한 결과
    /// </summary>
    public class UpdateMemoAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 개인 정보를 확인할 수 없음, 2 = 친구 정보를 확인할 수 없음, 3 = 친구 정보를 읽지 못함, 4 = 데이터 베이스 처리 오류]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// 변경된 메모
        /// </summary>
        public string Memo;

        /// <summary>
        /// Memo carries the note as stored after the update, for the receiver to show.
        /// </summary>
        public UpdateMemoAnsPacket()
            : base(PacketIdEnum.SC_UpdateMemoAnsId)
        {

        }
    }

    /// <summary>
    /// 지속 경험치 획득 쿨타임 리셋용 패킷
    /// </summary>
    public class ResetFriendCoolTimePacket : PacketBase
    {
        /// <summary>
        /// One entry per friend whose cooldown changed.
        /// </summary>
        public class UpdateData
        {
            public long UserUID;
            public DateTime EndCoolTime;
        }

        public List<UpdateData> CoolTimeList;

        public ResetFriendCoolTimePacket()
            : base(PacketIdEnum.SC_ResetFriendCoolTimeId)
        {
            // The list is created here, so a packet with no cooldown changes still carries an
            // empty list, never null.
            CoolTimeList = new List<UpdateData>();
        }
    }

    /// <summary>
    /// 신규 팜 여부 정보를 확인한 결과 패킷
    /// </summary>
    public class FriendNewMarkAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [true : 신규 방문해서 결과 보상을 받을 수 있음, false : 할 수 있는 일이 없음]
        /// </summary>
        public bool IsNew;

        /// <summary>
        /// 현재 invite code로 가입한 갯수
        /// </summary>
        public int InviteCodeUsedCount;

        /// <summary>
        /// IsNew defaults to false and InviteCodeUsedCount to 0 until the sender sets them.
        /// </summary>
        public FriendNewMarkAnsPacket()
            : base(PacketIdEnum.SC_FriendNewMarkAnsId)
        {

        }
    }
}
