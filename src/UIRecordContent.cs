/*
 * Starts the chat connection each time this record view is enabled, but only once a first login
 * has happened and 0.5 s have passed since Start. When disabled, it clears the notice and hides
 * the chat object if a connection was started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DS_ServerClient;
using DS_Client_Network;

public class UIRecordContent : MonoBehaviour
{
    //드레그 스코롤 뷰
    public UIScrollView m_draggablePanel;

    public UIChat m_uiChat;
    public UILabel m_notice;

    bool bStart;
    bool bEnable;
    bool bOnceUpdate;

    private void Awake()
    {
        // Registers this instance in a static field on User_Chat, so the latest awakened instance
        // replaces any earlier one.
        User_Chat.m_record = this;
    }

    System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        bStart = true;
    }

    void OnEnable()
    {
        // Marks that a connection is due; Update consumes this flag.
        bEnable = true;
        m_notice.transform.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        m_notice.text = String.Empty;
        // The chat object is hidden only if this enable period actually started a connection.
        if (bOnceUpdate)
        {
            m_uiChat.gameObject.SetActive(false);
            bOnceUpdate = false;
        }
    }

    void Update()
    {
        if (ServerMgr.Instance == null || ServerMgr.Instance.FirstLogin == false)
            return;

        if (bStart && bEnable)
        {
            ServerMgr_Chat.Instance.ConnectionStart(m_uiChat.gameObject);
            // Clearing bEnable limits each enable period to one ConnectionStart call.
            bEnable = false;
            bOnceUpdate = true;
        }
    }
}
