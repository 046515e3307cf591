/*
 * Shows the result of a pet compose, read from the static result packet and the before and after
 * PetData that must be assigned before the object is enabled. OnEnable picks the title and voice
 * for the success type and fills the pet bars and eight skill bars. It then starts ExpAnim, which
 * raises a clone of the before data one level at a time while the EXP slider fills. Confirm first
 * skips the animation through ShowAfter. If the pet gained levels, the next confirm slides to the
 * skill page; the confirm after that pops the page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DS_ServerClient;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;

public class UIPetComposeResult : MonoBehaviour
{
	private GameObject titleGood;
	private GameObject titleGreat;
	private GameObject titleAwsome;
	public UIPetBar m_beforebar;
	public UIPetBar m_afterbar;
	private UISlider expBar;
	private GameObject levelUp;
	public UIGrid skillGrid;
	public UIScrollView skillscrollView;
	public UIScrollView scrollView;
	public float expAnimDelay = 1f;
	public float expAnimSpeed = 0.8f;
	public List<UIPetSkillBar> petSkills = new List<UIPetSkillBar>();

	public static ComposePetAnsPacket result;
	public static PetData m_beforepetdata;
	public static PetData m_afterpetdata;
	public UIPetName m_petname;
	public UIGrid m_pageGrid;
	private Vector3 m_scrollViewPosTemp;
	private PetData m_curpetdata;
	private bool m_animationfinished = false;
	private bool m_showskillpage = false;
	private bool dirty = true;

	void Awake()
	{
		titleGood = DSUtil.FindChild(gameObject, "TitleGood");
		titleGreat = DSUtil.FindChild(gameObject, "TitleGreat");
		titleAwsome = DSUtil.FindChild(gameObject, "TitleAwsome");
		GameObject windowAfter = DSUtil.FindChild(gameObject, "WindowAfter");
		expBar = DSUtil.FindChild<UISlider>(windowAfter, "ExpBar");
		levelUp = DSUtil.FindChild(windowAfter, "LevelUp");
		// The grid's starting position is saved so each OnEnable can return to the first page
		// after a previous visit slid it to the skill page.
		m_scrollViewPosTemp = new Vector3(m_pageGrid.transform.localPosition.x, m_pageGrid.transform.localPosition.y, m_pageGrid.transform.localPosition.z);
	}

	void OnEnable()
	{
		// These reset flags are raised even when there is no result, so the compose and inventory
		// pages refresh on return either way.
		UIPetCompose.needreset = true;
		UIPetInventoryPanel.resetPos = true;

		if (result == null)
			return;
		SoundMgr.Instance.PlaySound("Sound/UIEffect/B14-SE_UI_EnterStage");

		m_curpetdata = null;
		m_animationfinished = false;
		m_showskillpage = false;

		m_pageGrid.transform.localPosition = new Vector3(m_scrollViewPosTemp.x, m_scrollViewPosTemp.y, m_scrollViewPosTemp.z);
		dirty = true;

		m_petname.SetPetData(m_afterpetdata);
		titleGood.SetActive(false);
		titleGreat.SetActive(false);
		titleAwsome.SetActive(false);
		levelUp.SetActive(false);

		switch (result.SuccessType)
		{
		case ComposeSuccessType.GOOD:
			titleGood.SetActive(true);
			PlayerData.Instance.PlayVoice(VoiceType.GrowupResult1);
			break;
		case ComposeSuccessType.GREAT:
			titleGreat.SetActive(true);
			PlayerData.Instance.PlayVoice(VoiceType.GrowupResult2);
			break;
		case ComposeSuccessType.AWSOME:
			PlayerData.Instance.PlayVoice(VoiceType.GrowupResult3);
			titleAwsome.SetActive(true);
			break;
		}		

		m_beforebar.SetPetData(m_beforepetdata);
		m_afterbar.updateExpBar = true;
		m_afterbar.SetPetDataPrev(m_beforepetdata);

		// Slot 7 is listed before slots 0 to 6. The two loops place filled slots first and empty
		// slots after, so each of the eight indices appears exactly once. For example, if only
		// slots 7 and 2 hold skills, the order is 7, 2, 0, 1, 3, 4, 5, 6.
		int[] index = { 7, 0, 1, 2, 3, 4, 5, 6 };
		List<int> slotIndices = new List<int>();
		for (int i = 0; i < 8; i++)
		{
			if (m_afterpetdata.m_skilllist[index[i]] != null)
				slotIndices.Add(index[i]);
		}

		for (int i = 0; i < 8; i++)
		{
			if (m_afterpetdata.m_skilllist[index[i]] == null)
				slotIndices.Add(index[i]);
		}

		for (int i = 0; i < 8; i++)
		{
			// Each bar is shown only if its slot is open on the after pet, and it receives both
			// pets so it can compare before and after. petSkills must hold at least eight bars.
			petSkills[i].gameObject.SetActive(m_afterpetdata.CheckSkillSlotOpened(slotIndices[i]));
			petSkills[i].SetPetSkillData(m_afterpetdata, m_beforepetdata, slotIndices[i]);
		}

		skillGrid.Reposition();
		scrollView.ResetPosition();
		skillscrollView.ResetPosition();

		if (m_beforepetdata == null || m_afterpetdata == null)
			return;

		expBar.value = (float)(int)m_beforepetdata.m_EXP / (float)(int)m_beforepetdata.m_MaxEXP;
		// The animation changes a clone, so the before snapshot stays untouched. The after pet's
		// level limit is copied so ExpAnim's final limit check uses the post-compose cap.
		m_curpetdata = m_beforepetdata.Clone();
		m_curpetdata.Limit_Level = m_afterpetdata.Limit_Level;

		m_afterbar.SetPetData(m_curpetdata);
		// The skill page is offered only when the compose raised the level.
		m_showskillpage = (int)m_afterpetdata.m_level > (int)m_beforepetdata.m_level;
		m_afterbar.updateExpBar = false;
		// Any ExpAnim left from an earlier enable is stopped so two animations never drive the
		// same slider.
		StopAllCoroutines();
		StartCoroutine(ExpAnim());
	}

	/// <summary>
	/// The scroll views and the skill grid are repositioned once, on the frame after OnEnable sets
	/// dirty, then not again until the next enable.
	/// </summary>
	void Update()
	{
		if (dirty)
		{
			scrollView.ResetPosition();
			skillGrid.Reposition();
			skillscrollView.ResetPosition();
			dirty = false;
		}
	}

	/// <summary>
	/// This is the final state, reached either at the end of ExpAnim or when confirm is pressed
	/// early. It stops the animation, shows the real after data and sets the slider to full at the
	/// level cap, or to the after EXP fraction otherwise.
	/// </summary>
	void ShowAfter()
	{
		StopAllCoroutines();
		m_afterbar.updateExpBar = true;
		m_afterbar.SetPetData(m_afterpetdata);

		if (expBar)
		{
			if ((int)m_afterpetdata.m_level >= (int)m_afterpetdata.Limit_Level)
				DSUtil.TweenSliderConstSpeed(expBar, 0f, 1f);
			else
				DSUtil.TweenSliderConstSpeed(expBar, 0f, (float)(int)m_afterpetdata.m_EXP / (float)(int)m_afterpetdata.m_MaxEXP);
			SoundMgr.Instance.PlaySound("Sound/UIEffect/SE13_Token");
		}

		m_animationfinished = true;
	}

	/// <summary>
	/// Three presses in turn: skip to the final state, move to the skill page if a level was
	/// gained, then close.
	/// </summary>
	void OnClickedConfirm()
	{
		if (!m_animationfinished)
		{
			ShowAfter();
			return;
		}

		if (m_showskillpage)
		{
			// An x of -640 moves the page grid one page to the left, showing the skill page.
			m_pageGrid.transform.localPosition = new Vector3(-640f, m_scrollViewPosTemp.y, m_scrollViewPosTemp.z);
			m_showskillpage = false;
		}
		else
		{
			GALRALIX.UI.PopPage();
			return;
		}
	}

	/// <summary>
	/// The coroutine waits expAnimDelay, then loops while the clone is below the after level. Each
	/// pass fills the bar, waiting the time returned by the tween, bumps the level and empties the
	/// bar. For example, going from level 3 to level 5 gives two full fills and then a partial fill
	/// to the after EXP fraction, which is skipped when the clone is at its limit.
	/// </summary>
	private IEnumerator ExpAnim()
	{
		yield return new WaitForSeconds(expAnimDelay);

		while (true)
		{
			if ((int)m_curpetdata.m_level < (int)m_afterpetdata.m_level)
			{
				yield return new WaitForSeconds(DSUtil.TweenSliderConstSpeed(expBar, expAnimSpeed, 1f));
				// The level-up marker is turned off for one frame and then on again, so it
				// reappears on every level gained.
				levelUp.SetActive(false);
				yield return null;
				levelUp.SetActive(true);
				SoundMgr.Instance.PlaySound("Sound/UIEffect/SE13_Token");
				m_curpetdata.ChangeLevel((int)m_curpetdata.m_level + 1);
				m_afterbar.SetPetData(m_curpetdata);
				expBar.value = 0f;
			}
			else
			{
				if ((int)m_curpetdata.m_level < (int)m_curpetdata.Limit_Level)
				{
					yield return new WaitForSeconds(DSUtil.TweenSliderConstSpeed(expBar, expAnimSpeed, (float)(int)m_afterpetdata.m_EXP / (float)(int)m_afterpetdata.m_MaxEXP));
				}
				break;
			}
		}

		ShowAfter();
	}
}
