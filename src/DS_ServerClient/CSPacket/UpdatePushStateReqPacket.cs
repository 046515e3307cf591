/*
 * Carries the same push settings as LoginPacket, but as auto-properties and without a reply id.
 */
namespace DS_ServerClient.CSPacket
{
    public class UpdatePushStateReqPacket : PacketBase
    {
        public UpdatePushStateReqPacket() : base(PacketIdEnum.CS_UpdatePushStateReqId){ }
        public string DeviceId { get; set; }
        public bool IsPushOn { get; set; }
        public bool IsIos { get; set; }
    }
}
