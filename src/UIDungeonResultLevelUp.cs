/*
 * Plays the level-up banner after a stage. The portrait tweens all restart together, while the
 * level-up text tweens are chained by their index. OnEnable starts text tween 0 only, Update
 * starts tween 1 once tween 0's object passes x = -440, and OnLevelUpTextAnimationStepOneFinished
 * starts tween 2. OnLevelUpAnimationFinished waits one second and then moves to the next page.
 * Enabling also refills stamina to MaxStamina plus additionalap.
 */
using UnityEngine;
using System.Collections;

public class UIDungeonResultLevelUp : MonoBehaviour
{
	public UITexture m_pcPortraitCut;
	public GameObject m_objPortrait;
	public GameObject m_objLevelUp;

	private UITweener[] m_tweenerPortrait;
	private UITweener[] m_tweenerLevelUp;

	private void Awake()
	{
		// Collected once in Awake in child order; the text array must hold at least three tweeners
		// because indexes 0 to 2 are used directly.
		m_tweenerPortrait = m_objPortrait.GetComponentsInChildren<UITweener>();
		m_tweenerLevelUp = m_objLevelUp.GetComponentsInChildren<UITweener>();
	}

	private void OnEnable()
	{
		SetPCPortraitCut();

		if (m_tweenerPortrait != null)
		{
			for (int i = 0; i < m_tweenerPortrait.Length; i++)
			{
				m_tweenerPortrait[i].enabled = true;
				m_tweenerPortrait[i].ResetToBeginning();
			}
		}

		if (m_tweenerLevelUp != null)
		{
			for (int i = 0; i < m_tweenerLevelUp.Length; i++)
			{
				if (i == 0)
				{
					m_tweenerLevelUp[i].enabled = true;
					m_tweenerLevelUp[i].ResetToBeginning();
				}
				else
				{
					m_tweenerLevelUp[i].enabled = false;
				}
			}
		}

		// For example, MaxStamina 60 and additionalap 10 set stamina to 70.
		PlayerData.Instance.m_Stamina = (DSInt)(PlayerData.Instance.MaxStamina + (int)PlayerData.Instance.additionalap);

		SoundMgr.Instance.PlaySound("Sound/UIEffect/SE26_Levelup");
	}

	public void OnLevelUpTextAnimationStepOneFinished()
	{
		if (m_tweenerLevelUp != null)
		{
			m_tweenerLevelUp[2].enabled = true;
			m_tweenerLevelUp[2].ResetToBeginning();
		}
	}

	public void OnLevelUpAnimationFinished()
	{
		// Repeated calls restart the one-second wait, so only the last call advances the page.
		StopAllCoroutines();
		StartCoroutine(LevelUpAnimationFinishedProcess());
	}

	private IEnumerator LevelUpAnimationFinishedProcess()
	{
		yield return new WaitForSeconds(1.0f);
		DungeonManager.Instance.OnNextPageEvent(gameObject.name);
	}

	private void Update()
	{
		if (m_tweenerLevelUp == null)
		{
			return;
		}

		if (m_tweenerLevelUp[0].enabled && !m_tweenerLevelUp[1].enabled)
		{
			// Tween 1 starts on the first frame in which tween 0's object lies right of x = -440;
			// after that, tween 1 being enabled stops the check.
			if (m_tweenerLevelUp[0].transform.localPosition.x > -440f)
			{
				m_tweenerLevelUp[1].enabled = true;
				m_tweenerLevelUp[1].ResetToBeginning();
			}
		}
	}

	private void SetPCPortraitCut()
	{
		if (string.IsNullOrEmpty(PlayerData.Instance.m_portraitCut))
		{
			return;
		}

		// The texture is hidden before LoadPetImage is called; nothing is loaded when the portrait
		// name is empty.
		m_pcPortraitCut.enabled = false;
		ResourceMgr.Instance.LoadPetImage(PlayerData.Instance.m_portraitCut, m_pcPortraitCut);
	}
}
