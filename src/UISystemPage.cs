/*
 * Provides a shared system page that holds the common dialogs, the connecting indicator, tutorial
 * and chat widgets. Instance finds the page in the UI tree or builds it from a prefab.
 * Channel-entry messages go to either the in-page chat or the outer chat, chosen by the chat
 * server's object name, and are also broadcast. ShowConnecting fades the connecting indicator in
 * or out.
 */
using UnityEngine;
using System.Collections;
using BestHTTP;
using BestHTTP.SocketIO;
using DS_ServerClient;


using UnityCommon;
using Newtonsoft.Json.Linq;

public class UISystemPage : MonoBehaviour
{
    public static UISystemPage Instance {
        get {
            // Unity's overloaded ! is also true for a destroyed object, so a destroyed page is
            // looked up or built again.
            if(!instance) {
                GameObject obj = GameObject.Find("UIRoot/Camera/Anchor/MainPanel/SystemPage");
                if(!obj)
                {
                    // When the page is not in the scene, the prefab is created under MainPanel
                    // with a zero local position, no rotation and unit scale.
                    GameObject resPre = Resources.Load("UI/Prefab/SystemPage") as GameObject;
                    obj = Instantiate(resPre) as GameObject;
                    obj.name = "SystemPage";
                    obj.transform.parent = DSUIRoot.Instance.MainPanel;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localRotation = Quaternion.identity;
                    obj.transform.localScale = Vector3.one;
                }
                instance = obj.GetComponent<UISystemPage>();
            }
            return instance;
        }
    }
    private static UISystemPage instance = null;

    public GameObject connecting;
    public UIDialog dialog;
    public UIMailDialog maildialog;
    public UIDialogVar dialogvar;
    public UICommandInput commandInput;
    public UITutorial m_tutorial;
    public UITutorialInputCollider m_tutorialinputcollider;
    public UIStageChat m_stagechat;
    public UITutorialInputCollider m_stagechatinputcollider;
    public UITexture screenTexture;
    public UIPopupMessage popup;
    public UIOfferDlg m_offerdlg;
    public UIWaiting m_waiting;
    public UIRewardInfoDialog m_rewardinfodlg;
    public UIChat m_uiChat;
    public UIChat m_uiChatOut;
    public UIDialog_Banner DialogBanner;

    public GameObject BotButtons;
    public GameObject TopPlayerInfo;
    public GameObject DefaultBG;
    public GameObject LoginEvent;

    public UIChat UIChatOut()
    {
        // The outer chat is looked up by the child name "Chatting" under MainPanel; if it is
        // absent the field stays null and the lookup repeats on the next call.
        if ( null == m_uiChatOut )
        {
            GameObject tmpObject = DSUtil.FindChild(DSUIRoot.Instance.MainPanel.gameObject, "Chatting");

            if ( null != tmpObject )
                m_uiChatOut = tmpObject.GetComponent<UIChat>();
        }

        return m_uiChatOut;
    }

    public bool IsChatting()
    {
        // Since && binds tighter than ||, this is true when either chat object exists and is
        // active in the hierarchy; it reads the outer-chat field directly without a lookup.
        if ( null != Instance.m_uiChat && Instance.m_uiChat.gameObject.activeInHierarchy ||
             null != Instance.m_uiChatOut && Instance.m_uiChatOut.gameObject.activeInHierarchy )
        {
            return true;
        }

        return false;
    }

    public void StartCoroutine_ChannelEntreeMsgAdd( string aChannel )
    {
        string Msg = null;
        // Clan channels get the BJ entry text, others the channel name plus the entry text, both
        // wrapped in an NGUI colour tag.
        bool AddBJ = m_uiChat.IsClanChat( aChannel );
        if ( AddBJ )
            Msg = string.Format( "[f7941d]{0} {1}[-]", DSUtil.OutputString( "STR_BJ_CHATTING", StringTableType.UI ), DSUtil.OutputString( "STR_UI_CHAT_ROOM_ENTREE_BJ", StringTableType.UI ) );
        else
            Msg = string.Format( "[f7941d]{0}{1}[-]", aChannel, DSUtil.OutputString( "STR_UI_CHAT_ROOM_ENTREE", StringTableType.UI ) );

        // Which window gets the line depends on the chat server's object name; for any other name
        // neither window is updated, but the broadcast below still happens.
        if ( "Chat" == ServerMgr_Chat.Instance.ChatObjectName )
        {
            m_uiChat.ListAdd( Msg );

            if ( AddBJ )
                m_uiChat.SetChannelString( DSStr.Get( DSStrID.STR_BJ_CHATTING ) );
            else
                m_uiChat.SetChannelString( aChannel );
        }
        else if ( "Chatting" == ServerMgr_Chat.Instance.ChatObjectName )
        {
            UIChatOut().ListAdd( Msg );

            if ( AddBJ )
                UIChatOut().SetChannelString( DSStr.Get( DSStrID.STR_BJ_CHATTING ) );
            else
                UIChatOut().SetChannelString( aChannel );
        }

        BroadCastingMgr.instance.AddMessage(Msg, BroadCastingType.CHANNEL );
    }

    public void ShowConnecting(bool show)
    {
        // Stopping all coroutines cancels a pending hide, so showing right after hiding is not
        // undone by the old 0.2 s deactivation.
        StopAllCoroutines();
        StartCoroutine(ShowConnectingCoroutine(show));
    }

    IEnumerator ShowConnectingCoroutine(bool show)
    {
        if (show)
        {
            connecting.SetActive(true);
            TweenAlphaChildren.Begin(connecting, 0.2f, 1f);
        }
        else
        {
            // Hiding fades out over 0.2 s and only deactivates the indicator after that same
            // delay.
            TweenAlphaChildren.Begin(connecting, 0.2f, 0f);
            yield return new WaitForSeconds(0.2f);
            connecting.SetActive(false);
        }
    }

    void OnApplicationQuit()
    {
    }
}
