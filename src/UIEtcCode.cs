/*
 * Coupon code entry. Submitting sends the entered text in a UseCouponPacket, with this GameObject
 * as reply target, and empties the field. OnAnsPacket turns the result's error code into a
 * localized message and shows it in a dialog.
 */
using UnityEngine;
using System;
using static DS_Client_Network.Network.Session;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIEtcCode : MonoBehaviour 
{
	public UIInput m_inputcode;
	
	void OnEnable()
	{
		m_inputcode.value = string.Empty;
	}
	
	private void OnCodeSubmitButtonClicked(GameObject source)
	{
		string input = m_inputcode.value;

		// Only an empty value or a single space is rejected; other whitespace is sent as typed.
		if (input == " " || input == string.Empty)
		{
			return ;
		}
		
		UseCouponPacket req = new UseCouponPacket();
		req.Code = input;

		GALRALIX.Server.Send(req, gameObject);

		m_inputcode.value = string.Empty;
	}
	
	private void OnAnsPacket(RecvPacket ans)
	{
		string msg = null;

		// Other packet ids, and error codes not listed below, leave msg null and show nothing.
		if (ans.ID == 1089)
		{
			var packet = ans.PacketObject.ToObject<CouponResultPacket>();

			switch (packet.ErrorCode)
			{
			case ContentsErrorCode.SUCCESS:
				msg = DSUtil.OutputString("STR_UI_COUPON_COSUME_SUCCESS", StringTableType.UI);
				break;
			case ContentsErrorCode.INVALID_COUPON_CODE:
				msg = DSUtil.OutputString("STR_CAUTION_INVALID_COUPON_CODE", StringTableType.UI);
				break;
			case ContentsErrorCode.CANNOT_USE_SAME_SEASON_COUPON_GROUP:
				msg = DSUtil.OutputString("STR_CAUTION_CANNOT_USE_SAME_SEASON_COUPON_GROUP", StringTableType.UI);
				break;
			case ContentsErrorCode.ALREADY_USED_COUPON:
				msg = DSUtil.OutputString("STR_CAUTION_ALREADY_USED_COUPON", StringTableType.UI);
				break;
			case ContentsErrorCode.ALL_CONSUMED_COUPON:
				msg = DSUtil.OutputString("STR_CAUTION_ALL_CONSUMED_COUPON", StringTableType.UI);
				break;
			case ContentsErrorCode.EXPIRED_COUPON:
				msg = DSUtil.OutputString("STR_CAUTION_EXPIRED_COUPON", StringTableType.UI);
				break;
			}
		}

		if (null != msg)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg, true);
		}
	}
}
