/*
 * Shows the current arena season: time until it starts, or the remaining time as text and a bar,
 * and the reward grade list. OnEnable clears the display, resets the scroll view and sends a
 * season info request. OnAnsPacket fills everything from the reply's ArenaSeasonInfoPacket. The
 * closed-state check on the player's PvP summary runs after the time display is set, so it
 * overrides it.
 */
using UnityEngine;
using System;
using GALRALIX;
using DS_ServerClient.SCPacket;

public class UIArenaInfo : MonoBehaviour 
{
	public UIScrollView panel;
	public UILabel title;
	public UILabel remainTime;
	public GameObject RankGradeRoot;
	public UISlider timeBar;


	void Awake()
	{
		if(RankGradeRoot == null)
			return;

	}

	public void ArenaSeasonInfoRequestToServer()
	{

		DS_ServerClient.CSPacket.ArenaSeasonInfoReqPacket packet = new DS_ServerClient.CSPacket.ArenaSeasonInfoReqPacket();
		GALRALIX.Server.Send( packet, gameObject );
	}

	void OnAnsPacket( DS_Client_Network.Network.Session.RecvPacket ans )
	{
		var packet = ans.PacketObject.ToObject< DS_ServerClient.SCPacket.ArenaSeasonInfoPacket >( );

		// 現在時間が開始時間以下の場合
		DateTime cTime = packet.StartTime.ToUniversalTime();
		cTime = DungeonManager.AdjustToClientTime(cTime);

		// The start time is converted to client time before it is compared with the local clock.
		if( cTime > DateTime.Now )
		{
			timeBar.gameObject.SetActive( false );
			string temp = DSUtil.OutputString("STR_UI_ARENA_INFO_TIMETOSTART", StringTableType.UI);
			remainTime.alignment = NGUIText.Alignment.Center;
			remainTime.text = string.Format( temp, UIFriendBar.ExpireTimeToStr(cTime,false) );
		}
		else
		{
			// The remaining time is the season length minus the time elapsed since the adjusted
			// start. For example, in a 7-day season 2 days in, 5 days remain and the bar shows
			// 5/7, about 0.71.
			TimeSpan seasonTimeSpan = packet.FinishTime - packet.StartTime;
			TimeSpan remainseasonTimeSpan = DateTime.Now - DungeonManager.AdjustToClientTime( packet.StartTime.ToUniversalTime() );
			TimeSpan diffTimeSpan2 = seasonTimeSpan - remainseasonTimeSpan;
		
			if( diffTimeSpan2.Ticks <= 0 || cTime.Year >= 2099) // 2099年はサーバー判定で終了処理のためInfinity扱い
			{
				timeBar.gameObject.SetActive( false );
				remainTime.alignment = NGUIText.Alignment.Center;
				remainTime.text = DSUtil.OutputString("STR_UI_DUELRESULT_ARENACLOSED", StringTableType.UI);
			}
			if( diffTimeSpan2.Ticks > 0 )
			{
				//イベント中のとき選出する
				timeBar.gameObject.SetActive( true );
				
				//イベント残り時間
				timeBar.value = (float)diffTimeSpan2.TotalSeconds / (float)seasonTimeSpan.TotalSeconds;
				remainTime.alignment = NGUIText.Alignment.Left;
				// With at least one full day left, days and hours are shown. Otherwise hours and
				// minutes are shown.
				if( diffTimeSpan2.Days > 0)
				{
					string temp = DSUtil.OutputString("STR_UI_ARENA_INFO_TIMEREMAIN", StringTableType.UI);
					remainTime.text = string.Format( temp, diffTimeSpan2.Days, diffTimeSpan2.Hours );
				}
				else
				{
					string temp = DSUtil.OutputString("STR_UI_ARENA_INFO_TIMEREMAIN_HOUR_MINUTE", StringTableType.UI);
					remainTime.text = string.Format( temp, diffTimeSpan2.Hours, diffTimeSpan2.Minutes );
				}
			}
		}
		// 開催されていないとき
		if( PlayerData.Instance.m_pvpSummaryInfo == null  || PlayerData.Instance.m_pvpSummaryInfo.OpenGroupId == 0 )
		{
			timeBar.gameObject.SetActive( false );
			remainTime.alignment = NGUIText.Alignment.Center;
			remainTime.text = DSUtil.OutputString("STR_UI_DUELRESULT_ARENACLOSED", StringTableType.UI);
		}


		// 難易度ごとのランキングランプ
		DSUtil.ClearChildrenImmediate(RankGradeRoot);
		GameObject rewardprefab = Resources.Load("UI/Prefab/ArenaReward") as GameObject;
		int nGradeCount = 0;
		float totalrewardscaley = 0.0f;
		foreach( var cur in packet.RewardList )
		{
			// If the prefab failed to load, no rows are built.
			if( rewardprefab == null)
				break;
			GameObject clone = Instantiate(rewardprefab) as GameObject;
			clone.transform.parent = RankGradeRoot.transform;
			clone.transform.localScale = Vector3.one;
			// Rows are stacked by adding each row's height returned by SetReward to the next row's
			// y position. They are named grade1, grade2, and so on.
			clone.transform.localPosition = new Vector3(0, totalrewardscaley, 0);
			totalrewardscaley += clone.GetComponent<UIArenaReward>().SetReward(cur);
			nGradeCount++;
			clone.name = "grade" + nGradeCount;
		}
	}

	void OnEnable()
	{
		remainTime.text = string.Empty;
		timeBar.gameObject.SetActive( false );
		panel.ResetPosition();
		ArenaSeasonInfoRequestToServer();
	}

	void OnArenaRewardClicked(DS_ServerClient.DropItemExDesc data)
	{
		UISystemPage.Instance.m_rewardinfodlg.ShowDialog(data);
	}
}
