/*
 * Drives one trap that scrolls toward the player and resolves on its tick. Each Update places it
 * by the gap between its tick and the manager's current tick. When the ticks match, a camera move
 * in the trap's direction counts as an evade and grants DP; otherwise the player loses m_damage
 * percent of max HP. The trap then destroys itself. SaveLog and LoadLog write and read damage and
 * direction in the same order.
 */
using System;
using System.Text;
using UnityEngine;

public class DungeonTrap : MonoBehaviour
{
	public InputDirection m_dir;

	private int m_tick;

	private int m_damage;

	private bool m_destroy;

	private float m_trapz = 4f;

	private bool m_evadefreeauto = true;

	private void Start()
	{
		if (UnityEngine.Random.Range(0, 100) < 100)
		{
			m_evadefreeauto = false;
		}
		else
		{
			m_evadefreeauto = true;
		}
	}

	private void Update()
	{
		if (m_destroy)
		{
			return;
		}
		if (m_tick == (int)DungeonManager.Instance.m_currenttick)
		{
			if (CameraController.Instance.MoveDir == m_dir)
			{
				DungeonManager instance = DungeonManager.Instance;
				instance.m_trapsucceed = (DSInt)((int)instance.m_trapsucceed + 1);
				PlayerData.Instance.AddDp((int)DSTableDB.DP_Gain.rowsByCLASS[PlayerData.Instance.m_class.ToString()].EVADE_TRAP);
			}
			else
			{
				int maxhp = (int)PlayerData.Instance.m_adjustedstat.m_maxhp;
				// m_damage is a percent of max HP: 500 max HP and 10 gives 50.
				int amount = maxhp * m_damage / 100;
				PlayerData.Instance.PlayVoice(VoiceType.TrapHit);
				if (m_dir == InputDirection.UP)
				{
					PlayerData.Instance.PlayVoice(VoiceType.TrapHit1);
				}
				else if (m_dir == InputDirection.DOWN)
				{
					PlayerData.Instance.PlayVoice(VoiceType.TrapHit3);
				}
				else
				{
					PlayerData.Instance.PlayVoice(VoiceType.TrapHit2);
				}
				if (maxhp > 0)
				{
					PlayerData.Instance.Damage(new DamageInfo(amount, 0, DS_ServerClient.PetClass.WAR));
				}
			}
			UnityEngine.Object.Destroy(base.gameObject);
			UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitTrapEvade);
			// Stops the trap resolving again in later frames before Destroy takes effect.
			m_destroy = true;
		}
		bool wasFar = base.transform.position.z >= m_trapz + 4f;
		// Trap depth is its base z plus the remaining ticks times 0.6 of move speed, minus
		// progress within the current tick; with the ticks equal and no tick progress it sits at
		// m_trapz.
		float z = m_trapz + (float)(m_tick - (int)DungeonManager.Instance.m_currenttick) * DungeonManager.Instance.m_movespeed * 0.6f - DungeonManager.Instance.m_tickcounter * DungeonManager.Instance.m_movespeed;
		// Fires the trap tutorial check once, on the frame the trap crosses into the last 4 units.
		if (wasFar && z < m_trapz + 4f)
		{
			UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitTrap);
		}
		bool autoEvade = DungeonManager.Instance.IsAuto;
		if (DungeonManager.Instance.IsFreeAuto)
		{
			autoEvade = m_evadefreeauto;
		}
		autoEvade = false;
		if (z < m_trapz + 4f && autoEvade && CameraController.Instance.MoveDir == InputDirection.None)
		{
			CameraController.Instance.MoveCamera(m_dir);
		}
		base.transform.position = new Vector3(0f, 0f, z);
	}

	public void SetTrap(int tick, int damage)
	{
		m_tick = tick;
		m_damage = damage;
	}

	public void SaveLog(ref StringBuilder p_SaveLog)
	{
		p_SaveLog.AppendFormat("{0},", m_damage.ToString());
		p_SaveLog.AppendFormat("{0},", ((int)m_dir).ToString());
	}

	public void LoadLog(ref string[] p_LoadLog, ref int p_StringIndex)
	{
		m_damage = int.Parse(p_LoadLog[p_StringIndex++]);
		// Reads in the order SaveLog writes: damage, then direction number.
		m_dir = (InputDirection)(int)Enum.Parse(typeof(InputDirection), p_LoadLog[p_StringIndex++]);
	}
}
