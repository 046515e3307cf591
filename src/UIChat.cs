/*
 * Chat window that lists messages, sends typed text and requests channel changes. Open stores a
 * list of lines and raises a flag. The first Update after Start with both the enable and open
 * flags set clears the text list, refills it from that list, restores the channel label and sets
 * m_bInstance. ListAdd and channel picks are ignored until then, and OnDisable clears m_bInstance
 * again. bTouchChannelWindow lets the mouse release that follows a channel-window touch be skipped
 * once instead of closing the window.
 */
using UnityEngine;
using System.Collections.Generic;
using GALRALIX;
using DS_Client_Network;
using DS_ServerClient;

// UIChat에서 보여주기 전처리
public class UIChat : MonoBehaviour 
{
	public GameObject m_channelWindow = null;
	public UIInput m_inputStr = null;
	public UITextList m_textList = null;
	public UILabel m_channel = null; // 현재 입장한 채널 표시
	/// <summary>
	/// InitChannelWindow numbers these labels 1, 2, 3 and so on during Awake.
	/// </summary>
	public UILabel[] m_buttonChannel = null;
	
	private List<string>			m_chatList		= null;
	private bool					m_bStart		= false;
	private bool					m_bEnable		= false;
	private bool					m_bOpen			= false;
	private bool					m_bInstance	= false;
	/// <summary>
	/// The clicked button's label text is used directly as the requested channel ID.
	/// </summary>
	private string				m_channelNumber = "1";
	private bool					bTouchChannelWindow = false;
	
	public bool IsInstance { get { return m_bInstance; } }
	// 서버로 전송하기위한 함수
	public void OnSubmit()
	{
		if(null == m_inputStr)
			return;

		// Stripped text is used only to test for emptiness; the raw value is what gets sent. Input
		// holding nothing but symbol markup strips to empty, so nothing is sent and the input is
		// not cleared.
		var SendStr = NGUIText.StripSymbols(m_inputStr.value);
		if(!string.IsNullOrEmpty(SendStr))
		{           
			if(ServerMgr_Chat.Instance.IsConnected)
			{
				GALRALIX.Server.Send(new CSPacket.SendMessageReqPacket { Message = m_inputStr.value });
			}
			else
			{
				// When the chat server is not connected, the failure callback runs instead; the
				// input is cleared in both cases.
				User_Chat.FailInitConnected_Callback_Chat();	
			}
			m_inputStr.value		= string.Empty;
			m_inputStr.isSelected	= false;
		}	
	}

	public void ListAdd(string aString)
	{
		// Lines arriving before the list is built are dropped. The list passed to Open supplies
		// the history instead.
		if(null == m_textList || !m_bInstance)
			return;

		m_textList.Add(aString);
	}

	void Awake()
	{
		InitChannelWindow();
	}

	void Start() { m_bStart = true; }

	void OnEnable()
	{
		// 긍정 플래그 On
		m_bEnable = true;
		bTouchChannelWindow = false;
		if(null != m_channelWindow)
			m_channelWindow.SetActive(false);
	}

	void OnDisable() 
	{ 
		if(null == m_inputStr)
			return;

		m_inputStr.value = string.Empty;
		m_inputStr.label.text = string.Empty;
		m_bInstance = false;
	}

	void Update()
	{
		if(null == m_textList)
			return;

		// 터치를 뗐을때
		if(m_bInstance && Input.GetKeyUp(KeyCode.Mouse0)) 
		{
			// 채널창을 터치했을때 ( 한번 더 처리 해줌 )
			if(bTouchChannelWindow)
			{
				// This release belongs to the channel-window touch, so it is consumed once and the
				// window stays as it was.
				bTouchChannelWindow = false;
				return;
			}

			// 채널 선택 리스트가 켜저있으면 리스트만 끈다
			if(m_channelWindow.activeSelf)
				m_channelWindow.SetActive(false);

			return;
		}

		// GameObject가 활성화 되야만 함수 실행 가능
		// 긍정 & 오픈 플래그가 On이면 정보 Add
		if(m_bStart && m_bEnable && m_bOpen)
		{
			// Clear 한번 해주기
			m_textList.Clear();

			// 불러온 정보 Add
			if(null != m_chatList)
			{
				foreach(string aString in m_chatList)
					m_textList.Add(aString);
			}

			// Runs after the refill so the label matches the server's current channel.
			RestoreChannel();

			// Enable & Open 플래그 Off
			m_bEnable = false;
			m_bOpen = false;
			// From here on ListAdd and channel picks are accepted, until OnDisable.
			m_bInstance = true;
		}
		
	}

	public void Open(List<string> aChatList)
	{
		// 출력할 채팅 리스트 정보 받기
		m_chatList = aChatList;
		// 오픈 플래그 On
		m_bOpen = true;
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void OnOpenChannelWindow()
	{
		if(null == m_channelWindow) 
			return;

		// Toggles the window. The flag makes the next mouse release skip the close in Update.
		m_channelWindow.SetActive(!m_channelWindow.activeSelf);
		bTouchChannelWindow = true;
	}

	public void OnSubmitEnteredChannel(GameObject aGameObject)
	{
		if(!m_bInstance)
			return;

		if(null == m_channel)
			return;

		if(null == aGameObject)
			return;

		// 채널 선택 창을 연 여부 확인
		bTouchChannelWindow = true;

		UILabel aLabel = aGameObject.GetComponentInChildren<UILabel>();
		if(null != aLabel)
			m_channelNumber = aLabel.text;

		if(null != m_channelWindow)
			m_channelWindow.SetActive(false);

		// No request is sent when the picked channel equals the one shown in the label.
		if(!string.IsNullOrEmpty(m_channelNumber))
		{
			// 현재 들어온 채널과 입력 받은 채널이 같으면 리턴
			if(!string.IsNullOrEmpty(m_channel.text) && m_channel.text == m_channelNumber)
				return;
			
			// 채널 이동 요청
			var packet = new DS_ServerClient.CSPacket.ChangeChannelReqPacket();
			if (packet != null)
			{
				packet.ChannelId	= m_channelNumber;
				packet.Type			= ChattingLoginType.NORMAL;
				GALRALIX.Server.Send(packet);
			}
		}
	}

	public void RestoreChannel() 
	{
		if(null == ServerMgr_Chat.Instance)
			return;

		// IDs above 99 show the clan chat string instead of a number. m_channelNumber then copies
		// that label text, whichever kind it is.
		if(IsClanChat(ServerMgr_Chat.Instance.ChatChannelId))
			SetChannelString(DSStr.Get(DSStrID.STR_BJ_CHATTING));
		else
			SetChannelString(ServerMgr_Chat.Instance.ChatChannelId);

		m_channelNumber = m_channel.text;
	}

	public void SetChannelString(string aChannelStr)
	{
		if(string.IsNullOrEmpty(aChannelStr))
			return;

		if(null == m_channel)
			return;

		m_channel.text = aChannelStr;
	}

	public bool IsClanChat(string aChannel)
	{
		int anInt = 0;
		// Text that is not a number is never clan chat. For example, "100" gives true while "99"
		// and "abc" give false.
		if(int.TryParse(aChannel, out anInt))
		{
			if(anInt > 99)
				return true;
		}

		return false;
	}

	private void InitChannelWindow()
	{
		if(null == m_channelWindow) 
			return;

		if(null == m_buttonChannel)
			return;

		// 최초 Channel Window 비활성화
		m_channelWindow.SetActive(false);

		for(int i = 0; i < m_buttonChannel.Length; i++)
			m_buttonChannel[i].text = (i + 1).ToString();
	}
}
