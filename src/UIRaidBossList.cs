/*
 * Shows the list of current raid bosses. OnEnable checks the raid is still open, puts the bars in
 * Current mode, hides the recycler and sends a list request. Rows read the static m_bosslist
 * through UIRaidBossBar. Update redraws once whenever the static m_dirty is set, showing the empty
 * label for an empty list and re-wrapping the rows.
 */
using DS_ServerClient;
using System.Collections.Generic;
using UnityEngine;

public class UIRaidBossList : MonoBehaviour 
{
	public UIRecyclingContent m_recycleroot;
	public UIScrollView m_scrollview;
	public GameObject m_emptylabel;

	public static List<DS_ServerClient.RaidBossData> m_bosslist;

	public static bool m_dirty = false;
	void OnEnable()
	{
		//戻るボタンを押された場合に遷移するための設定
		UIRaidBoss.m_update = true;

		// 最初はラベルは出さないよ
		m_emptylabel.SetActive(false);

		//イベント終了していた場合はRaidに戻す
		DungeonManager.Instance.CheckExpiredRaidEvent();
		if( !DungeonManager.IsRaidOpen ) {
			StartCoroutine( UIRaid.ReturnToDungeonGate() );
			return;
		}

		GALRALIX.UI.ShowConnecting( true );

		//BGM変更
		SoundMgr.Instance.PlayBGM( "BGM_Town_01" );

		//BOSSリストの表示
		UIRaidBossBar.m_mode = UIRaidBossBar.Mode.Current;

		m_scrollview.ResetPosition();
		m_recycleroot.SortAlphabetically();
		// Stays hidden until UpdateUI has a list to show.
		m_recycleroot.gameObject.SetActive( false );

		//討伐したBOSSリスト取得リクエスト送信
		DS_ServerClient.CSPacket.RaidBossListReqPacket req = new DS_ServerClient.CSPacket.RaidBossListReqPacket();
		GALRALIX.Server.Send( req ,null );
	}

	void Update(){
		//戻ってくる
		if (GALRALIX.UI.CheckBackButton()) {
			OnClickReturn ();
		}

		if( m_dirty ) {
			m_dirty = false;
			UpdateUI();
		}
	}

	//UIの更新
	void UpdateUI()
	{
		if( m_bosslist == null ) {
			return;
		}

		// The empty label appears only when a list exists and has no entries; a null list leaves
		// the page unchanged.
		m_emptylabel.SetActive(m_bosslist.Count == 0);

		m_recycleroot.gameObject.SetActive( true );

		m_scrollview.ResetPosition();
		m_recycleroot.SortAlphabetically();
		m_recycleroot.WrapContent();
	}

	void OnClickReturn()
	{
		//終了してたらRaidに戻る
		DungeonManager.Instance.CheckExpiredRaidEvent();
		// The expiry is checked again on return, so a closed raid goes back to the dungeon gate
		// instead of the Raid page.
		if( DungeonManager.IsRaidOpen ) {
			GALRALIX.UI.ChangePage("Raid");
		}
		else {
			StartCoroutine( UIRaid.ReturnToDungeonGate() );
		}
	}
}
