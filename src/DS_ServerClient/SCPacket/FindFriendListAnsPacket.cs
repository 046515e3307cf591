using System.Collections.Generic;

namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// 요청한 이메일에 상응하는 유저 정보를 찾은 결과를 전송한다.
    /// </summary>
    public class FindFriendListAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 유저 데이터 조회 실패, 2 = 캐릭터 데이터 조회 실패, 3 = 관계 정보 조회 실패]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// 검색된 유저 명단
        /// </summary>
        public List<FriendData> FindUserList = new List<FriendData>();

        /// <summary>
        /// FindUserList is created empty at construction, so a search with no matches still sends a
        /// list rather than null.
        /// </summary>
        public FindFriendListAnsPacket()
            : base(PacketIdEnum.SC_FindFriendListAnsId)
        {

        }
    }
}
