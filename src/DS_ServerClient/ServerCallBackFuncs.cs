/*
 * Static handlers for connection results and dialog buttons. Success callbacks drop the finished
 * packet from ServerMgr's pending list and hide the connecting indicator. Failure callbacks either
 * retry the connection or show a reconnect dialog whose button clears all pending packets. Other
 * dialog handlers quit the app, return to the title page, open an external page or request the
 * user's full data again. FailReConnectedCount is also reset to zero by the raid session after a
 * successful connect.
 */
using GALRALIX;
using DS_Data;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using DS.UI;
using System;
using UnityEngine;

namespace DS_ServerClient
{
	static class ServerCallBackFuncs
	{
        /// <summary>
        /// Counts failed connections since the last reset; FailConnected_Callback resets it at 5
        /// and the raid session resets it on a successful connect.
        /// </summary>
        public static int FailReConnectedCount = 0;

        public static void FailConnected_Dialog (bool dialogValue)
        {
            Application.Quit() ; 
        }

        public static void FailReconnected_Dialog (bool dialogValue) 
        {
            // Drops every pending packet, so nothing queued before the failure is resent.
            ServerMgr.Instance.RemovePacketAll();
        }
        
        public static void ReturnToMain_Dialog (bool dialogValue) 
        {
            // Zeroed here and before each reconnect dialog; its effect is set by UITitle.
            UITitle.m_buttonenable = 0.0f;
            GALRALIX.UI.ChangePage( "Common_Title" );
        }
        
        public static void VerifyDataAnsError_Dialog(bool dialogValue)
        {
            RequestUserFullDataPacket packet = new RequestUserFullDataPacket();
            // The first verification error sends NORMAL and sets IsVerifyData; every later one
            // sends NORMAL_INIT.
            if(LoginManager.instance.IsVerifyData)
                packet.Reason = FullDataReason.NORMAL_INIT;
            else 
            {
                LoginManager.instance.IsVerifyData = true;
                packet.Reason = FullDataReason.NORMAL;
            }

            GALRALIX.Server.Send(packet);
        }
        
        public static void PotionDataError_Dialog(bool dialogValue)
        {
            RequestUserFullDataPacket packet = new RequestUserFullDataPacket();
            packet.Reason = FullDataReason.CHEAT;

            GALRALIX.Server.Send(packet);
        }
        
        public static void AppDownloadLink_Dialog(bool dialogValue)
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=com.valrevo.dungeon");
        }

        public static void SuccessInitConnected_Callback()
        {
            // The first connection's packet is removed by the fixed id 0 instead of by a packet id
            // passed in.
            ServerMgr.Instance.RemovePacket( 0 );
            ServerMgr.Instance.HideConnecting() ; 
        }        
		
        public static void SuccessSend_UseItem_Callback(PacketIdEnum p_SuccessPacketId)
        {
            ServerMgr.Instance.RemovePacket( p_SuccessPacketId );
            ServerMgr.Instance.HideConnecting() ; 
        }           
		
        public static void SuccessSend_Callback( PacketIdEnum p_SuccessPacketId )
        {
            ServerMgr.Instance.RemovePacket( p_SuccessPacketId );
            ServerMgr.Instance.HideConnecting() ; 
        }

		/// 서버 연결 시간내 패킷 송신 실패 
		///initconnect
        public static void FailInitConnected_Callback( )
        {  
			bool isShowDialog = GALRALIX.UI.IsShowDialog() ; 
            // Only one dialog is shown at a time; if one is already open, this failure gives no
            // feedback.
            if ( isShowDialog == false )
            {
                string message = DSUtil.OutputString("STR_SCRIPT_SEVER_RECONNECT",StringTableType.UI);				
                GALRALIX.UI.ShowDialog( UIDialog.Type.OK, message, true, FailReconnected_Dialog);
                UITitle.m_buttonenable = 0.0f ; 
            }
        }
        
		/// 연결이 끊어짐 
		///connected
        public static void FailConnected_Callback( )
        {
            // The count grows even when a dialog is open and no retry happens. Calls 1 through 4
            // reconnect, and call 5 shows the dialog and resets the count to 0.
            FailReConnectedCount++;
            bool isShowDialog = GALRALIX.UI.IsShowDialog() ; 
            if ( isShowDialog == false )
            {
                if (FailReConnectedCount >= 5)
                {
                    FailReConnectedCount = 0;
                    string message = DSUtil.OutputString("STR_SCRIPT_SEVER_RECONNECT", StringTableType.UI);
                    GALRALIX.UI.ShowDialog(UIDialog.Type.OK, message, true, FailReconnected_Dialog);
                    UITitle.m_buttonenable = 0.0f;
                }
                else
                {
                    ServerMgr.Instance.Reconnection();
                }
            }
        }
		
        public static void FailSendPacket_Callback( PacketIdEnum p_SuccessPacketId )
        {
            // The failed packet is removed whether or not a dialog can be shown.
            ServerMgr.Instance.RemovePacket( p_SuccessPacketId );
        
			bool isShowDialog = GALRALIX.UI.IsShowDialog() ; 
			if ( isShowDialog == false )
            {
                string message = DSUtil.OutputString("STR_SCRIPT_SEVER_RECONNECT",StringTableType.UI);
                GALRALIX.UI.ShowDialog( UIDialog.Type.OK, message, true, FailReconnected_Dialog);
                UITitle.m_buttonenable = 0.0f ; 
            }
        }
    }
}
