/*
 * Runs the invite-code screen. It shows the player's own code and its use count, takes a
 * 10-character code from another player and sends it to the server, and offers ways to share the
 * player's own code. The server's answer is handled in OnAnsPacket; on success the code is marked
 * as used locally and saved. The share title and text come from the Social table, with the
 * player's invite code put into MESSAGE. A one-second countdown, lowered in Update, drops repeated
 * share taps.
 */
using UnityEngine;
using DS_ServerClient;

public class UIFriendInvite : MonoBehaviour
{
    // 入力FieldのGameObject
    public UIInput FriendCodeInput;
    public UILabel MyFriendCode;
    public UILabel CurrentInviteCount;

    // 招待する文字列
    string m_title;
    string m_message;

    public GameObject m_androidroot;
    public GameObject m_othersroot;

    /// <summary>
    /// Share cooldown in seconds: each share sets it to 1, and Update lowers it by frame time, so
    /// taps are accepted again once it is at or below zero.
    /// </summary>
    float m_clicktimer=0.0f;

    void OnEnable()
    {
        m_clicktimer = 0.0f;
        // フォームを初期化する
        FriendCodeInput.activeTextColor = new Color(0.675f, 0.675f, 0.675f);
        FriendCodeInput.value = DSUtil.OutputString( "ENTER_FRIENDCODE_DEFAULT", StringTableType.UI );
        MyFriendCode.text = PlayerData.Instance.InviteCode;
        CurrentInviteCount.text = string.Format(DSUtil.OutputString("YOURFRIENDCODEROOT_INFO", StringTableType.UI), PlayerData.Instance.InviteCodeUsedCount);
        
        m_title = DSTableDB.Social.rowsByNAME["TITLE"].DATA;
        m_message = DSTableDB.Social.rowsByNAME["MESSAGE"].DATA;
        // The invite code fills MESSAGE's {0} slot; a MESSAGE without that slot is used unchanged.
        m_message = string.Format(m_message, PlayerData.Instance.InviteCode);

        // Only the root for the running platform is shown, so the other root stays hidden.
        bool isAndroid = Application.platform == RuntimePlatform.Android;
        // Only the share root for the running platform is active, Android or any other.
        m_androidroot.SetActive(isAndroid);
        m_othersroot.SetActive(!isAndroid);
    }

    void Update()
    {
        m_clicktimer -= Time.deltaTime;
    }

    void OnFrindCodeClicked()
    {
        // フォームをクリックした時に初期化
        FriendCodeInput.value = string.Empty;
        FriendCodeInput.activeTextColor = new Color(0f, 0f, 0f);
    }

    //
    // 友達コードが押された
    //
    void OnEnterFrindCodeClicked()
    {
        // 入力チェックやら
        if ( string.IsNullOrEmpty( FriendCodeInput.value ) || FriendCodeInput.value.Length != 10 )
        {
            // Empty input, or any length other than 10, shows an error and sends nothing.
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("INVITE_CODE_LENGTH_ERROR", StringTableType.UI), true, null);
            return;
        }

        // A code can be used only once per player; this local flag stops a repeat before it
        // reaches the server.
        if (PlayerData.Instance.FriendInviteCodeUsed == true)
        {
            // もう使用済みチミー.
            GALRALIX.UI.ShowErrorDialog(ContentsErrorCode.USED_FRIENDCODE);
            return;
        }

        // The server's answer comes back through OnAnsPacket.
        GALRALIX.Server.Send(new CSPacket.InviteCodeUsePacket
        {
            Code = FriendCodeInput.value
        }, gameObject);
    }

    void OnAnsPacket(DS_Client_Network.Network.Session.RecvPacket packet)
    {
        // Packets with any other ID are ignored.
        if (packet.ID == (int)PacketIdEnum.SC_InviteCodeUseResultId)
        {
            var scPacket = packet.PacketObject.ToObject<SCPacket.InviteCodeUseResultPacket>();
            if (scPacket.ErrorCode == ContentsErrorCode.INVITE_CODE_USE_SUCCESS)
            {
                // Saving right away keeps the used flag after a restart, so the check in
                // OnEnterFrindCodeClicked blocks later attempts.
                PlayerData.Instance.FriendInviteCodeUsed = true;
                PlayerData.Instance.SaveDataToFile(false); // 一応保存させておく.

                string err = DSUtil.OutputString("STR_UI_FRIEND_INVITE_SUCCESS", StringTableType.UI);
                GALRALIX.UI.ShowDialog(UIDialog.Type.OK, err, true, null);
            }
            else
            {
                // 使用済みだったり.
                GALRALIX.UI.ShowErrorDialog(scPacket.ErrorCode);
            }
        }
    }

    void OnFriendCodeCopyClicked()
    {
        // Copies the player's own code, not the text typed in the field.
        DSUtil.Clipboard = PlayerData.Instance.InviteCode;
    }

    void OnClickAndroidSNS()
    {
        // Taps less than a second after the last share are dropped.
        if (m_clicktimer > 0.0f)
        {
            return;
        }
        m_clicktimer = 1.0f;

        // Builds an Android send intent with the title as subject and the message as plain text,
        // then starts it from Unity's current activity so the system share chooser handles it.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), m_title);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), m_message);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    /// <summary>
    /// The message is URL-escaped before being appended to the share address, so spaces and symbols
    /// arrive intact; the language is fixed to ja.
    /// </summary>
    void OnClickTwitter()
    {
        if (m_clicktimer > 0.0f)
        {
            return;
        }
        m_clicktimer = 1.0f;

        // ツイート
        Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(m_message) + "&lang=" + WWW.EscapeURL("ja"));
    }

    /// <summary>
    /// Same cooldown as the other share buttons, then the escaped message is opened as a share
    /// address.
    /// </summary>
    void OnClickLine()
    {
        if (m_clicktimer > 0.0f)
        {
            return;
        }
        m_clicktimer = 1.0f;

        // LINEへ送信
        Application.OpenURL("http://line.me/R/msg/text/?" + WWW.EscapeURL(m_message));
    }
}
