/*
 * When it receives OnChatOpen, starts the chat server connection and passes it the system page's
 * chat UI object.
 */
using UnityEngine;

public class UIButtonChatOpen : MonoBehaviour
{
	void OnChatOpen()
	{
		ServerMgr_Chat.Instance.ConnectionStart(UISystemPage.Instance.m_uiChat.gameObject);
	}
}
