/*
 * Fills one row of a recycled raid boss list, in either current or past mode. The static m_mode is
 * set by the page that owns the list and is shared by every row. IsExistenceContent and
 * UpdateWrapContent choose the current list or the saved past list from that mode.
 * UpdateWrapContent binds the entry at the index through SetData and UpdateUI, or hides the row
 * when the index is out of range. Clicking a current row makes its boss current and opens the boss
 * page; clicking a past row opens the log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRaidBossBar : UIRecyclingUpdater 
{
	public enum Mode
	{
		Current		,
		Past		,
	}

	public GameObject m_currentroot;

	public GameObject m_bg;
	public GameObject m_bgmyboss;
	public UILabel m_bosslvname;
	public UILabel m_bosshp;
	public UISlider m_bosshpbar;
	public GameObject m_bossnormal;
	public GameObject m_bossdeadly;
	public UILabel m_entry;
	public UILabel m_remaintime;
	public UILabel m_findername;
	
	public GameObject m_pastroot;

	public GameObject m_bgdefeated;
	public GameObject m_bgaway;
	public UILabel m_findtime;
	public UILabel m_pastfindername;

	public GameObject m_pciconroot;
	/// <summary>
	/// Created once by CreatePcIcon and reused when the row is recycled.
	/// </summary>
	UIPCIcon m_pcicon;

	public GameObject m_new;
	public UIButton m_logbutton;

	/// <summary>
	/// Static, so one mode applies to all rows at once.
	/// </summary>
	public static Mode m_mode = Mode.Current;

	DS_ServerClient.RaidBossData m_bossdata;

	void CreatePcIcon()
	{
		if( m_pcicon == null ) {
			GameObject prefab = Resources.Load( "UI/Prefab/PCIcon" ) as GameObject;
			GameObject obj = GameObject.Instantiate(prefab) as GameObject;
			obj.transform.parent = m_pciconroot.transform;
			obj.transform.localPosition = new Vector3(0,0,0);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			m_pcicon = obj.GetComponent<UIPCIcon>();
		}
	}

	public void SetData( DS_ServerClient.RaidBossData bossdata )
	{
		// A null entry is ignored, so the row keeps its previous boss.
		if( bossdata == null ) {
			return;
		}

		m_bossdata = bossdata;

		UpdateUI();
	}

	void UpdateUI()
	{
		if( m_bossdata == null ) {
			return;
		}

		//アイコンを生成
		CreatePcIcon();


		//IDからモンスター名 文字：レベル
		UILabelFormat.Format( m_bosslvname ,m_bossdata.BossLevel ,DungeonManager.m_raidinfo.m_bossname );

		//アイコン画像
		m_pcicon.SetImage( DungeonManager.m_raidinfo.m_bossiconname );
		//アイコンクラス
		m_pcicon.SetClass( DungeonManager.m_raidinfo.m_bosspetclass );

		//表示ON/OFF
		m_currentroot.SetActive( m_mode == Mode.Current );
		m_pastroot.SetActive( m_mode == Mode.Past );

		if( m_mode == Mode.Current ) { 
			// NEW演出の制御
			m_new.SetActive( m_bossdata.IsNew );

			m_logbutton.gameObject.SetActive( true );

			//自分のボスかどうか
			m_bg.SetActive( PlayerData.Instance.m_name != m_bossdata.UserName );
			m_bgmyboss.SetActive( PlayerData.Instance.m_name == m_bossdata.UserName );

			//HPが1ならば、致命傷演出
			m_bossnormal.SetActive( !(m_bossdata.BossHp == 1) );
			// As on the boss page, HP exactly 1 shows the deadly variant.
			m_bossdeadly.SetActive( m_bossdata.BossHp == 1 ); 

			//HP 文字：X / X
			UILabelFormat.Format( m_bosshp, m_bossdata.BossHp ,m_bossdata.BossMaxHp );

			//HPバー 0 ~ 1	
			m_bosshpbar.value = (float)m_bossdata.BossHp / (float)m_bossdata.BossMaxHp;

			//参加者
			UILabelFormat.Format( m_entry ,m_bossdata.DamageUserCount );
	
			//残り時間
			UILabelFormat.Format( m_remaintime ,UIFriendBar.ExpireTimeToStr( DungeonManager.AdjustToClientTime( m_bossdata.EndTime ) ,false ) );
		
			//発見者
			UILabelFormat.Format( m_findername, m_bossdata.FindUserLevel ,m_bossdata.UserName );
		}
		else if( m_mode == Mode.Past ) {
			// Only SUPPRESSION or REPULSE count as defeated; any other result shows the away
			// background.
			bool defeated = m_bossdata.Result == DS_ServerClient.RaidBossResult.SUPPRESSION || m_bossdata.Result == DS_ServerClient.RaidBossResult.REPULSE;

			//討伐できているかどうか
			m_bgdefeated.SetActive( defeated );
			m_bgaway.SetActive( !defeated  );

			m_new.SetActive( false );

			//発見時間
			UILabelFormat.Format( m_findtime ,DungeonManager.AdjustToClientTime( m_bossdata.FindTime ).ToString("yy/M/dd HH:mm:ss") );

			// ソート前ならばログボタンを殺す
			m_logbutton.gameObject.SetActive( !m_bossdata.IsRewardAvailable );

			//発見者
			UILabelFormat.Format( m_pastfindername ,m_bossdata.FindUserLevel ,m_bossdata.UserName );
		}
	}

	void OnClickLog()
	{
		// The boss becomes current before the log opens.
		DungeonManager.m_raidinfo.m_curbossdata = m_bossdata;
		// The log's return page depends on the mode, and the last argument is true only for past
		// rows.
		UIRaidLog.Init( m_mode == Mode.Current ? "Raid_BossList" : "Raid_Past" ,m_bossdata ,m_mode == Mode.Past );
		GALRALIX.UI.ChangePage("Raid_Log");
	}

	void OnClick()
	{
		// ボスリストの中ならば討伐ページに飛ぶ
		if( m_mode == Mode.Current ) {
			// The boss becomes current and m_update is set, so the boss page closes its popup and
			// shows this boss.
			DungeonManager.m_raidinfo.m_curbossdata = m_bossdata;
			UIRaidBoss.m_update = true;
			GALRALIX.UI.ChangePage("Raid_Boss");
		}
		// 過去系のリストならログを見せる
		else if( m_mode == Mode.Past ) {
			// Only past rows play the button sound here.
			SoundMgr.Instance.PlaySound("Sound/UIEffect/SE16-1_MenuButton");
			OnClickLog();
		}
	}

	void OnPCIconClicked()
	{
		OnClick();
	}

	public override bool IsExistenceContent( int Index )
	{
		List<DS_ServerClient.RaidBossData> bosslist = null;
		if( m_mode == Mode.Past ) {
			bosslist = DungeonManager.m_raidinfo.m_savedata.m_pastlist;
		}
		else {
			bosslist = UIRaidBossList.m_bosslist;
		}

		// Accepts indices from -1 through Count + 1, e.g. Count 3 accepts -1 to 4; a null list
		// accepts none.
		if( bosslist == null || Index < -1 || Index > bosslist.Count + 1) {
			return false;
		}
		return true;
	}
	
	//内容の更新
	public override void UpdateWrapContent( int Index )
	{
		List<DS_ServerClient.RaidBossData> bosslist = null;
		if( m_mode == Mode.Past ) {
			bosslist = DungeonManager.m_raidinfo.m_savedata.m_pastlist;
		}
		else {
			bosslist = UIRaidBossList.m_bosslist;
		}

		// Binding needs 0 to Count - 1, e.g. with Count 3, index 3 hides the row.
		if( bosslist == null || Index < 0 || Index >= bosslist.Count ) {
			gameObject.SetActive(false);
			return;
		}
		SetData( bosslist[Index] );
		gameObject.SetActive(true);
	}
}
