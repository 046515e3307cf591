/*
 * Fills one reward block, a title plus one bar per reward, for arena season ranks, raid ranking
 * ranks or a raid point threshold. Each method returns a negative height for stacking blocks: 70
 * for the title plus 110 per bar, so 3 bars give -400.
 */
using UnityEngine;
using DS_ServerClient;

public class UIArenaReward : MonoBehaviour {

	public UIGridEx m_grid;
	public UILabel m_title;

	public float SetReward(ArenaSeasonRewardData list) {
		m_grid.ClearItemsImmediate ();
		// Equal bounds show a single rank; otherwise the label's own format shows the range.
		if (list.MinRanking == list.MaxRanking) {
			string format = DSUtil.OutputString("STR_UI_ARENA_INFO_RANKINGREWARD_RANKINGMIN", StringTableType.UI);
			m_title.text = string.Format(format, list.MinRanking);
		} else {
			UILabelFormat.Format(m_title, list.MinRanking, list.MaxRanking);
		}
		int count = 0;
		
		foreach (DropItemExDesc data in list.ItemList) {
			if (data == null) {
				continue;
			}
			if (data.Type == DropItemType.NONE) {
				continue;
			}

			GameObject go = m_grid.AddItem();
			UIArenaRewardBar uib = go.GetComponent<UIArenaRewardBar>();
			uib.SetRewardData(data);
			count++;
		}
		return -70.0f - count * 110.0f;
	}


	public float SetRaidRankingReward(int startrank, Raid_Reward_Ranking_Data data) {
		m_grid.ClearItemsImmediate ();
		// When the start rank equals the end rank the title shows a single rank instead of a range.
		if (startrank == data.RANKING) {
			string format = DSUtil.OutputString("STR_UI_ARENA_INFO_RANKINGREWARD_RANKINGMIN", StringTableType.UI);
			m_title.text = string.Format(format, startrank);
		} else {
			UILabelFormat.Format(m_title, startrank, (int) data.RANKING);
		}
		int count = 0;
		for (int i = 0; i < data.REWARD.Length; ++i) {
			// Random slots are always shown. Fixed slots are skipped when the name is empty or
			// "0". The other reward arrays are indexed by REWARD's index, so they must be at least
			// as long.
			if (data.REWARD_RANDOM[i] == 0) {
				if (string.IsNullOrEmpty(data.REWARD[i])) {
					continue;
				}
				if (data.REWARD[i] == "0") {
					continue;
				}
			}
			GameObject go = m_grid.AddItem();
			UIArenaRewardBar uib = go.GetComponent<UIArenaRewardBar>();
			uib.SetRaidRewardData(data.REWARD[i], (int) data.REWARD_VALUE[i], (data.REWARD_RANDOM[i] != 0), data.REWARD_RANDOM_STRING[i], false);
			count++;
		}
		return -70.0f - count * 110.0f;
	}

	public float SetRaidNormaReward(Raid_Reward_Norma_Data data) {
		m_grid.ClearItemsImmediate ();
		string format = DSUtil.OutputString("STR_UI_RAID_REWARDINFO_NORMAPOINT", StringTableType.UI);
		m_title.text = string.Format(format, data.REQUIRE_POINT);
		// An empty fixed reward returns the title height alone; one bar returns 70 + 110 = 180.
		if (data.REWARD_RANDOM == 0) {
			if (string.IsNullOrEmpty(data.REWARD)) {
				return -70f;
			}
			if (data.REWARD == "0") {
				return -70f;
			}
		}
		GameObject go = m_grid.AddItem();
		UIArenaRewardBar uib = go.GetComponent<UIArenaRewardBar>();
		// The bar shows as reached when the player's raid point is at least the required point.
		uib.SetRaidRewardData(data.REWARD, (int) data.REWARD_VALUE, (data.REWARD_RANDOM != 0), data.REWARD_RANDOM_STRING, DungeonManager.m_raidinfo.m_point >= data.REQUIRE_POINT);
		return -180;
	}
}
