namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// 친구 신청을 완료한 후 정보를 클라이언트에 전송한다.
    /// </summary>
    public class AddFriendAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 이미 존재하는 이메일 주소, 2 = 가능한 이메일 주소(이미 친구신청함), 3 = 가능한 이메일 주소]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// ErrorCode starts at the enum's zero value, which the codes above list as success, so it
        /// must be set on every failure path.
        /// </summary>
        public AddFriendAnsPacket()
            : base(PacketIdEnum.SC_AddFriendAnsId)
        {

        }
    }
}
