/*
 * Shows the arena ranking in three modes (world, friend, own rank) and pages more rows from the
 * server when the list is dragged past either end. Request methods only send packets and reset
 * state. The static list, start rank, target rank and flags are read here by Update each frame.
 * Update rebuilds the grid when m_dirty is set, refreshes bars when m_updatelist is set, and
 * scrolls once so m_targetrank lands near the middle.
 */
using UnityEngine;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using System.Collections.Generic;

public class UIArenaRanking : MonoBehaviour {
	public enum Mode {
		WorldRank,
		FriendRank,
		MyRank,
	}
	public UIGridEx			m_grid;
	public UIScrollView		m_scrollview;
	public GameObject		m_radioroot;
	public UIButton			m_myrank;
	public UIButton			m_worldrank;
	public UIButton			m_friendrank;

	/// <summary>
	/// Static, so any code can fill the list and raise the flags without holding the instance.
	/// </summary>
	public static List<RankUser> m_ranklist = new List<RankUser>();
	public static int m_targetrank = 0;
	public static int m_targetrankreserved = 0;
	public static int m_startrank = 0;
	public static bool m_update = false;
	public static bool m_dirty = false;
	public static bool m_updatelist = false;
	public static Mode m_mode;
	/// <summary>
	/// True from a rank request until the grid is rebuilt; blocks drag paging meanwhile.
	/// </summary>
	private bool m_updatinglist = false;	// リスト更新中
	private bool m_allowupdate = true;		// 更新を許可

	private static UIArenaRanking instance = null;
	public static UIArenaRanking Instance
	{
		get { return UIArenaRanking.instance; }
	}

	void Awake() {
		UIArenaRanking.instance = this;
	}

	// Use this for initialization
	void OnEnable () {
		// シーズン開始前は自身のランキングしが参照できない
		if (PlayerData.Instance.m_pvpSummaryInfo == null ||
			PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId == 0) {
			m_scrollview.gameObject.SetActive(false);
			OnClickMyRank();
			return;
		}
		if (UIArenaRanking.m_update) {
			OnClickMyRank();
		}
		UIArenaRanking.m_update = false;
		m_scrollview.onDragFinished = new UIScrollView.OnDragFinished(OnDragFinished);
	}

	// Update is called once per frame
	void Update () {

		if (m_dirty) {
			UpdateUI();
			m_dirty = false;
		}
		if (m_updatelist) {
			UpdateList();
			m_updatelist = false;
		}

		// ズレを修正
		if (!m_grid.dirty && m_ranklist != null && m_targetrank > 0) {
			// Example: with 20 rows, maxscroll = 120*19 - 540 = 1740. Target 15 with start 5 gives
			// targetscroll 1200 and a drag amount of (270-1200)/-1740 ≈ 0.53. Lists of 5 or fewer
			// rows only reset.
			float itemheight = 120f;
			float visibleheight = 660f - itemheight;
			float maxscroll = 120f * (m_ranklist.Count - 1) - visibleheight;
			float targetscroll = (m_targetrank - m_startrank) * itemheight;
			m_scrollview.ResetPosition();
			if (m_ranklist.Count > 5) {
				m_scrollview.SetDragAmount(0f, (visibleheight / 2f - targetscroll) / -maxscroll, false);
				m_scrollview.UpdatePosition();
			}
			// Zeroed so the scroll correction runs once per loaded page.
			m_targetrank = 0;
		}

		// ドラッグ中かバウンス中を更新禁止
		SpringPanel sp = m_scrollview.GetComponent<SpringPanel>();
		// A disabled SpringPanel means the bounce has ended, so paging on drag is allowed again.
		if (sp != null && sp.enabled == false) {
			m_allowupdate = true;
		}
	}

	void UpdateButtons() {
		m_friendrank.isEnabled = (m_mode != Mode.FriendRank);
		m_myrank.isEnabled = (m_mode != Mode.MyRank);
		m_worldrank.isEnabled = (m_mode != Mode.WorldRank);
	}

	void UpdateUI() {
		UpdateButtons();

		// 追加済むのクリアだけするとindexの位置が更新されないのでリスト内容とチグハグになる
		m_grid.ClearItemsImmediate();
		// Rebuilding means the requested data has arrived, so drag paging may resume.
		m_updatinglist = false;

		if (m_ranklist != null) {
			foreach (RankUser ranklist in m_ranklist) {
				UIFriendBar uifb = m_grid.AddItem().GetComponent<UIFriendBar>();
				uifb.SetMode(UIFriendBar.Mode.ARENA_RANKING);
				uifb.SetUserRankData(ranklist);
			}
		}

		m_grid.dirty = true;
	}

	/// <summary>
	/// Only friend mode removes rows. The list and grid are cut at the same index so they stay
	/// aligned. Below 6 rows the view no longer scrolls and is reset.
	/// </summary>
	public void DeleteUser(long userid) {
		if (m_mode != Mode.FriendRank) {
			return;
		}
		int index = m_ranklist.FindIndex((x)=>{return (x.UserId == userid);});
		if (index != -1) {
			m_ranklist.RemoveAt(index);
			m_grid.RemoveItem(index);
			if (m_grid.GetItemCount() < 6) {
				m_scrollview.ResetPosition();
			}
		}
	}

	/// <summary>
	/// Each mode switch empties the list and redraws first so old rows vanish before the reply
	/// arrives.
	/// </summary>
	void OnClickMyRank() {
		m_mode = Mode.MyRank;
		m_ranklist = new List<RankUser>();
		UpdateUI();
		RankingListRequest(-1);
	}

	void OnClickWorldRank() {
		m_mode = Mode.WorldRank;
		m_ranklist = new List<RankUser>();
		UpdateUI();
		RankingListRequest( 1 );
	}

	void OnClickFriendRank() {
		m_mode = Mode.FriendRank;
		m_ranklist = new List<RankUser>();
		UpdateUI();
		FriendRankingListRequest(0);
	}

	void FriendRankingListRequest(int page) {
		FriendRankPagePacket packet = new FriendRankPagePacket();
		packet.Page = (short)page;

		GALRALIX.Server.Send(packet);
		GALRALIX.UI.ShowConnecting(true);
	}

	/// <summary>
	/// m_allowupdate stays false until the SpringPanel stops, so one drag cannot send two requests.
	/// The target goes into the reserved slot, and m_targetrank is zeroed so Update does not scroll
	/// to a stale rank.
	/// </summary>
	void RankingListRequest(int targetrank) {
		m_updatinglist = true;
		m_allowupdate = false;
		UIArenaRanking.m_targetrank = 0;
		UIArenaRanking.m_targetrankreserved = targetrank;
		RankPagePacket packet = new RankPagePacket();
		packet.CenterRanking = targetrank;

		GALRALIX.Server.Send(packet);
		GALRALIX.UI.ShowConnecting(true);
	}

	// スクロールビューのドラッグが終わったら
	void OnDragFinished() {
		SpringPanel sp = m_scrollview.GetComponent<SpringPanel>();
		if (m_allowupdate != false	// 更新が停止中
			&& m_updatinglist == false	// 通信中
			&& m_ranklist != null
			&& sp != null
			&& sp.enabled != false	// 操作中
			) {

			// Dragged down past the top by more than 70 units while not showing rank 1. Example:
			// start rank 11 requests centre rank 13.
			if (m_startrank > 1 // 1位以外
				&& m_scrollview.transform.localPosition.y < sp.target.y - 70f) {	// 下限に到達

				if (m_mode == Mode.FriendRank) {
					return;
				}

				RankingListRequest(m_startrank + 2);

			} else if (m_scrollview.transform.localPosition.y > sp.target.y + 70f) {

				if (m_mode == Mode.FriendRank) {
					// Friend pages hold ten rows, so 20 loaded rows request page 2.
					FriendRankingListRequest(m_ranklist.Count / 10);

				} else {
					// Dragged up past the bottom. Example: start 11 with 20 rows requests centre
					// rank 28.
					RankingListRequest(m_startrank + m_ranklist.Count - 3);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the point display and closes any open popup on every bar under the grid.
	/// </summary>
	void UpdateList() {
		UIFriendBar[] uifbs = m_grid.GetComponentsInChildren<UIFriendBar>();
		foreach (UIFriendBar uifb in uifbs) {
			uifb.UpdatePresentPoint();
			uifb.PopupClose();
		}
	}
}
