/*
 * Plays the raid boss defeat cut-in each time it is enabled, then switches to the Raid_Result
 * page. It switches once all child effects are gone, or earlier when the screen is tapped. m_skip
 * keeps the page change from happening twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRaidBossDefeat : MonoBehaviour 
{
	private bool m_skip;

	void OnEnable()
	{
		m_skip = false;
		StartCoroutine( ShowFX() );
	}

	IEnumerator ShowFX()
	{
		GameObject cutin = DSUtil.AddEffect( gameObject ,"0001FX_CUT_IN_RAIDBOSS_DEFEAT" );
		if( cutin != null ) {
			// Prefers the cut-in texture at scale 1.0 and falls back to the boss texture at 2.0.
			if( DungeonManager.m_raidinfo.m_bosscutintexture != null ) {
				cutin.GetComponent<EffectCutIn>().SetTexture( DungeonManager.m_raidinfo.m_bosscutintexture ,1.0f );
			}
			else if( DungeonManager.m_raidinfo.m_bosstexture != null ) {
				cutin.GetComponent<EffectCutIn>().SetTexture( DungeonManager.m_raidinfo.m_bosstexture ,2.0f );
			}
		}
		// Polls once per frame until no EffectBase remains under this object.
		while( transform.GetComponentsInChildren<EffectBase> ().Length > 0 ) {
			yield return null;
		}
		m_skip = true;

		GALRALIX.UI.ChangePage( "Raid_Result" );
	}

	//画面クリックで強制終了
	void OnClick()
	{
		// After the coroutine or an earlier tap has changed page, further taps do nothing.
		if( m_skip ) {
			return;
		}
		m_skip = true;

		GALRALIX.UI.ChangePage( "Raid_Result" );
	}
}
