/*
 * Holds one arena match record per opponent, plus a container that collects those records under an
 * event id. AddResult snapshots an opponent's user data with a UTC timestamp and appends it. Clear
 * resets the container to event id 1 with an empty list.
 */
using System;
using System.Xml.Serialization;
using DS_ServerClient;
using System.Collections.Generic;

/// <summary>
/// アリーナ結果（１つの対戦データ）
/// </summary>
public class ArenaResultOpponentData {
	public long id;					// ユーザID
	public int level;				// レベル
	public string name;				// 名前
	public DateTime datetime;		// 日時
	public bool win;				// 勝敗

	public int charid;                      // キャラクターID
	public PetClass petclass;               // ペットクラス
}

/// <summary>
/// アリーナの結果
/// </summary>
public class ArenaResultData {
	public int eventid;							// イベント結果
	public List<ArenaResultOpponentData> resultlist = new List<ArenaResultOpponentData>();

	public ArenaResultData() {
		Clear ();
	}

	public void Clear() {
		eventid = 1;
		resultlist.Clear ();
	}

	// ユーザデータからコピー
	public void AddResult(SharedUserData opponent, bool win) {
		if (opponent == null) {
			return;
		}
		ArenaResultOpponentData data = new ArenaResultOpponentData();
		data.id = opponent.UserId;
		data.level = opponent.Level;
		data.name = opponent.Name;
		data.win = win;
		data.datetime = DateTime.UtcNow;
		data.charid = opponent.CharId;
		// The pet class comes from the first equipped item, so EquippedItemList must hold at least
		// one entry or the index throws.
		data.petclass = DSUtil.ItemID2Class(opponent.EquippedItemList[0]);
		resultlist.Add (data);
	}
}
