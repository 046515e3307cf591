/*
 * Submits a coupon code string, answered under SC_CouponResultId by CouponResultPacket.
 */
namespace DS_ServerClient.CSPacket
{
    public class UseCouponPacket : ReturnPacket
    {
        public string Code;

        public UseCouponPacket()
            : base(PacketIdEnum.CS_UseCouponId, PacketIdEnum.SC_CouponResultId)
        {
        }
    }
}
