/*
 * Answer to LoginPacket with the login type, redirect address, reset day, standard time, banner
 * flag, test-server flag, present point and the user's login data, the last of which is
 * preallocated.
 */
using System;

namespace DS_ServerClient.SCPacket
{
    public class UserLoginDataPacket : PacketBase
    {
        public LoginType LoginType;
        public string RedirectIp;
        public int StageResetDay;
        public DateTime StandardTime;

        public int BannerValue;     // 공지 문구 출력시 어떤 언어인지 결정지을 플래그
        public bool IsTestServer;

        public int PresentPoint;

        public UserLoginData MyUserData = new UserLoginData();
        public UserLoginDataPacket() : base(PacketIdEnum.SC_UserLoginDataId) { }
    }
}
