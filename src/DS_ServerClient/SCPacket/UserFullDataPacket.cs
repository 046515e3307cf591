/*
 * Full user data push; MyUserData is preallocated rather than starting null.
 */
namespace DS_ServerClient.SCPacket
{
    public class UserFullDataPacket : PacketBase
	{
    	public UserFullData MyUserData = new UserFullData();
		public UserFullDataPacket() : base(PacketIdEnum.SC_UserFullDataId){ }
	}
}
