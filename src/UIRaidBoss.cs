/*
 * Shows one raid boss's details page and the flow for starting a fight against it. OnEnable checks
 * that the raid is still open, resets what is shown and sends a boss-info request for the current
 * boss. Update redraws through UpdateUI only when the static m_dirty flag is set, and refreshes
 * the remaining time once per wall-clock second. The static m_update flag is set by other pages
 * before they switch here. OnStart runs StartStageCoroutine, which checks HP, end time, class,
 * stamina and inventory in that order before opening the party popup. All boss values are read
 * from the shared DungeonManager.m_raidinfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRaidBoss : MonoBehaviour 
{
	public GameObject m_RecommendClassRoot;
	public UISprite m_NonRecommendClass;
	public UISprite m_NonRecommendClassGlow;
	public UISprite m_RecommendClass;
	public UISprite m_RecommendClassGlow;
	public GameObject m_inforoot;
	public UILabel m_title;
	public UITexture m_bosstexture;
	public UILabel m_bosslvname;
	public GameObject m_bosshpnormal;
	public GameObject m_bosshpdeadly;
	public UILabel m_bosshp;
	public UISlider m_bosshpbar;
	public UILabel m_remaintime;
	public UILabel m_findername;
	public UIButton m_startbutton;
	public UILabel m_requirestamina;
	public UITexture m_stagebanner;
	public UIPartyPopup m_partypopup;

	/// <summary>
	/// Set to true by other pages before switching here, so OnEnable closes the party popup and
	/// shows the info; OnEnable then clears it. When the page is re-enabled with it false, for
	/// example after a pushed equip page, the popup is left as it was.
	/// </summary>
	public static bool m_update = true;
	/// <summary>
	/// Update redraws once and clears it when it is set; OnEnable also clears it.
	/// </summary>
	public static bool m_dirty = false;

	/// <summary>
	/// Starts at 60, which DateTime.Second (0–59) never returns, so the first Update always
	/// refreshes the remaining time.
	/// </summary>
	int lastsecond = 60;

	void Awake()
	{
		// The popup is built from a resource only when none was assigned; it is parented here at z
		// -100 and unit scale.
		if( null == m_partypopup ) {
			GameObject prefab = Resources.Load( "Dungeon/PartyPopup" ) as GameObject;
			if( null != prefab ) {
				GameObject PartyPopupPrefab = GameObject.Instantiate( prefab ) as GameObject;
				m_partypopup = PartyPopupPrefab.GetComponent<UIPartyPopup>();
				m_partypopup.transform.parent = transform;
				m_partypopup.transform.localPosition = new Vector3( 0.0f,0.0f,-100.0f );
				m_partypopup.transform.localScale = Vector3.one;
			}
		}
		m_partypopup.gameObject.SetActive( false );	//デフォルトはOFF
	}

	void Update()
	{
		// While the raid is closed nothing runs, including the back button.
		if( !DungeonManager.IsRaidOpen ) {
			return;
		}

		if (GALRALIX.UI.CheckBackButton()) {
			OnClickReturn();
		}

		if( m_dirty ) {
			UpdateUI();
			m_dirty = false;
		}
		// Only the seconds component is compared, so the time label and start button update once
		// for each new second.
		if( lastsecond != DateTime.Now.Second ) {
			UpdateRemainTime();
			lastsecond = DateTime.Now.Second;
		}
	}

	void OnEnable()
	{
		//選択中のダンジョンタイプを保存
		DungeonManager.Instance.m_dungeontype = DungeonType.RaidBoss;

		//監視しているモンスター画像の解放
		ResourceMgr.Instance.ClearCaching( ResourceType.MONSTER_IMAGE );

		//イベント終了していた場合はMenuに戻す
		if( !DungeonManager.IsRaidOpen ) {
			GALRALIX.UI.PopPage();
			return;
		}

		SoundMgr.Instance.PlayBGM( "BGM_Colosseum_01" );

		//UIPartyPopupのマップ更新を有効
		UIDungeonGate.m_update = WorldmapUpdate.Update;
		UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		UIRaidSpotList.m_update = WorldmapUpdate.Update;

		//アドバンスドポイント増減の演出をOFFにする
		UIPartyFriendBar.m_showadvpoint = false;

		// Only a page switch that set m_update closes the popup; other re-enables keep it open.
		if( m_update ) {
			ClosePartyPopup();
		}

		//タイトルの設定
		UILabelFormat.Format( m_title, DungeonManager.m_raidinfo.m_bossname );

		//UIは一旦無効化しておく
		EnableUI( false );

		m_bosstexture.mainTexture = DungeonManager.m_raidinfo.m_bosstexture;
		m_bosstexture.MakePixelPerfect();

		//バナーを再読み込み
		m_stagebanner.mainTexture = ResourceMgr.Instance.LoadData( DungeonManager.m_raidinfo.m_bossstagedata.BANNER, ResourceType.STAGE_BANNER ) as Texture;

		//いったん情報を最初から隠しておく
		m_inforoot.SetActive(false);

		// 一度開くと次が必ず入ってるのですでに終わったイベントを一度開いたら再取得できない。そのチェック
		DungeonManager.Instance.CheckExpiredRaidEvent();
		// CheckExpiredRaidEvent can close the raid, so the open check is repeated before sending
		// anything.
		if( !DungeonManager.IsRaidOpen ) {
			StartCoroutine( UIRaid.ReturnToDungeonGate() );
			return;
		}

		//日付チェックをして、日付が変わっていたら取得情報をクリアする
		DungeonManager.Instance.CheckDate();


		//情報を更新
		GALRALIX.UI.ShowConnecting(true);

		// Asks the server for the current boss, identified by its UniqueString; the page stays
		// hidden until a redraw is flagged.
		DS_ServerClient.CSPacket.RaidBossInfoReqPacket req = new DS_ServerClient.CSPacket.RaidBossInfoReqPacket();
		req.RaidUniqueString = DungeonManager.m_raidinfo.m_curbossdata.UniqueString;
		GALRALIX.Server.Send( req ,null );

		// Clearing m_dirty here drops any redraw left over from before this request.
		m_dirty = false;
		m_update = false;
	}

	/// <summary>
	/// Shows or hides the info widgets. HP exactly 1 shows the deadly HP variant instead of the
	/// normal one, e.g. HP 1 gives deadly on, while HP 0 or 2 gives normal on. UpdateStamina(false)
	/// also turns the start button off.
	/// </summary>
	void EnableUI( bool flag )
	{
		m_RecommendClassRoot.SetActive( flag );
		m_bosslvname.gameObject.SetActive( flag );
		m_bosshpnormal.SetActive( flag && !(DungeonManager.m_raidinfo.m_curbossdata.BossHp == 1) );
		m_bosshpdeadly.SetActive( flag && DungeonManager.m_raidinfo.m_curbossdata.BossHp == 1 ); 
		m_findername.gameObject.SetActive( flag );
		m_remaintime.gameObject.SetActive( flag );

		UpdateStamina( flag );
	}

	void UpdateUI()
	{
		if( DungeonManager.m_raidinfo == null ) {
			return;
		}
		if( DungeonManager.m_raidinfo.m_curbossdata == null ) {
			return;
		}

		//情報を表示
		m_inforoot.SetActive(true);
		EnableUI( true );

		UILabelFormat.Format( m_bosslvname ,DungeonManager.m_raidinfo.m_curbossdata.BossLevel ,DungeonManager.m_raidinfo.m_bossname);
		// The label is formatted before the clamps below, so it shows the raw server values.
		UILabelFormat.Format( m_bosshp ,DungeonManager.m_raidinfo.m_curbossdata.BossHp ,DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp );

		//HPの最大値と現在値の表示の不整合を防ぐ
		if( DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp < DungeonManager.m_raidinfo.m_curbossdata.BossHp ) {
			DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp = DungeonManager.m_raidinfo.m_curbossdata.BossHp;
		}

		//HPの最大値が0にならないようにする
		if( DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp < 1 ) {
			// Keeps the divisor at 172 at least 1, e.g. HP 0 with max 0 gives 0 / 1 = 0.
			DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp = 1;
		}

		m_bosshpbar.value = (float)DungeonManager.m_raidinfo.m_curbossdata.BossHp / (float)DungeonManager.m_raidinfo.m_curbossdata.BossMaxHp;
		UILabelFormat.Format( m_findername ,DungeonManager.m_raidinfo.m_curbossdata.UserName );
		UpdateRemainTime();

		// RECOMMEND
		m_RecommendClassRoot.SetActive( DungeonManager.m_raidinfo.m_bossstagedata.RECOMMEND_CLASS != "0" );
		if( DungeonManager.m_raidinfo.m_bossstagedata.RECOMMEND_CLASS != "0" ) {
			DS_ServerClient.PetClass RecommendClass = DSUtil.Str2Class( DungeonManager.m_raidinfo.m_bossstagedata.RECOMMEND_CLASS );
			// The non-recommended class is the one DSUtil.PrevClass returns for the recommended
			// class. CheckNotRecommended tests the same class when a fight starts.
			DS_ServerClient.PetClass NonRecommendClass = DSUtil.PrevClass(RecommendClass);
 
			m_RecommendClass.spriteName = DSUtil.ClassSprName(RecommendClass);
			// The glow sprite is the class sprite name plus "_glow" and is shown only when it
			// matches the player's class.
			if( PlayerData.Instance.m_class == RecommendClass ) {
				m_RecommendClassGlow.gameObject.SetActive(true);
				m_RecommendClassGlow.spriteName = DSUtil.ClassSprName(RecommendClass) + "_glow";
			} else {
				m_RecommendClassGlow.gameObject.SetActive(false);
			}

			m_NonRecommendClass.spriteName = DSUtil.ClassSprName(NonRecommendClass);
			if( PlayerData.Instance.m_class == NonRecommendClass ) {
				m_NonRecommendClassGlow.gameObject.SetActive(true);
				m_NonRecommendClassGlow.spriteName = DSUtil.ClassSprName(NonRecommendClass) +  "_glow";
			} else {
				m_NonRecommendClassGlow.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Converts the server end time to client time and shows hours, minutes and seconds.
	/// TimeSpan.Hours is 0–23, so days are not shown, e.g. 1 day 2 h 5 m shows as 2:05:xx. A past
	/// end time shows 0:0:0.
	/// </summary>
	void UpdateRemainTime()
	{
		if( DungeonManager.m_raidinfo == null ) {
			return;
		}
		if( DungeonManager.m_raidinfo.m_curbossdata == null ) {
			return;
		}

		//残り時間
		DateTime endtime = DungeonManager.AdjustToClientTime(DungeonManager.m_raidinfo.m_curbossdata.EndTime);
		if( endtime > DateTime.Now ) {
			TimeSpan timespan = endtime - DateTime.Now;
			UILabelFormat.Format( m_remaintime ,timespan.Hours ,timespan.Minutes ,timespan.Seconds );
		}
		else {
			UILabelFormat.Format( m_remaintime ,0 ,0 ,0 );
		}

		// Called every second from Update, so the start button turns off as soon as the end time
		// passes.
		UpdateStamina( true );
	}

	//スタミナの更新
	void UpdateStamina( bool flag )
	{
		//スタミナ消費の更新
		m_requirestamina.text = string.Format(
			DSUtil.OutputString("STR_UI_PARTYSETUP_STAMINA",StringTableType.UI),
			( PlayerData.Instance.m_Stamina < DungeonManager.m_raidinfo.m_bossstagedata.STAMINA_COST ) ? "[ff0000]" : "[00ff00]",
			DungeonManager.m_raidinfo.m_bossstagedata.STAMINA_COST );

		//討伐できるか
		DateTime endtime = DungeonManager.AdjustToClientTime(DungeonManager.m_raidinfo.m_curbossdata.EndTime);
		// The button is enabled only when the caller allows it and the end time is still ahead.
		m_startbutton.isEnabled = flag && endtime > DateTime.Now;
	}

	void OnUserDataChanged( UserData data )
	{
		UpdateStamina( true );
	}

	void OnItemEquip()
	{
		GALRALIX.UI.PushPage("Item_Equip");
	}
	
	void OnPetEquip()
	{
		// The player's current pet group is copied to the pet equip page before it opens.
		UIPetEquip.m_temppetgroup = PlayerData.Instance.m_petgroup;
		UIPetEquip.SetCurrentDeck();

		GALRALIX.UI.PushPage("Pet_Equip");
	}

	void OnClickLog()
	{
		UIRaidLog.Init("Raid_Boss" ,DungeonManager.m_raidinfo.m_curbossdata ,false );
		GALRALIX.UI.ChangePage("Raid_Log");
	}

	void OnStart()
	{
		StartCoroutine( StartStageCoroutine() );
	}

	/// <summary>
	/// True when the player's class is the one before the recommended class, which is the same
	/// class UpdateUI marks as non-recommended.
	/// </summary>
	bool CheckNotRecommended()
	{
		// おすすめクラスは「一つ前のクラス」に対して攻撃側に有利、でないとダメージ値（㌦とか）が発生しないので
		return DSUtil.PrevClass(DSUtil.Str2Class(DungeonManager.m_raidinfo.m_bossstagedata.RECOMMEND_CLASS)) == PlayerData.Instance.m_class;
	}

	/// <summary>
	/// Each failed check ends the coroutine, so the player must press start again. A defeated boss
	/// shows a message and returns to the Raid page after the dialog closes. An expired boss shows
	/// a message and stays here. A non-recommended class needs OK. Low stamina starts recovery.
	/// Inventory overflow runs the expansion checks. Only when all checks pass does the party popup
	/// open.
	/// </summary>
	IEnumerator StartStageCoroutine()
	{
		bool confirm = false;

		//すでにHP0ならば、討伐済みメッセージを表示
		if( DungeonManager.m_raidinfo.m_curbossdata.BossHp <= 0 ) {
			DSUtil.ShowShareErrorMessage( DS_ServerClient.ContentsErrorCode.ALREADY_RAID_BOSS_SUPPRESSION );
			// Waits for the error dialog to close before changing page.
			while(GALRALIX.UI.IsShowDialog()) {
				yield return null;
			}
			GALRALIX.UI.ChangePage("Raid");
			yield break;
		}


		//終了時刻を過ぎていたら、終了メッセージを表示
		DateTime endtime = DungeonManager.AdjustToClientTime(DungeonManager.m_raidinfo.m_curbossdata.EndTime);
		if( endtime <= DateTime.Now ) {
			DSUtil.ShowShareErrorMessage( DS_ServerClient.ContentsErrorCode.ALREADY_RAID_BOSS_ESCAPE );
			yield break;
		}

		//アタッカーじゃない場合は選択ダイアログを出す
		// ※falseはAttackerが出ているとき。
		if (CheckNotRecommended()) {
			string msg = DSUtil.OutputString("STR_CAUTION_BADCLASS",StringTableType.UI);

			// ここまでくれば罠のダイアログを出す
			yield return StartCoroutine(
					GALRALIX.UI.ShowDialogAndWait(UIDialog.Type.OK_CANCEL, msg, true
						, (bool x)=>{confirm=x;}));

				
			// confirm stays false unless OK was chosen, so cancelling ends the start.
			if( !confirm )
				yield break;
		}

		//プレイヤーのスタミナ不足
		if( DungeonManager.m_raidinfo.m_bossstagedata.STAMINA_COST > PlayerData.Instance.m_Stamina ) {
			// Recovery runs as its own coroutine and the start attempt ends here.
			StartCoroutine( PlayerData.RecoveryStamina() );
			yield break;
		}

		//UIPartyPopupのマップ更新を解除
		UIDungeonGate.m_update = WorldmapUpdate.RestoreSpotPopup;
		// RestoreSpotPopup stays set while the inventory checks run. It is put back to Update at
		// 330 only when both checks pass.
		UIDungeonGateEvent.m_update = WorldmapUpdate.RestoreSpotPopup;
		UIRaidSpotList.m_update = WorldmapUpdate.RestoreSpotPopup;

		//アイテムの個数オーバーまで全て売却 or 拡張
		if( !PlayerData.Instance.ItemInventoryExpansionCommon() ) {
			yield break;
		}

		//ペットの個数オーバーまで全て売却 or 拡張 
		if( !PlayerData.Instance.PetInventoryExpansionCommon() ) {
			yield break;
		}

		//UIPartyPopupのマップ更新を戻す
		UIDungeonGate.m_update = WorldmapUpdate.Update;
		UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		UIRaidSpotList.m_update = WorldmapUpdate.Update;

		//パーティポップアップウィンドウOFF -> ON
		m_partypopup.SetStage( DungeonManager.m_raidinfo.m_bossstagedata );
		// The popup gets the boss stage before it is shown, and the info is hidden behind it.
		m_partypopup.gameObject.SetActive( true );

		//情報を隠す
		m_inforoot.SetActive(false);
	}

	/// <summary>
	/// Public so the popup side can close it; the info is shown again.
	/// </summary>
	public void ClosePartyPopup()
	{
		m_partypopup.gameObject.SetActive( false );
		m_inforoot.SetActive(true);
	}

	void OnHelp()
	{
		// Does nothing when there is no raid table data, because the help link comes from it.
		if( DungeonManager.m_raidinfo.m_raidtabledata == null ) {
			return;
		}

		UIWebViewPage.Show( DungeonManager.m_raidinfo.m_raidtabledata.LINK_URL );
	}

	void OnClickReturn()
	{
		GALRALIX.UI.ChangePage("Raid_BossList");
	}


}
