/*
 * Shows the saved arena history, newest first, from the "_a" save file. Rows come from a pool of
 * FriendBar prefab objects under the grid. AddResult grows the pool when needed and hides surplus
 * rows, so a later, shorter list reuses the objects. The PvpHistoryUser overload converts entries,
 * then delegates.
 */
using UnityEngine;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIArenaStats : MonoBehaviour {
	/// <summary>
	/// Holds only the most recently created bar.
	/// </summary>
	UIArenaResultBar ArenaResultBar = null;

	public UIGrid m_grid; //アリーナ戦績一覧ボタン
	public UIScrollView m_scrollview;

	// 生成用Prefab
	private GameObject m_prefab = null;

	private List<GameObject> m_ArenaResultOpponentList = new List<GameObject>(); // 戦績表示用の敵データ(ArenaResultOpponentData)

	//--------------------------------------

	// 初期表示の設定
	void OnEnable () {
		if (PlayerData.Instance == null) {
			return;
		}

		string str = FileUtility.readStringFromFile(PlayerData.Instance.SaveDataFileName + "_a", true);
		ArenaResultData data = new ArenaResultData ();
		if (str != null) {
			data = Newtonsoft.Json.JsonConvert.DeserializeObject<ArenaResultData> (str);
		}
		// The file stores play order; reversing puts the newest first.
		data.resultlist.Reverse();
		AddResult (ref data.resultlist);

		// 表示結果を並び替えたのでリポジションする
		m_grid.Reposition ();
		m_scrollview.ResetPosition();
	}

	// 対戦結果表示の追加
	protected void AddResult(ref List<PvpHistoryUser> datalist) {
		List<ArenaResultOpponentData> list = new List<ArenaResultOpponentData>();
		foreach(PvpHistoryUser data in datalist) {
			if (data == null) {
				continue;
			}
			ArenaResultOpponentData temp = new ArenaResultOpponentData();
			temp.id = data.UserId;
			temp.level = data.Level;
			temp.name = data.Name;
			temp.datetime = data.FinishTime;
			temp.win = data.Win;
			temp.charid = data.CharId;
			temp.petclass = DSUtil.ItemID2Class(data.PrimaryItemId);

			list.Add (temp);
		}
		AddResult ( ref list );
	}

	// 対戦結果表示の追加
	protected void AddResult(ref List<ArenaResultOpponentData> datalist) {

		// 対戦表示履歴地より多い場合は履歴を追加する
		if (m_ArenaResultOpponentList.Count < datalist.Count) {
			int cnt = datalist.Count - m_ArenaResultOpponentList.Count;
			for(int no = 0; no < cnt; no++) {
				CreateArenaResultObj();
			}
		}

		// 表示オブジェクトにデータを反映させる
		for (int i = 0; i < m_ArenaResultOpponentList.Count; i++) {
			// Destroyed pooled objects compare equal to null and are skipped.
			if (m_ArenaResultOpponentList[i] == null) {
				continue;
			}
			UIArenaResultBar target = m_ArenaResultOpponentList[i].GetComponent<UIArenaResultBar>();
			if (target == null) {
				continue;
			}
			// 履歴がない場合は非表示
			if ( datalist.Count <= i) {
				target.gameObject.SetActive(false);
				continue;
			}
			target.gameObject.SetActive(true);
			target.SetData (datalist[i]);
		}
	}

	/// <summary>
	/// The prefab is loaded once and cached for later rows.
	/// </summary>
	private void CreateArenaResultObj() {
		if (m_prefab == null) {
			m_prefab = Resources.Load("UI/Prefab/FriendBar") as GameObject;
		}

		GameObject go = (GameObject)Instantiate(m_prefab);
		go.GetComponent<UIFriendBar>().SetMode(UIFriendBar.Mode.ARENA);
		ArenaResultBar = go.GetComponent<UIArenaResultBar>();
		ArenaResultBar.transform.parent = m_grid.transform;
		// Scale and position are reset after reparenting so the grid lays the row out at unit
		// size.
		ArenaResultBar.transform.localScale = Vector3.one;
		ArenaResultBar.transform.localPosition = Vector3.zero;

		m_ArenaResultOpponentList.Add(ArenaResultBar.gameObject);
	}
}
