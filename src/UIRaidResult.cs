/*
 * Plays the end-of-fight result screen for a raid boss and then picks the next page. OnEnable
 * tears down the dungeon, resets every section to hidden, and checks that the raid is still open.
 * It then loads the player portrait in the background and starts the UpdateUI coroutine. UpdateUI
 * reveals the title, player info and boss HP in timed stages, reading the static m_resultpacket
 * that must be set before the page is enabled. A tap does nothing until the reveal ends, then
 * routes by result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient.SCPacket;
using GALRALIX;

public class UIRaidResult : MonoBehaviour
{
	public GameObject m_titlesuccess;
	public GameObject m_titlefailed;
	public GameObject m_resultInfoTitle;

	public GameObject m_inforoot1;
	public GameObject m_helproot;
	public GameObject m_titleroot;
	
	public UILabel m_title;
	public UITexture m_playerportrait;
	public UISprite m_playerclassicon;
	public UILabel m_playername;
	public UILabel m_playerlevel;
	
	public UILabel m_totaldamage;
	public GameObject m_bossnormal;
	public GameObject m_bossdeadly;
	public UILabel m_bosshp;
	public UISlider m_bosshpbar;
	
	/// <summary>
	/// Must be assigned before this page is enabled; both UpdateUI and OnClick read it without a
	/// null check.
	/// </summary>
	public static RaidBossFinishAnsPacket m_resultpacket;
	
	/// <summary>
	/// Keeps OnClick from leaving the page until the staged reveal has finished.
	/// </summary>
	private bool m_animationisover = false;
	
	void OnEnable()
	{
		if (Dungeon.Instance != null)
		{
            Dungeon.Instance.EndDungeonObj();
			ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
		}

		DungeonManager.Instance.m_dungeonfailed = false;
		
		m_animationisover = false;
		
		m_resultInfoTitle.SetActive(false);
		m_inforoot1.SetActive(false);
		m_titlesuccess.SetActive(false);
		m_titlefailed.SetActive(false);
		m_titleroot.SetActive (false);
		// Hidden until portraitCallBack gets the loaded texture, so no empty or stale image shows
		// in the meantime.
		m_playerportrait.enabled = false;
		
		DungeonManager.Instance.CheckExpiredRaidEvent();
		if (!DungeonManager.IsRaidOpen)
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
			return;
		}
		
		StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.MONSTER_IMAGE, PlayerData.Instance.m_portraitCut, portraitCallBack));

		StartCoroutine(UpdateUI());
	}

	void OnDisable()
	{
		m_resultInfoTitle.SetActive(false);
		m_inforoot1.SetActive(false);
		m_titlesuccess.SetActive(false);
		m_titlefailed.SetActive(false);
		m_titleroot.SetActive(false);
		
		ResourceMgr.Instance.ClearCaching(ResourceType.MONSTER_IMAGE);
	}
	
	/// <summary>
	/// Called by ResourceMgr with the loaded object; the texture is applied and resized to its
	/// pixel size.
	/// </summary>
	private void portraitCallBack(object texture) 
	{
		m_playerportrait.enabled = true;
		m_playerportrait.mainTexture = texture as Texture;
		m_playerportrait.MakePixelPerfect();
		m_playerportrait.MarkAsChanged();
	}

	IEnumerator UpdateUI()
	{
		// Only SUPPRESSION counts as success; DEADLY, FAIL, REPULSE and ESCAPE all show the failed
		// title.
		m_titlesuccess.SetActive(m_resultpacket.Result == DS_ServerClient.RaidBossResult.SUPPRESSION);
		m_titlefailed.SetActive(m_resultpacket.Result != DS_ServerClient.RaidBossResult.SUPPRESSION);
		// The reveal is staged: the title after 0.2s, the player info and damage after another
		// 0.2s, and the help dialog 0.6s later.
		yield return new WaitForSeconds(.2f);
		
		m_titleroot.SetActive(true);
		
		switch (m_resultpacket.Result)
		{
		case DS_ServerClient.RaidBossResult.DEADLY:
		case DS_ServerClient.RaidBossResult.FAIL:
			m_title.text = string.Format(DSUtil.OutputString("STR_UI_RAIDRESULT_LOSE"), DungeonManager.m_raidinfo.m_curbossdata.BossLevel, DungeonManager.m_raidinfo.m_bossname);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B15-SE_UI_EnterStage_Fail"); //Sound:ResultLose
			break;
		case DS_ServerClient.RaidBossResult.REPULSE:
			m_title.text = string.Format(DSUtil.OutputString("STR_UI_RAIDRESULT_DEFEATED"), DungeonManager.m_raidinfo.m_curbossdata.BossLevel, DungeonManager.m_raidinfo.m_bossname);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B05-SE_UI_Refining_Boom"); //Sound:ResultWin
			break;
		case DS_ServerClient.RaidBossResult.ESCAPE:
			m_title.text = string.Format(DSUtil.OutputString("STR_UI_RAIDRESULT_FLEE"), DungeonManager.m_raidinfo.m_curbossdata.BossLevel, DungeonManager.m_raidinfo.m_bossname);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B15-SE_UI_EnterStage_Fail"); //Sound:ResultLose
			break;
		case DS_ServerClient.RaidBossResult.SUPPRESSION:
			m_title.text = string.Format(DSUtil.OutputString("STR_UI_RAIDRESULT_WIN"), DungeonManager.m_raidinfo.m_curbossdata.BossLevel, DungeonManager.m_raidinfo.m_bossname);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage"); //Sound:ResultWin
			break;
		}
		
		m_playerclassicon.spriteName = DSUtil.ClassSprName(PlayerData.Instance.m_class);
		m_playername.text = PlayerData.Instance.m_name;
        UILabelFormat.Format(m_playerlevel, PlayerData.Instance.m_level);
		
		m_resultInfoTitle.SetActive(true);
		
		yield return new WaitForSeconds(.2f);

		UILabelFormat.Format(m_totaldamage, m_resultpacket.TotalDamage);
		
		// Clamps the stored max HP so the bar never goes above 1 or divides by zero. For example,
		// HP 500 with max 0 raises max to 500 and fills the bar; HP 0 with max 0 sets max to 1 and
		// empties it.
		if (DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp < DungeonManager.m_raidinfo.m_curbossdata.BossHp)
		{
			DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp = DungeonManager.m_raidinfo.m_curbossdata.BossHp;
		}
		if (DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp < 1)
		{
			DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp = 1;
		}
		
		// The deadly boss graphic is used only when exactly 1 HP remains.
		m_bossnormal.SetActive(DungeonManager.m_raidinfo.m_curbossdata.BossHp != 1);
		m_bossdeadly.SetActive(DungeonManager.m_raidinfo.m_curbossdata.BossHp == 1);
		UILabelFormat.Format(m_bosshp, DungeonManager.m_raidinfo.m_curbossdata.BossHp, DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp);
		m_bosshpbar.value = (float)DungeonManager.m_raidinfo.m_curbossdata.BossHp / (float)DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp;
		
		m_inforoot1.SetActive(true);
		
		yield return new WaitForSeconds(.6f);

		if (m_resultpacket.IsHelpReq)
		{
            GALRALIX.UI.ShowDialog(UIDialog.Type.OK, DSUtil.OutputString("STR_UI_RAIDRESULT_HELPREQ"), true);
		}
		
		m_animationisover = true;
	}
	
	void OnClick()
	{
		// Set before the animation check, so even a tap during the reveal marks the boss page for
		// refresh.
		UIRaidBoss.m_update = true;
		
		if (!m_animationisover)
		{
			return;
		}

		DungeonManager.Instance.CheckExpiredRaidEvent();
		if (!DungeonManager.IsRaidOpen)
		{
			StartCoroutine(UIRaid.ReturnToDungeonGate());
			return;
		}

		switch (m_resultpacket.Result)
		{
		case DS_ServerClient.RaidBossResult.DEADLY:
		case DS_ServerClient.RaidBossResult.FAIL:
			GALRALIX.UI.ChangePage("Raid_Boss");
			break;
		case DS_ServerClient.RaidBossResult.REPULSE:
			// A repulse with no damage dealt skips the log and returns to the boss list.
			if (m_resultpacket.TotalDamage > 0)
			{
				// Init takes its reward eligibility from the stored boss data's Result, not from
				// this packet, with past=true.
				UIRaidLog.Init("Raid", DungeonManager.m_raidinfo.m_curbossdata, true);
				GALRALIX.UI.ChangePage("Raid_Log");
			}
			else
			{
				GALRALIX.UI.ChangePage("Raid_BossList");
			}
			break;
		case DS_ServerClient.RaidBossResult.ESCAPE:
			GALRALIX.UI.ChangePage("Raid_BossList");
			break;
		case DS_ServerClient.RaidBossResult.SUPPRESSION:
			UIRaidLog.Init("Raid", DungeonManager.m_raidinfo.m_curbossdata, true);
			GALRALIX.UI.ChangePage("Raid_Log");
			break;
		}
	}
}
