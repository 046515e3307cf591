/*
 * Runs the raid menu page. On enable it checks whether the raid is still open. If it is closed,
 * the page shows a season-end dialog and leaves; otherwise it shows the banner, fills the labels
 * from DungeonManager's raid info and sends a raid menu request. The static m_dirty lets other
 * code ask for a redraw, which Update performs once each time the flag is set. The buttons switch
 * to raid sub-pages, raising each page's update flag first.
 */
using UnityEngine;
using System.Collections;

public class UIRaid : MonoBehaviour {
	
	public UIBanner m_raidbanner;
	public GameObject m_bosscountroot;
	public GameObject m_pastcountroot;
	public UILabel m_bosscount;
	public UILabel m_pastcount;
	public UILabel m_point;
	public UILabel m_ranking;
	public UILabel m_killcount;
	public UILabel m_supportcount;
	
	public static bool m_dirty = true;
	
	void OnEnable()
	{
		// These flags are set even when the raid turns out to be closed.
		UIRaidBoss.m_update = true;
		UIDungeonGate.m_update = WorldmapUpdate.Update;

		DungeonManager.Instance.CheckExpiredRaidEvent();
		
		if(!DungeonManager.IsRaidOpen)
		{
			StartCoroutine(ReturnToDungeonGate());
			return;
		}
		
		DungeonManager.Instance.CheckDate();
		
		SoundMgr.Instance.PlayBGM("BGM_Town_01");

		string url = DungeonManager.m_raidinfo.m_raidtabledata.BANNER_IMG;
		m_raidbanner.SetDirectUML(url);
		
		UpdateUI();
		
		// Shows the connecting indicator and sends the request without waiting for the answer
		// here.
		GALRALIX.UI.ShowConnecting(true);
		DS_ServerClient.CSPacket.RaidMenuReqPacket packet = new DS_ServerClient.CSPacket.RaidMenuReqPacket();
		GALRALIX.Server.Send(packet);
	}
	
	void Update()
	{
		if (!DungeonManager.IsRaidOpen)
		{
			return;
		}
		
		if (m_dirty)
		{
			m_dirty = false;
			UpdateUI();
		}
	}
	
	private void UpdateUI()
	{
		UILabelFormat.Format(m_point, DungeonManager.m_raidinfo.m_point);
		// A rank is shown only when both the points and the ranking are positive. It is formatted
		// with group separators, for example 12345 as 12,345 under an English culture.
		if(0 < DungeonManager.m_raidinfo.m_point && 0 < DungeonManager.m_raidinfo.m_ranking)
		{
			m_ranking.text = string.Format("{0:n0}", DungeonManager.m_raidinfo.m_ranking);
		}
		else
		{
			m_ranking.text = DSUtil.OutputString("STR_UI_RAID_OUTOFRANK", StringTableType.UI);
		}
		UILabelFormat.Format(m_killcount, DungeonManager.m_raidinfo.m_killcount);
		UILabelFormat.Format(m_supportcount, DungeonManager.m_raidinfo.m_supportcount);
		
		// The boss and past-count rows are hidden when their count is zero.
		m_bosscountroot.SetActive(0 < DungeonManager.m_raidinfo.m_bosscount);
		UILabelFormat.Format(m_bosscount, DungeonManager.m_raidinfo.m_bosscount);
		
		m_pastcountroot.SetActive(0 < DungeonManager.m_raidinfo.m_pastcount);
		UILabelFormat.Format(m_pastcount, DungeonManager.m_raidinfo.m_pastcount);
	}
	
	private void OnRaidSpot()
	{
		GALRALIX.UI.ChangePage("Raid_SpotList");
	}
	
	private void OnBossList()
	{
		GALRALIX.UI.ChangePage("Raid_BossList");
	}
	
	private void OnPast()
	{
		UIRaidPast.m_update = true;
		GALRALIX.UI.ChangePage("Raid_Past");
	}
	
	private void OnRanking()
	{
		UIRaidRanking.m_update = true;
		GALRALIX.UI.ChangePage("Raid_Ranking");
	}
	
	private void OnSupport()
	{
		UIRaidRewardInfo.m_update = true;
		GALRALIX.UI.ChangePage("Raid_RewardInfo");
	}
	
	private void OnClickBanner()
	{
	}
	
	public static IEnumerator ReturnToDungeonGate()
	{
		// The dialog coroutine runs on DungeonManager. After the player taps OK, the gate map is
		// flagged to update and this page is popped.
		yield return DungeonManager.Instance.StartCoroutine(GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_RAID_SEASONEND", StringTableType.UI), true));
		UIDungeonGate.m_update = WorldmapUpdate.Update;
		GALRALIX.UI.PopPage();
	}
	
	public static IEnumerator WaitDialogReturnToMenu()
	{
		// Waits frame by frame until no dialog is showing, then switches to the raid page.
		while (GALRALIX.UI.IsShowDialog())
		{
			yield return null;
		}
		
		GALRALIX.UI.ChangePage("Raid");
	}
}
