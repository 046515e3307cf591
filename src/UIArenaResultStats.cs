/*
 * After an arena match, merges the dungeon manager's pending results into the saved history file
 * and shows only those pending results, newest first. It then clears them, writes the history back
 * and asks the server for a fresh PvP summary.
 */
using UnityEngine;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIArenaResultStats : UIArenaStats {
	void OnEnable() {
		if (DungeonManager.Instance == null) {
			return;
		}

		// The "_a" suffix is the same history file UIArenaStats reads.
		string str = FileUtility.readStringFromFile(PlayerData.Instance.SaveDataFileName + "_a", true);
		ArenaResultData data = new ArenaResultData ();
		if (str != null) {
			data = Newtonsoft.Json.JsonConvert.DeserializeObject<ArenaResultData> (str);
		}
		
		if (DungeonManager.Instance.m_arenaresult.resultlist.Count > 0) {
			// History saved under a different event id is discarded before the new results are
			// appended.
			if (data.eventid != DungeonManager.Instance.m_arenaresult.eventid) {
				data.resultlist.Clear ();
				data.eventid = DungeonManager.Instance.m_arenaresult.eventid;
			}
			foreach(ArenaResultOpponentData eventData in DungeonManager.Instance.m_arenaresult.resultlist) {
				data.resultlist.Add(eventData);
			}
		}
		// Reversed after the copy, so the saved history keeps play order while the display shows
		// the newest first.
		DungeonManager.Instance.m_arenaresult.resultlist.Reverse();
		AddResult (ref DungeonManager.Instance.m_arenaresult.resultlist);

		// 表示結果を並び替えたのでリポジションする
		m_grid.Reposition ();

		// Cleared before saving so the same results are not merged a second time on the next
		// enable.
		DungeonManager.Instance.m_arenaresult.Clear ();
		str = Newtonsoft.Json.JsonConvert.SerializeObject (data);
		FileUtility.writeStringToFile (str, PlayerData.Instance.SaveDataFileName + "_a", true);

		// 新規シーズン情報読み込み
		RequestPvpSummaryInfoPacket packet = new RequestPvpSummaryInfoPacket();
		StartCoroutine(GALRALIX.Server.SendAndWait(packet, (JSON) => {
			this.OnAnsPvpSummaryInfoPacket(JSON);
		}));
	}

	void OnOkButtonClicked(GameObject source) {
		GALRALIX.UI.PopPage();
	}

	// 他上位プレイヤー情報
	void OnAnsPvpSummaryInfoPacket(Newtonsoft.Json.Linq.JObject p_PvpSummaryInfoPacket) {
		PvpSummaryInfoPacket summaryInfo = p_PvpSummaryInfoPacket.ToObject<PvpSummaryInfoPacket>();

		PlayerData.Instance.m_pvpSummaryInfo.Point		= summaryInfo.Point;
		PlayerData.Instance.m_pvpSummaryInfo.Rank		= summaryInfo.Rank;
		PlayerData.Instance.m_pvpSummaryInfo.WinCount	= summaryInfo.WinCount;
	}
}
