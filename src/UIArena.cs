/*
 * Drives the arena top page: whether the arena is open, the AP cost label, the banner, and the
 * start button. OnEnable resets the start state and asks PlayerData for the PvP summary. Update
 * polls PlayerData.m_summaryinfoupdate and applies the new summary once per update. Starting a
 * match goes through OnStartButtonClicked, then either stamina recovery or StartArena_Coroutine,
 * which sets DungeonManager state and sends the enter-arena request.
 */
using UnityEngine;
using System.Collections;
using GALRALIX;

public class UIArena : MonoBehaviour
{
	UILabel m_TitleLable; // タイトル
	UILabel m_APArena; // 消費AP
	public GameObject m_startbutton;
	public GameObject m_resultbutton;
	public UIBanner m_banner;
	bool bStartableFromAp;

	public UIScrollView panel;
	public UILabel m_startbuttontext;

	void Awake()
	{
		// Hierarchyから探してませんが、一応、突合します。
		m_TitleLable                 = DSUtil.FindChild<UILabel>( gameObject, "TitleName" );
		m_APArena = DSUtil.FindChild<UILabel>(gameObject, "Player/APArena");
	}

	/// <summary>
	/// Clears the starting flag and re-enables the start button, so an earlier attempt doesn't
	/// leave the page locked.
	/// </summary>
	void OnEnable()
	{
		// 押しているかどうか
		DungeonManager.Instance.m_startingpvp = false;
		m_startbutton.GetComponent<UIButton>().isEnabled = true;

		if(null == PlayerData.Instance)
			return;

		// チュートリアルチェックの以下追加
		if( UISystemPage.Instance.m_tutorial.StateIs( UITutorial.State.Stop) )
		{
			PlayerData.Instance.CheckAllTutorial();
		}

		UpdateUI();
		m_TitleLable.text = DSUtil.OutputString( "STR_UI_ARENA_TITLE", StringTableType.UI );

		// The title shows the season round, or 0 when there is no summary yet or OpenGroupId is 0.
		if(PlayerData.Instance.m_pvpSummaryInfo == null || PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId == 0)
			UILabelFormat.Format( m_TitleLable, 0 );
		else
			UILabelFormat.Format( m_TitleLable, PlayerData.Instance.m_pvpSummaryInfo.SeasonRound );

		PlayerData.Instance.RequestPvpSummaryInfo();
		//BGM再生
		SoundMgr.Instance.PlayBGM("BGM_Town_01");
	}

	/// <summary>
	/// The arena is open only at player level 10 or above and not on a rest day. The AP cost comes
	/// from the level table row for the player's level.
	/// </summary>
	void UpdateUI()
	{
		// 開放するかどうか
		bool bopen = true;
		if( PlayerData.Instance.m_level < 10 )
			bopen = false;
		if( PlayerData.Instance.m_pvpSummaryInfo != null && PlayerData.Instance.m_pvpSummaryInfo.IsRestDay ) // 休息日
			bopen = false;

		m_startbutton.SetActive( bopen );
		m_resultbutton.SetActive( bopen );

		// 消費AP
		{
			int  nComsumAP = (int)DSTableDB.PC_Level_Up.rowsByLEVEL[(int)PlayerData.Instance.m_level].ARENA_STAMINA;
			bStartableFromAp = nComsumAP <= PlayerData.Instance.m_Stamina;

			// NGUI color markup shows the cost in green when stamina covers it and in red when it
			// doesn't.
			m_APArena.text = ( bStartableFromAp ? "[00ff00]" : "[ff0000]" ) + DSUtil.OutputString( "ACQUIREDINFO_TITLETEXT_0", StringTableType.UI ) +  " " +  nComsumAP.ToString();
		}
	}

	void Update()
	{
		// OnStartButtonClicked disables the button before its checks. Unless m_startingpvp was
		// then set, the button is enabled again on the next frame.
		if (   !DungeonManager.Instance.m_startingpvp
			&& !m_startbutton.GetComponent<UIButton>().isEnabled )
		{
			m_startbutton.GetComponent<UIButton>().isEnabled = true;
		}

		// The flag is consumed, so each summary update is applied once.
		if(PlayerData.Instance.m_summaryinfoupdate)
		{
			PlayerData.Instance.m_summaryinfoupdate = false;

			// バナー更新
			Arena_Open_Data tableData;
			if (DSTableDB.Arena_Open.rowsByGROUP.TryGetValue( PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId, out tableData ) )
			{
				m_banner.gameObject.SetActive(true);
				if( PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId == 0)
				{
					// Group 0 always shows the closed banner. Other groups show the closed banner
					// on rest days and the open banner otherwise.
					m_banner.SetDirectUML( tableData.CLOSE_BANNER );
				}
				else
				{
					m_banner.SetDirectUML( PlayerData.Instance.m_pvpSummaryInfo.IsRestDay ? tableData.CLOSE_BANNER : tableData.OPEN_BANNER );
				}
			}
			else
			{
				m_banner.gameObject.SetActive(false);
			}

			UpdateUI();

			// Because of this return, the start button text is left unchanged while no arena is
			// held.
			if( PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId == 0 ) // 開催していない場合は更新の必要なし
				return;

			// ボタンのテキストを変化させる処理
			if( PlayerData.Instance.m_pvpSummaryInfo.RoundType == DS_ServerClient.PvpRoundType.PROMOTION ) // 昇級戦
			{
				m_startbuttontext.text = DSUtil.OutputString( "STR_UI_ARENA_MENU_CONTEST_PROMOTION", StringTableType.UI );
			}
			else
			{
				m_startbuttontext.text = DSUtil.OutputString( "STR_UI_ARENA_MENU_CONTEST_STARTBUTTON", StringTableType.UI );
			}
		}
	}

	void OnStaminaUpdated( )
	{
		UpdateUI();
	}

		// ダンジョン開始の処理
	void OnStartButtonClicked( GameObject source )
	{
		if(DungeonManager.Instance.m_startingpvp)
			return;
		m_startbutton.GetComponent<UIButton>().isEnabled = false;

		if( GALRALIX.UI.IsShowAnyDialog( ) || GALRALIX.UI.IsShowConnecting( ) )
			return;

		// When bStartableFromAp, set by UpdateUI, is false, the recovery flow opens instead of the
		// match.
		if( ! bStartableFromAp )
		{
			// スタミナ回復の処理を開きます。
			StartCoroutine(PlayerData.RecoveryStamina());
		}
		else
		{
			StartCoroutine( StartArena_Coroutine( ) );
		}
	}

	/// <summary>
	/// If no main weapon is equipped, the player must confirm first; cancelling ends the coroutine
	/// with no state changed. After that it marks a PvP start as in progress, clears the pet
	/// power-up list, the party and the stage data, and sends the enter request with no reply
	/// object.
	/// </summary>
	IEnumerator StartArena_Coroutine( )
	{
		bool result = false;
	
		string msg = null;
		// メインウエポン未装備の確認
		if ( PlayerData.Instance.EquipItem[0] == null )
		{
			msg = DSUtil.OutputString( "STR_CAUTION_NOT_SETTING_MAIN_WEAPON", StringTableType.UI );

			yield return StartCoroutine(GALRALIX.UI.ShowDialogAndWait( UIDialog.Type.OK_CANCEL, msg, true, x => result = x ));

			if ( ! result ){ yield break; }
			
		}

		DungeonManager.Instance.m_startingpvp = true;
		DungeonManager.Instance.m_dungeontype = DungeonType.Arena;

		DungeonManager.Instance.m_petpoweruplist.Clear();
		DungeonManager.Instance.ClearPartyMember();

		DungeonManager.Instance.m_stagetabledata = null;

		DS_ServerClient.CSPacket.RequestEnterArenaPacket RequestEnterArenaPacket = new DS_ServerClient.CSPacket.RequestEnterArenaPacket();

		GALRALIX.Server.Send(RequestEnterArenaPacket, null);
	}
	
	void OnClickArenaRanking( )
	{
		UIArenaRanking.m_update = true;
		GALRALIX.UI.PushPage( "Arena_ArenaWorldRanking" );
	}	

	void OnClickBanner( )
	{
		if ( PlayerData.Instance.m_pvpSummaryInfo == null )
		{
			return ;
		}
		Arena_Open_Data opendata;
		if ( DSTableDB.Arena_Open.rowsByGROUP.TryGetValue( PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId, out opendata ) )
		{
			UIWebViewPage.Show( opendata.URL );
		}
	}
}
