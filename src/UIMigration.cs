/*
 * Runs the account migration form, whose fields are emptied each time it is enabled. On enter it
 * sends this device's machine id with the typed account id and password, and waits for the reply
 * in a coroutine. On success it clears the stored migration password, deletes the save file and
 * tells the dungeon manager migration is complete; any other error code appears in an OK dialog.
 */
using System;
using UnityEngine;
using static DS_Client_Network.Network.Session;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using DS_ServerClient;
using Newtonsoft.Json.Linq;

public class UIMigration :MonoBehaviour {

    public UIInput AccountID;
    public UIInput Password;

    void OnEnable()
    {
        AccountID.value = string.Empty;
        Password.value = string.Empty;
    }



    void OnMigrationEnterClicked()
    {
        ChangeMachineReqPacket reqpacket = new ChangeMachineReqPacket();
        reqpacket.MachineId = ServerMgr.Instance.MachineId;
        reqpacket.ServiceId = AccountID.value;
        reqpacket.Password = Password.value;
        StartCoroutine(GALRALIX.Server.SendAndWait(reqpacket,
            (Newtonsoft.Json.Linq.JObject ansString) =>
            {
                OnAnsChangeMachineReqPacket(ansString);
            }
           )
        );
    }

    void OnAnsChangeMachineReqPacket(Newtonsoft.Json.Linq.JObject p_ChangeMachineAnsPacket)
    {
        ChangeMachineAnsPacket ansPacket = p_ChangeMachineAnsPacket.ToObject<ChangeMachineAnsPacket>();
        if (ansPacket.ErrorCode == DS_ServerClient.ContentsErrorCode.SUCCESS)
        {
            PlayerData.Instance.m_machinechangepassword = string.Empty;
            PlayerData.Instance.DeleteSaveFile();
            DungeonManager.Instance.MigrationComplete();
        }
        else
        {
            string str = DSUtil.OuputShareErrorString(ansPacket.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, str);
        }
    }
}
