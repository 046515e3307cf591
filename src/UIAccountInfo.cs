/*
 * Shows the account's service id and a machine-change password, and lets the player either set
 * that password once or copy it afterwards. OnEnable fills both fields from ServerMgr and
 * PlayerData, then calls UpdateUI. UpdateUI picks the password button's mode by whether PlayerData
 * already holds a non-empty password. In set mode, a click starts a coroutine that asks for
 * confirmation in a yes/no dialog and sends RegisterMachineChangeInfoPacket. A successful answer
 * stores the input text in PlayerData, so the next UpdateUI switches to copy mode.
 */
using UnityEngine;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using Newtonsoft.Json.Linq;
using System.Collections;

public class UIAccountInfo : MonoBehaviour
{
    public UILabel m_account;
    public UIInput m_password;
    public UILabel m_passbutton;

    void OnEnable()
    {
        m_account.text = ServerMgr.Instance.ServiceId;
        m_password.value = PlayerData.Instance.m_machinechangepassword;
        UpdateUI();
    }

    // Refresh UI
    void UpdateUI()
    {
        // A stored, non-empty password disables the input so the registered value can no longer be
        // edited, and relabels the button as copy.
        if (PlayerData.Instance.m_machinechangepassword.Length > 0)
        {
            m_password.enabled = false;
            m_passbutton.text = DSUtil.OutputString("STR_UI_COPY", StringTableType.UI);
        }
        else
        {
            m_password.enabled = true;
            m_passbutton.text = DSUtil.OutputString("STR_UI_ACCOUNTINFO_SETPASS", StringTableType.UI);
        }
    }

    void OnClickPassword()
    {
        // Branches on the same test as UpdateUI, so the action taken matches the label UpdateUI
        // last set.
        if (PlayerData.Instance.m_machinechangepassword.Length > 0)
        {
            // copy
            DSUtil.Clipboard = PlayerData.Instance.m_machinechangepassword;
        }
        else
        {
            StartCoroutine(SetMachinePassword());
        }
    }

    IEnumerator SetMachinePassword()
    {
        bool confirm = false;
        string msg = string.Format(DSUtil.OutputString("STR_UI_SETPASS_CONFIRM", StringTableType.UI), m_password.value);
        // The dialog callback writes the player's choice into confirm; the coroutine waits here
        // until the dialog closes before reading it.
        yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.YES_NO, msg, true, (x) => confirm = x));
        if (confirm)
        {
            RegisterMachineChangeInfoPacket Packet = new RegisterMachineChangeInfoPacket();
            Packet.Password = this.m_password.value;

            // Send
            yield return StartCoroutine(GALRALIX.Server.SendAndWait(Packet, OnAnsChangeMachineReqPacket));
        }
    }

    void OnAnsChangeMachineReqPacket(JObject p_ChangeMachineAnsPacket)
    {
        RegisterMachineChangeInfoAnsPacket _ans = p_ChangeMachineAnsPacket.ToObject<RegisterMachineChangeInfoAnsPacket>();
        if (_ans.ErrorCode == DS_ServerClient.ContentsErrorCode.SUCCESS)
        {
            // Storing the value makes the following UpdateUI lock the input and turn the button
            // into copy; on error nothing is stored and set mode remains.
            PlayerData.Instance.m_machinechangepassword = this.m_password.value;
            UpdateUI();
        }
        else
        {
            string msg = DSUtil.OuputShareErrorString(_ans.ErrorCode);
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, msg, true, null);
        }
    }

    void OnClickMigration()
    {
        // Pops this page before pushing the migration page, so the migration page takes this
        // page's place instead of stacking above it.
        GALRALIX.UI.PopPage();
        GALRALIX.UI.PushPage("Etc_Migration");
    }

    void OnClickCopyAccount()
    {
        DSUtil.Clipboard = ServerMgr.Instance.ServiceId;
    }
}
