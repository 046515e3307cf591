/*
 * Plays the raid boss appearance cut-in, then sets UIRaidBoss.m_update and opens the Raid_Boss
 * page. Before the effect starts, it builds a copy of the current spot's map with the current
 * stage marked cleared. It then clears the isnew flag of each stage index that this copy reports
 * as open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRaidBossSpawn : MonoBehaviour 
{

	void OnEnable()
	{
		//エフェクトが始まる前に、エフェクト準備(例:マップにNEW!表示)を行っておくと、わずかだがエフェクトは早く始まる。
		if( DungeonManager.Instance.m_spotdata != null && DungeonManager.Instance.m_stagetabledata != null ) {
			SpotStageInfo spotinfo = DungeonManager.Instance.GetSpotStageInfo( DungeonManager.Instance.m_spotdata.ID );
			//入手したステージ情報の作成
			DS_ServerClient.SpotInfo inputspotinfo = DungeonManager.Instance.GetSpotInfo( DungeonManager.Instance.m_spotdata.ID );
			if( spotinfo != null && inputspotinfo != null ) {
				// A new SpotInfo is filled so the stored spot info is not changed; only StageId
				// and Cleared are copied.
				DS_ServerClient.SpotInfo updatespotinfo = new DS_ServerClient.SpotInfo();
				updatespotinfo.ClearMap();
				// Walks the nine map slots. The slot whose StageId matches the current stage table
				// ID is marked cleared.
				for( int i = 0; i < 9; i++ ) {
					updatespotinfo.Map[i].StageId = inputspotinfo.Map[i].StageId;
					updatespotinfo.Map[i].Cleared = inputspotinfo.Map[i].Cleared;
					if( updatespotinfo.Map[i].StageId == (int)DungeonManager.Instance.m_stagetabledata.ID ) {
						updatespotinfo.Map[i].Cleared = true;
					}
				}
				//新しく開いたステージにNEW!表示
				for( int st = 0; st < 9; st++ ) {
					// Each index that is open in the updated copy has its isnew flag set to false.
					if( UIDungeonSpotPopup.IsOpenedStageIndex( updatespotinfo ,st ) ) {
						spotinfo.isnew[st] = false;
					}
				}
			}
		}
		StartCoroutine( ShowFX() );
	}

	//エフェクトの表示
	IEnumerator ShowFX()
	{
		GameObject cutin = DSUtil.AddEffect( gameObject ,"0001FX_CUT_IN_RAIDBOSS" );
		if( cutin != null ) {
			if( DungeonManager.m_raidinfo.m_bosscutintexture != null ) {
				cutin.GetComponent<EffectCutIn>().SetTexture( DungeonManager.m_raidinfo.m_bosscutintexture ,1.0f );
			}
			else if( DungeonManager.m_raidinfo.m_bosstexture != null ) {
				cutin.GetComponent<EffectCutIn>().SetTexture( DungeonManager.m_raidinfo.m_bosstexture ,2.0f );
			}
		}
		while( transform.GetComponentsInChildren<EffectBase> ().Length > 0 ) {
			yield return null;
		}

		// Setting m_update makes the boss page close its party popup and show the boss info.
		UIRaidBoss.m_update = true;
		GALRALIX.UI.ChangePage( "Raid_Boss" );
	}
}
