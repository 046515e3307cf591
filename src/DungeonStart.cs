/*
 * Runs the dungeon's start state as a lazily created singleton. Enter fades out and hides the UI,
 * then starts a coroutine on the dungeon manager that resets score, terrain, camera, party, music,
 * UI and tutorials over several frames. UpdateState does nothing until that coroutine finishes and
 * the scene transition ends, then switches the dungeon to Battle for user battles or Move
 * otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using UnityEngine;

public class DungeonStart : iDungeonState
{
	private static DungeonStart m_Instance;

	private bool m_loadingcompleted;

	public static DungeonStart Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new DungeonStart();
			}
			return m_Instance;
		}
	}

	public void Enter()
	{
		UIDungeon.SetFade(1f);
		UIDungeon.ShowUI(false);
		m_loadingcompleted = false;
		// Without a manager there is nothing to run the coroutine on, so loading never completes
		// and UpdateState stays idle.
		if (DungeonManager.Instance == null)
		{
			return;
		}
		// LoadResources turns this camera on, so it must be found before the coroutine starts.
		if (Dungeon.Instance.m_3dcamera == null)
		{
			Dungeon.Instance.m_3dcamera = GameObject.Find("3DCamera");
		}
		DungeonManager.Instance.StartCoroutine(LoadResources());
	}

	private IEnumerator LoadResources()
	{
		DungeonManager.Instance.m_startingpvp = false;
		GC.Collect();
		UIDungeon.ShowPVPEnemyIcon(enable: false);
		Dungeon.Instance.m_3dcamera.SetActive(value: true);
		UIDungeonGate.m_update = WorldmapUpdate.Update;
		UIDungeonGateEvent.m_update = WorldmapUpdate.Update;
		UIRaidSpotList.m_update = WorldmapUpdate.Update;
		DungeonManager.Instance.m_entertime = DateTime.Now;
		DungeonManager.Instance.InitScore();
		DungeonManager.Instance.SetAuto(0);
		DungeonManager.Instance.ShowStatusFX(enable: true);
		UIPlayerBar.CapturePrevStat();
		Dungeon.Instance.InitTerrain(DungeonManager.Instance.m_stagetabledata);
		CameraController.Instance.StartDungeon();
		foreach (PartyMember member in DungeonManager.Instance.m_partymember)
		{
			// Party centers line up horizontally with their UI icons at a fixed height, set before
			// a user battle clears the party.
			member.m_center.x = UIDungeon.friendicon[member.m_index].transform.localPosition.x;
			member.m_center.y = -330f;
		}
		if (DungeonManager.Instance.IsUserBattle)
		{
			DungeonManager.Instance.ClearPartyMember();
		}
		PlayerData.Instance.StartDungeon();
		foreach (PartyMember member in DungeonManager.Instance.m_partymember)
		{
			member.StartDungeon();
		}
		if (DungeonManager.Instance.m_stagetabledata != null)
		{
			SoundMgr.Instance.PlayBGM(DungeonManager.Instance.m_stagetabledata.BGM);
		}
		// User battles override the stage track: arena and duel get the colosseum theme, others a
		// different fixed track.
		if (DungeonManager.Instance.IsUserBattle)
		{
			if (DungeonManager.Instance.IsArena || DungeonManager.Instance.IsDuel)
			{
				SoundMgr.Instance.PlayBGM("BGM_Colosseum_01");
			}
			else
			{
				SoundMgr.Instance.PlayBGM("BGM_Brick_01");
			}
		}
		UIDungeon.ShowUI(true);
		// Yields one frame after showing the UI, so the following UI updates run on the next
		// frame.
		yield return null;
		UIDungeon.SetPlayerUI(false, false);
		UIDungeon.UpdatePartyUI(false);
		UIDungeon.UpdatePetUI(false, false, false);
		UIDungeon.UpdateItemUI(true);
		UIDungeon.SetPVPEnemyUI(null);
		UIDungeon.UpdateEnemyPetUI(false, false);
		yield return null;
		Dungeon.Instance.InitStageChat();
		StageChat_Data stagechat = Dungeon.Instance.GetTutorialData(0);
		if (stagechat != null)
		{
			UISystemPage.Instance.m_stagechat.RunScript(stagechat.SCRIPT);
		}
		UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitDungeonStart);
		if (DungeonManager.Instance.m_stagetabledata != null)
		{
			// Two specific stage names each start a specific tutorial.
			if (DungeonManager.Instance.m_stagetabledata.NAME == "STAGE_T01_SPOT01_01")
			{
				PlayerData.Instance.StartTutorial(TutorialType.CLASS_CORRELATE);
			}
			if (DungeonManager.Instance.m_stagetabledata.NAME == "STAGE_T01_SPOT01_02")
			{
				PlayerData.Instance.StartTutorial(TutorialType.CHEST);
			}
		}
		DungeonBattle.Instance.m_dpreserved = false;
		UIDungeon.ShowDPButton(true);
		UIDungeon.instance.GetComponent<UIPage>().isReady = true;
		// Holds completion until the scene transition finishes, so the state change waits for it.
		while (DSSceneManager.Instance.IsTransition)
		{
			yield return null;
		}
		m_loadingcompleted = true;
	}

	public void UpdateState()
	{
		if (!m_loadingcompleted)
		{
			return;
		}
		// The state changes only while the Dungeon page is current; otherwise this check repeats
		// every update.
		if (GALRALIX.UI.GetCurrentPage() == "Dungeon")
		{
			if (DungeonManager.Instance.IsUserBattle)
			{
				Dungeon.Instance.ChangeState(DungeonState.Battle);
			}
			else
			{
				Dungeon.Instance.ChangeState(DungeonState.Move);
			}
			UIDungeon.UpdatePetUI(false, false, false);
			UIDungeon.UpdatePartyUI(false);
			UIDungeon.SetMoveProgress(0);
		}
	}

	public void Leave()
	{
	}
}
