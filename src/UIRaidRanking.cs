/*
 * Shows paged raid rankings in three modes: the player's own area, the top of the list, and
 * friends. Each tab handler clears the list, redraws, and sends a server request. The public
 * statics m_ranklist, m_startrank, m_targetrank, m_dirty and m_updatelist are set from outside and
 * picked up in Update. Update redraws the grid, then scrolls to the target rank once the grid has
 * settled. Dragging well past either end of the list requests a neighbouring page, except in
 * Friend mode.
 */
using UnityEngine;
using System.Collections.Generic;
using GALRALIX;
using DS_ServerClient;
using DS_ServerClient.CSPacket;

public class UIRaidRanking : MonoBehaviour {

	public UIGridEx m_grid;
	public UIScrollView m_scrollview;
	
    public GameObject m_radioroot;
	public UIButton m_myrank;
	public UIButton m_toprank;
	public UIButton m_friendrank;

    public GameObject m_notopen;

	public static List<UserRankData> m_ranklist = new List<UserRankData>();
	/// <summary>
	/// m_targetrank drives a single scroll step in Update and is then reset to 0.
	/// m_targetrankreserved records the rank that was asked for, with -1 meaning the player's own
	/// rank; this class only writes it.
	/// </summary>
	public static int m_targetrank = 0;
	public static int m_targetrankreserved = 0;
	public static int m_startrank = 0;
	
	public static Mode m_mode;
    public enum Mode
    {
        MyRank,
		TopRank,
		Friend
    }

	/// <summary>
	/// True from a page request until the next redraw, and blocks further drag paging while an
	/// answer is pending.
	/// </summary>
	bool m_updatinglist = false;
	
	public static bool m_update = false;
	public static bool m_dirty = false;
	public static bool m_updatelist = false;
	
	/// <summary>
	/// Cleared when a page is requested and restored by Update once the SpringPanel stops, so a
	/// single drag can't send several requests.
	/// </summary>
	bool m_allowupdate = true;
	
    void OnEnable()
    {
        if (m_update)
        {
            OnClickMyRank();
		}

		m_update = false;
		m_scrollview.onDragFinished = new UIScrollView.OnDragFinished(OnDragFinished);
	}

    void Update()
    {
        if (GALRALIX.UI.CheckBackButton())
            this.OnClickReturn();

        if (m_dirty)
        {
            UpdateUI();

            m_dirty = false;
        }
		
		if (m_updatelist)
		{
			UpdateList();
			m_updatelist = false;
		}
		
		// Waits for m_grid.dirty to clear, so the scroll uses the laid-out grid. With rows of
		// 104+16=120, the bottom offset is 540. For 10 rows, start 1 and target 6, the full length
		// is 120*9-540=540 and the drag offset is 600. The drag amount is then (270-600)/-540 ≈
		// 0.61, which puts the target row near the middle.
		if (!m_grid.dirty && m_ranklist != null && m_targetrank > 0)
		{
			float itemheight = 104f + 16f;
			float gridbuttomY = 660f - itemheight;
			float gridfulllength = itemheight * (m_ranklist.Count - 1) - gridbuttomY;
			
			float dragamountY = (m_targetrank - m_startrank) * itemheight;
			
			m_scrollview.ResetPosition();
			
			// Lists of 5 rows or fewer are left at the reset position.
			if (m_ranklist.Count > 5)
			{
				m_scrollview.SetDragAmount(0f, ((gridbuttomY / 2f) - dragamountY) / -gridfulllength, false);
				m_scrollview.UpdatePosition();
			}
			
			m_targetrank = 0;
		}
		
		SpringPanel sp = m_scrollview.GetComponent<SpringPanel>();
		if (sp != null && !sp.enabled)
		{
			m_allowupdate = true;
		}
    }
	
	void UpdateButtons()
	{
        m_friendrank.isEnabled = m_mode != Mode.Friend;
        m_myrank.isEnabled = m_mode != Mode.MyRank;
		m_toprank.isEnabled = m_mode != Mode.TopRank;
	}

    void UpdateUI()
    {
		UpdateButtons();
		
		m_grid.ClearItemsImmediate();
		m_updatinglist = false;

        // ランキングリスト
        if (m_ranklist != null)
        {
            foreach (UserRankData data in m_ranklist)
            {
                UIFriendBar item = m_grid.AddItem().GetComponent<UIFriendBar>();
                item.SetMode(UIFriendBar.Mode.RAIDRANKING);
                item.SetRaidRankingData(data);
            }
        }

		m_grid.dirty = true;
    }

    void OnClickMyRank()
    {
        m_mode = Mode.MyRank;
		m_ranklist = new List<UserRankData>();
        UpdateUI();
		
		m_targetrank = 0;
		// Set to -1 for the own-rank request, where no rank number is asked for.
		m_targetrankreserved = -1;
		
		RaidMyRankListReqPacket packet = new RaidMyRankListReqPacket();
        GALRALIX.Server.Send((RaidPacketBase)packet);
		
		GALRALIX.UI.ShowConnecting();
    }

    void OnClickTopRank()
    {
        m_mode = Mode.TopRank;
		m_ranklist = new List<UserRankData>();
        UpdateUI();
		
		RankingListRequest(1);
    }

    void OnClickFriendRank()
    {
        m_mode = Mode.Friend;
		m_ranklist = new List<UserRankData>();
        UpdateUI();
		
        RaidFriendRankListReqPacket packet = new RaidFriendRankListReqPacket();
        GALRALIX.Server.Send((RaidPacketBase)packet);
		
		GALRALIX.UI.ShowConnecting();
    }

	void RankingListRequest(int targetrank)
	{
		m_updatinglist = true;
		m_allowupdate = false;
		m_targetrank = 0;
		m_targetrankreserved = targetrank;
		
		RaidRankListReqPacket packet = new RaidRankListReqPacket();
		packet.StandardRank = targetrank;
        GALRALIX.Server.Send((RaidPacketBase)packet);
		
		GALRALIX.UI.ShowConnecting();
	}

	void OnDragFinished()
	{
		SpringPanel sp = m_scrollview.GetComponent<SpringPanel>();
		
		if (!m_allowupdate || m_updatinglist || m_ranklist == null || sp == null || !sp.enabled)
		{
			return;
		}

		// Pulling beyond the spring target by more than 70 loads another page. At the top this
		// happens only if the list doesn't begin at rank 1. For example, with start 51 and 50
		// rows, the top edge asks around rank 53 and the bottom edge around 51+50-3=98. Friend
		// rankings are never paged.
		if (m_startrank > 1 && m_scrollview.transform.localPosition.y < sp.target.y - 70)
		{
			if (m_mode == Mode.Friend)
			{
				return;
			}
			RankingListRequest(m_startrank + 2);
		}
		else if (m_scrollview.transform.localPosition.y > sp.target.y + 70)
		{
			if (m_mode == Mode.Friend)
			{
				return;
			}
			RankingListRequest(m_startrank + m_ranklist.Count - 3);
		}
	}
	
    void OnClickReturn()
    {
		DungeonManager.Instance.CheckExpiredRaidEvent();
		if (DungeonManager.IsRaidOpen)
		{
	        GALRALIX.UI.ChangePage("Raid");
		}
		else
		{
	        // Unlike the other raid pages, this one pops back to the previous page once the raid
	        // is closed, rather than returning to the dungeon gate.
	        GALRALIX.UI.PopPage();
		}
    }

	void UpdateList()
	{
		UIFriendBar[] fps = m_grid.GetComponentsInChildren<UIFriendBar>();
		foreach (UIFriendBar fp in fps) {
			fp.UpdatePresentPoint();
			fp.PopupClose();
		}
	}
}
