/*
 * Fills one recycled row of the raid norma reward list from the shared static
 * UIRaidRewardInfo.m_normadatalist.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRaidNormaRewardBundle : UIRecyclingUpdater {
	
	public UIArenaReward m_reward;
	
	public override bool IsExistenceContent(int Index)
	{
		List<Raid_Reward_Norma_Data> list = UIRaidRewardInfo.m_normadatalist;
		// Indices from -1 to Count+1 count as existing, one step past each end, while
		// UpdateWrapContent hides every row outside 0..Count-1.
		if (list == null || Index < -1 || Index > list.Count + 1) {
			return false;
		}
		
		return true;
	}
	
	public override void UpdateWrapContent(int Index)
	{
		List<Raid_Reward_Norma_Data> list = UIRaidRewardInfo.m_normadatalist;
		if (list == null || Index < 0 || Index >= list.Count) {
			gameObject.SetActive(false);
		} else {
			m_reward.SetRaidNormaReward(list[Index]);
			gameObject.SetActive(true);
		}
	}
}
