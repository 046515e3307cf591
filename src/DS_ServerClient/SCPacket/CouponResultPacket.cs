/*
 * Coupon outcome for UseCouponPacket, carrying only an error code.
 */
namespace DS_ServerClient.SCPacket
{
    public class CouponResultPacket : PacketBase
    {
        public ContentsErrorCode ErrorCode;

        public CouponResultPacket()
            : base(PacketIdEnum.SC_CouponResultId)
        {
        }
    }
}
