namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// 보낸 친구 요청을 수락한 후 요청자 유저의 프로필 정보를 전송한다.
    /// </summary>
    public class AcceptFriendAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 없는 요청 정보, 2 = 승락 대기 정보에서 데이터를 읽어오지 못했음(발생하면 안됨), 3 = 데이터 베이스 처리 오류, 4 = 경험치 보상 처리 실패, 5 = 친구 최대 수 초과]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// 새로 친구로 등록한 유저 정보
        /// </summary>
        public FriendData NewFriendData;

        /// <summary>
        /// 보상 경험치
        /// </summary>
        public int Exp;

        /// <summary>
        /// NewFriendData stays null and Exp stays 0 unless the sender fills them. On a failure code
        /// they carry nothing to apply.
        /// </summary>
        public AcceptFriendAnsPacket()
            : base(PacketIdEnum.SC_AcceptFriendAnsId)
        {

        }
    }

    /// <summary>
    /// 보낸 친구 요청을 거절 처리한 결과
    /// </summary>
    public class RefuseFriendAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 이메일 주소에 해당하는 유저가 없음(발생하면 안됨), 2 = 대기 명단에 요청 유저 정보 없음, 3 = 데이터 베이스 처리 오류]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// 거절한 유저 uuid
        /// </summary>
        public long RequestorUserId;

        /// <summary>
        /// RequestorUserId names which pending request was refused, so the receiver can drop that
        /// one entry from its wait list.
        /// </summary>
        public RefuseFriendAnsPacket()
            : base(PacketIdEnum.SC_RefuseFriendAnsId)
        {
        }
    }
}
