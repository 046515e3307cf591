using System;

namespace DS_ServerClient.SCPacket
{
    /// <summary>
    /// 유저의 상세 프로필 정보 요청에 대한 응답 패킷.
    /// </summary>
    public class DetailFriendInfoAnsPacket : PacketBase
    {
        /// <summary>
        /// 처리 결과
        /// [0 = 성공, 1 = 잘못된 유저 uuid, 2 = 유저 정보 없음, 3 = 캐릭터 정보 없음, 4 = 캐릭터 파츠 장착 데이터 읽기 실패, 5 = 펫 데이터 읽기 실패]
        /// </summary>
        public ContentsErrorCode ErrorCode;

        /// <summary>
        /// 유저 UUID
        /// </summary>
        public long UserId;

        /// <summary>
        /// 마지막 접속 시간
        /// </summary>
        public DateTime LoginTime { get; set; }

        /// <summary>
        /// 유저 닉네임
        /// </summary>
        public string Name;

        /// <summary>
        /// 유저의 레벨
        /// </summary>
        public int Level;

        /// <summary>
        /// 유저의 경험치
        /// </summary>
        public int Exp;

        /// <summary>
        /// 유저의 메모
        /// </summary>
        public string Memo;

        /// <summary>
        /// 유저와의 관계 정보
        /// </summary>
        public UserRelation Relation;

        /// <summary>
        /// 현재 착용중인 케릭터
        /// </summary>
        public int CharId;

        /// <summary>
        /// 현재 착용중인 파츠 리스트 (최대 6개)
        /// </summary>
        public SharedItemData[] EquipmentList = new SharedItemData[6];

        /// <summary>
        /// 현재 슬롯에 배치한 펫 (최대 30개)
        /// </summary>
        public PetInfo[] PetList = new PetInfo[30];

        /// <summary>
        /// Both arrays always have a fixed length: 6 part slots and 30 pet slots. Unused slots keep
        /// their default value, so readers index by slot and skip empty entries rather than
        /// trusting the array length.
        /// </summary>
        public DetailFriendInfoAnsPacket()
            : base(PacketIdEnum.SC_DetailFriendInfoAnsId)
        {

        }
    }
}
