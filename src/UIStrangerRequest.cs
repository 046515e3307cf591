/*
 * Shows the strangers held in DungeonManager.m_strangerlist after a dungeon and sends friend
 * requests to every selected one. When m_dirty is set, enabling the page rebuilds the grid and
 * selects every bar. Update then pushes each bar's selected or unselected look once. Clicks toggle
 * bars in and out of m_selectedbar. The request coroutine sends one request per selected bar and
 * waits for each. It then removes each stranger from the shared list, shows a completion dialog
 * and rebuilds the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json.Linq;
using DS_ServerClient;
using DSEntity;

public class UIStrangerRequest : MonoBehaviour
{
	/// <summary>
	/// Resolved on first use from the scene manager's "DungeonResult_StrangerRequest" page, and
	/// looked up again if the cached object has been destroyed.
	/// </summary>
	private static UIStrangerRequest instance;

	public UIGridEx grid;
	public UILabel friendCount;
	public UIScrollView ScrollView;
	bool resetScrollView = false;

	public static UIStrangerRequest Instance 
	{
		get 
		{
			if( !instance ) 
			{
				instance = DSSceneManager.Instance.GetPage( "DungeonResult_StrangerRequest" ).GetComponent<UIStrangerRequest>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Bars currently chosen for a request; the list order is the order in which the requests are
	/// sent.
	/// </summary>
	private List<UIStrangerBar> m_selectedbar = new List<UIStrangerBar>();
	
	void OnEnable()
	{
		resetScrollView = true;
		// UpdateUI empties the selection, so toggling each new bar here selects all of them by
		// default.
		if( m_dirty )
		{
			UpdateUI();

			UIStrangerBar[] bars = grid.GetComponentsInChildren<UIStrangerBar>();
			foreach (UIStrangerBar bar in bars)
			{
				OnSelectStrangerBar(bar.gameObject);
			}
		}

		// Makes the next Update send Select to every bar, so the visuals match m_selectedbar even
		// when no rebuild happened.
		updateselect = true;
	}
	
	void Update()
	{
		if( resetScrollView )
		{
			// The scroll reset is put off to the first Update after enabling.
			ScrollView.ResetPosition();
			resetScrollView = false;
		}
		if (updateselect)
		{
			UIStrangerBar[] bars = grid.GetComponentsInChildren<UIStrangerBar>();
			foreach (UIStrangerBar bar in bars)
			{
				if (m_selectedbar.Contains(bar))
				{
					bar.SendMessage("Select",true, SendMessageOptions.DontRequireReceiver	);
				}
				else
				{
					bar.SendMessage("Select",false, SendMessageOptions.DontRequireReceiver	);
				}
			}
			
			updateselect = false;
		}
	}
	
	void OnSelectStrangerBar(GameObject obj)
	{
		if (obj == null)
			return;

		UIStrangerBar bar = obj.GetComponent<UIStrangerBar>();
		if (bar == null)
			return;

		// A click on a bar flips its membership in the selection and its visual state.
		if (m_selectedbar.Contains(bar))
		{
			m_selectedbar.Remove(bar);
			bar.SendMessage("Select",false, SendMessageOptions.DontRequireReceiver	);
		}
		else
		{
			m_selectedbar.Add(bar);
			bar.SendMessage("Select",true, SendMessageOptions.DontRequireReceiver	);
		}
	}
	
	private bool updateselect = true;

	/// <summary>
	/// Cleared by UpdateUI; OnEnable rebuilds the grid only while it is true.
	/// </summary>
	public static bool m_dirty = true;
	
	public void UpdateUI()
	{
		// The old selection points at bars that the rebuild replaces, so it is dropped first.
		m_selectedbar.Clear();

		grid.ClearItemsImmediate();
		foreach (FriendData data in DungeonManager.Instance.m_strangerlist)
		{
			GameObject obj = grid.AddItem();
			UIStrangerBar bar = obj.GetComponent<UIStrangerBar>();
			bar.SetFriendData(data);
		}

		if (FriendManager.Instance != null && FriendManager.Instance.friendList != null)
		{
			// The count label is filled only when the friend manager and its list exist.
			UILabelFormat.Format(this.friendCount, FriendManager.Instance.friendList.Count, FriendManager.Instance.friendCoutnMax);
		}

		m_dirty = false;
	}
	
	public void UpdateList()
	{
		for (int i=0;i<grid.GetItemCount();i++)
		{
			grid.GetItem(i).GetComponent<UIStrangerBar>().UpdatePresentPoint();;
		}
	}

	private void OnAllRequestButtonClicked(GameObject source)
	{
		// With nothing selected, only an OK dialog is shown and no request is sent.
		if (m_selectedbar.Count==0)
		{
			GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_CAUTION_NOSTRANGER_SELECTED", StringTableType.UI), true, null);
			return ;
		}
		
		StartCoroutine(RequestAllCoroutine());
	}

	IEnumerator RequestAllCoroutine()
	{
		JObject ansPacket;
		// Runs over a copy because clicks during the waits can change m_selectedbar.
		foreach(UIStrangerBar cur in m_selectedbar.ToList())
		{
			CSPacket.AddFriendReqPacket req = new CSPacket.AddFriendReqPacket();
			req.Name = cur.m_data.Name;
			
			ansPacket = null;
			
			yield return StartCoroutine(GALRALIX.Server.SendAndWait(req, 
				                                              (x) => ansPacket = x));
			
			// The stranger is removed from the shared list once the wait ends, whatever the answer
			// packet holds.
			DungeonManager.Instance.m_strangerlist.Remove(cur.m_data);
		}

		m_selectedbar.Clear();

		// 일괄신청완료 메시지 표시
		GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_STRANGER_REQUEST_REQUESTDONE", StringTableType.UI), true, null);
		
		// 리스트 업데이트
		UpdateUI();
	}

	void OnNextPage()
	{
		GALRALIX.UI.PopPage();
		DungeonManager.Instance.CheckRaidBossSpawn();
	}
}
