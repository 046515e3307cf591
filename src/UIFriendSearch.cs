/*
 * Runs a paged friend search. FriendManager.FriendSearch sends the query, and the results come
 * back through BeginSearch, one AddSearchResult per hit, and EndSearch with the count. When a full
 * page arrived, dragging the list past its top and letting it spring back requests the next page
 * from m_UpdateIndex. The static m_init flag decides whether enabling the page clears everything.
 */
using UnityEngine;
using DS_ServerClient;


/// <summary>
/// 友達検索ページ.
/// </summary>
public class UIFriendSearch : MonoBehaviour
{
	public UIInput input;
	public GameObject resultSuccess;
	public GameObject resultFail;
	public UILabel resultFailLabel;
	public UIGridEx resultGrid;
	public UIScrollView panel;
	/// <summary>
	/// The panel's resting position taken in Awake; a spring-back above this y counts as a pull
	/// past the top.
	/// </summary>
	Vector3 m_startDraggablePanelPos;

	public static bool m_init = true;

	/// <summary>
	/// True only when the last result count allows another page.
	/// </summary>
	bool m_AdditionData;
	string m_FindString = string.Empty;
	/// <summary>
	/// Stays true from a page request until the spring stops, so each spring-back sends one
	/// request.
	/// </summary>
	bool m_ScrollUpdate = true;
	int m_UpdateIndex;

	static UIFriendSearch instance;
	public static UIFriendSearch Instance { get { return instance; } }

	void Awake()
	{
		instance = this;
		m_startDraggablePanelPos = panel.transform.position;
	}

	void Init()
	{
		input.value = string.Empty;
		m_FindString = string.Empty;

		resultGrid.dirty = true;
		m_UpdateIndex = 0;
		panel.ResetPosition();

		m_ScrollUpdate = true;
		m_AdditionData = false;

		resultSuccess.SetActive(false);
		resultFail.SetActive(false);
		resultGrid.ClearItems();
	}

	void OnEnable()
	{
		if (m_init == true)
		{
			Init();
		}
		m_init = false;
	}

	void Update()
	{
		if ( null == panel )
		{
			return;
		}
		SpringPanel springPanel = panel.GetComponent<SpringPanel>();
		// An extra page is requested only while the spring is running and after the last spring
		// has stopped, which resets m_ScrollUpdate to false.
		if ( null != springPanel && m_AdditionData )
		{
			if ( !m_ScrollUpdate && springPanel.enabled )
			{	// Scroll railback.
				// TOP
				if ( m_startDraggablePanelPos.y < panel.transform.position.y )
				{
					m_ScrollUpdate = true;
					FriendManager.Instance.FriendSearch( m_FindString, m_UpdateIndex );
				}
			}
			else if ( !springPanel.enabled )
			{
				m_ScrollUpdate = false;
			}
		}

        // Shares the day check with UIFriendList, so only one of them sees a given day change.
        if (UIFriendList.CheckResetPresentPoint())
        {
            // 更新処理をする.
            resultGrid.BroadcastMessage("UpdatePresentPoint", SendMessageOptions.DontRequireReceiver);
        }
	}

	/// <summary>
	/// Unlike Init, this keeps m_FindString, m_UpdateIndex and the paging flags.
	/// </summary>
	public void Reset()
	{
		input.value = string.Empty;
		panel.ResetPosition();
		resultSuccess.SetActive(false);
		resultFail.SetActive(false);
		resultGrid.ClearItems();
	}

	void OnSearchButtonClicked(GameObject source)
	{
		if (string.IsNullOrEmpty(input.value))
		{
			return;
		}


		// A new search always starts from index 0.
		m_UpdateIndex = 0;
		m_FindString = input.value;
		FriendManager.Instance.FriendSearch( input.value, m_UpdateIndex );
	}

	public void ResetScrollPos()
	{
		panel.ResetPosition();
	}

	public void SearchFriendDataEnd()
	{
		m_AdditionData = false;
	}

	public void BeginSearch()
	{
		Reset();
	}

	public void AddSearchResult(FriendData data)
	{
    	GameObject bar = resultGrid.AddItem();
    	bar.GetComponent<UIFriendBar>().SetFriendData( data );
	}

	public void EndSearch(int searchListCount )
	{
		bool success = (searchListCount > 0);
		if ( success )
		{
			// Results come in pages of 10. For example, 20 results give index 2 with more allowed,
			// 25 give 2 with no more, and 5 give 0 with no more.
			m_UpdateIndex = searchListCount / 10;
			if ( m_UpdateIndex > 0 && searchListCount % 10 == 0 ) m_AdditionData = true;
			else  m_AdditionData = false; //追加データはない
		}
		else
		{
			m_UpdateIndex = 0;
			m_AdditionData = false;	// 追加データはない
		}
		resultSuccess.SetActive(success);
		resultFail.SetActive(!success);
	}

	public void UpdatePresentPoint()
	{
		UIFriendBar[] bars = resultGrid.GetComponentsInChildren<UIFriendBar>();
		foreach (var bar in bars)
		{
			bar.UpdatePresentPoint();
		}
	}
}
