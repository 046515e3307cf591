/*
 * Registers a migration password. The input is cleared on enable and its length checked locally
 * before the packet is sent, with this object as the reply target; OnAnsPacket handles the answer.
 */
using System;
using UnityEngine;
using static DS_Client_Network.Network.Session;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using DS_ServerClient;
using Newtonsoft.Json.Linq;

public class UIMigrationPWDialog :MonoBehaviour {

    public UIInput PassWord;

    void OnEnable()
    {
        PassWord.value = string.Empty;
    }
    void OnPWEnterClicked()
    {
        // Accepts 4 to 8 characters inclusive; a 3-character entry shows the length error and
        // sends nothing.
        if(PassWord.value.Length < 4 ||
             PassWord.value.Length > 8)
        {
            string str = DSUtil.OuputShareErrorString(ContentsErrorCode.INVALID_PASSWORD_LENGTH);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, str);
            return;
        }
        RegisterMachineChangeInfoPacket repacket = new RegisterMachineChangeInfoPacket();
        repacket.Password = PassWord.value;
        GALRALIX.Server.Send(repacket, gameObject);
    }

    void OnCancelClicked()
    {
        gameObject.SetActive(false);
    }

    void OnAnsPacket(RecvPacket packet)
    {
        // Only the reply with id 1102 is handled. The dialog closes only on success, so after an
        // error the user can retry.
        if (packet.ID == 1102)
        {
            RegisterMachineChangeInfoAnsPacket ansPacket = packet.PacketObject.ToObject<RegisterMachineChangeInfoAnsPacket>();
            if (ansPacket.ErrorCode == ContentsErrorCode.SUCCESS)
            {
                string msg = DSUtil.OutputString("MIGRATION_SUCCESS_MESSAGE", StringTableType.UI);
                GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg);
                gameObject.SetActive(false);
            }
            else
            {
                string str = DSUtil.OuputShareErrorString(ansPacket.ErrorCode);
                GALRALIX.UI.ShowDialog(UIDialog.Type.OK, str);
            }
        }
    }
}
