/*
 * Shows a stage result with the player's stats and an animated experience bar, including a
 * two-step level-up presentation. CapturePrevPlayerStat must store a snapshot before the page is
 * enabled. OnEnable then shows the old level and XP ratio and the stage title with its clear rate,
 * then starts ExpAnim. ExpAnim captures the current stats and diffs them against the snapshot. On
 * a level-up it fills the bar, plays the effects and marks the raised stats; otherwise it moves
 * the bar straight to the new ratio. Each OnConfirmResult advances m_expLvUpStep: after a
 * level-up, the first confirm refills the bar from zero and the second leaves the page.
 */
using UnityEngine;
using System.Collections;
using DS_ServerClient;

public class UIDungeonResultInvade : MonoBehaviour
{
	public GameObject PCIconRoot;
	private UIPCIcon PCIcon;

	/// <summary>
	/// Static, so the snapshot outlives this page and is shared by every instance; both OnEnable
	/// and ExpAnim read it.
	/// </summary>
	private static UIPlayerStat prevStat;

	private UILabel titleLabel;
	private GameObject titleSuccess;
	private GameObject titleFail;

	private UILabel totalattack = null;

	private UILabel hp;
	private UILabel attack;
	private UILabel defence;
	private UILabel evade;
	private UILabel accuracy;
	private UILabel level;
	private UITweener levelTween;
	private GameObject levelUp;
	private GameObject levelUpEffect;
	private ParticleSystem levelUpParticle;
	private UISlider xpBar;

	/// <summary>
	/// 0 on the first ExpAnim pass, 1 when the bar is refilled after a level-up; above 1 the page
	/// is left.
	/// </summary>
	private int m_expLvUpStep;
	private UIPlayerStat m_curStat;
	/// <summary>
	/// Current stats minus the snapshot; a positive level means the player levelled up during the
	/// stage.
	/// </summary>
	private UIPlayerStat m_offset;
	/// <summary>
	/// Seconds the plain stat values stay on screen before the bar starts moving.
	/// </summary>
	public float expAnimDelay = 1.7f;

	public static void CapturePrevPlayerStat()
	{
		prevStat = UIPlayerStat.Capture();
	}

	private void Awake()
	{
		// Children are looked up by name once, so these object names must exist under the page.
		titleLabel = DSUtil.FindChild<UILabel>(gameObject, "DungeonTitle");
		titleSuccess = DSUtil.FindChild(gameObject, "TitleSuccess");
		titleFail = DSUtil.FindChild(gameObject, "TitleFail");

		totalattack = DSUtil.FindChild<UILabel>(gameObject, "totalattack");

		var playerInfo = DSUtil.FindChild(gameObject, "PlayerInfo");
		hp = DSUtil.FindChild<UILabel>(playerInfo, "HP");
		attack = DSUtil.FindChild<UILabel>(playerInfo, "Attack");
		defence = DSUtil.FindChild<UILabel>(playerInfo, "Defence");
		evade = DSUtil.FindChild<UILabel>(playerInfo, "Evade");
		accuracy = DSUtil.FindChild<UILabel>(playerInfo, "Accuracy");
		level = DSUtil.FindChild<UILabel>(playerInfo, "Level");
		levelTween = DSUtil.FindChild<UITweener>(playerInfo, "Level");
		levelUp = DSUtil.FindChild(gameObject, "LevelUp");
		levelUpEffect = DSUtil.FindChild(gameObject, "LevelUpEffect");
		levelUpParticle = levelUpEffect.GetComponentInChildren<ParticleSystem>();
		// Turning off looping makes each Play call fire the level-up burst once.
		levelUpParticle.loop = false;
		xpBar = DSUtil.FindChild<UISlider>(playerInfo, "XPBar");

		// PCIcon is a private, unserialized field, so it is null on each Awake and the icon prefab
		// is instantiated under PCIconRoot.
		if (PCIcon == null)
		{
			var pcIcon = Resources.Load("UI/Prefab/PCIcon") as GameObject;
			var pcIconObj = Instantiate(pcIcon) as GameObject;
			pcIconObj.transform.parent = PCIconRoot.transform;
			pcIconObj.transform.localPosition = new Vector3(0f, 0f, 0f);
			pcIconObj.transform.localRotation = Quaternion.identity;
			pcIconObj.transform.localScale = Vector3.one;
			PCIcon = pcIconObj.GetComponent<UIPCIcon>();
		}
	}

	private void OnEnable()
	{
		// Missing manager or stage data returns before anything is reset, leaving the previous
		// display in place.
		if ((DungeonManager.Instance == null) || (DungeonManager.Instance.StageFinishResult == null ||
				DungeonManager.Instance.m_stagetabledata == null)) { return; }


		if (OptionData.Instance.vibration)
			Handheld.Vibrate();

		levelUp.SetActive(false);
		levelTween.enabled = false;
		levelUpEffect.SetActive(false);

		level.text = prevStat.level.ToString();
		xpBar.value = prevStat.expRatio;

		string stageName = DSUtil.OutputString(DungeonManager.Instance.m_stagetabledata.STRING_NAME, StringTableType.NORMAL);
		// The cast truncates, so a clear rate of 99.9 shows as 99.
		int clearRate = (int)DungeonManager.Instance.m_clearrate;
		bool success = DungeonManager.Instance.StageFinishResult.Reason == StageFinishReason.CLEAR;

		// For example, stage name X at 85 percent cleared yields "X 85%  Clear ", with a double
		// space because both pieces carry a space.
		titleLabel.text = stageName + " " + clearRate + "% " + (success ? " Clear " : " Fail ");
		titleSuccess.SetActive(success);
		titleFail.SetActive(!success);

		if (totalattack) {
			UILabelFormat.Format (totalattack, DungeonManager.Instance.m_totalattack);		
		}

		// The step is reset before ExpAnim reads it, and StopAllCoroutines cancels any animation
		// from an earlier showing.
		m_expLvUpStep = 0;
		levelTween.ResetToBeginning();
		StopAllCoroutines();
		StartCoroutine(ExpAnim());

		if (DungeonManager.Instance.StageFinishResult != null)
		{
			DungeonManager.Instance.SendMessage("OnDungeonResultStarted", SendMessageOptions.DontRequireReceiver);
		}

		if (!string.IsNullOrEmpty(PlayerData.Instance.m_texture))
		{
			PCIcon.SetImage(PlayerData.Instance.m_texture);
		}
		PCIcon.SetClass(PlayerData.Instance.m_class);

		UISystemPage.Instance.m_tutorial.CheckWait(UITutorial.State.WaitDungeonEnd);
	}

	private void OnConfirmResult()
	{
		m_expLvUpStep++;
		// Without a level-up, ExpAnim has already moved the step to 1, so the first confirm
		// reaches 2 and leaves. With a level-up, the first confirm reaches 1 and replays the bar,
		// and the second reaches 2 and leaves.
		if (m_expLvUpStep > 1 || m_offset.level <= 0)
		{
			DungeonManager.Instance.OnNextPageEvent(gameObject.name);
		}
		else
		{
			levelTween.enabled = false;
			levelUp.SetActive(false);
			level.text = "[00ff00]"+PlayerData.Instance.m_level+"[-]";
			StopAllCoroutines();
			StartCoroutine(ExpAnim());
		}
	}

	private IEnumerator ExpAnim()
	{
		if (m_expLvUpStep == 0)
		{
			m_curStat = UIPlayerStat.Capture();
			m_offset = m_curStat - prevStat;

			SetStatText(hp, m_curStat.hp, 0);
			SetStatText(attack, m_curStat.attack, 0);
			SetStatText(defence, m_curStat.defence, 0);
			SetStatText(evade, m_curStat.evade, 0);
			SetStatText(accuracy, m_curStat.accuracy, 0);
			level.text = prevStat.level.ToString();
			xpBar.value = prevStat.expRatio;
			yield return new WaitForSeconds(expAnimDelay);
		}

		// Both values go through int before the float division; for example, EXP 300 of MaxEXP
		// 1200 gives 0.25.
		float curExpRatio = (float)(int)PlayerData.Instance.EXP / (float)(int)PlayerData.Instance.MaxEXP;

		if (m_offset.level > 0)
		{
			if ( m_expLvUpStep == 0 )
			{
				// The bar fills to 1.0 over 0.8 seconds to finish the old level; the effect, voice
				// and level-up banner follow after a further 0.3 seconds.
				TweenSlider.Begin(xpBar, 0.8f, 1.0f);
				yield return new WaitForSeconds(0.8f);
				
				levelUpEffect.SetActive(true);
				levelUpParticle.Play();
				PlayerData.Instance.PlayVoice(VoiceType.LevelUp);
				yield return new WaitForSeconds(0.3f);

				levelTween.enabled = true;
				levelTween.ResetToBeginning();
				levelUp.SetActive(true);

				// The stats are redrawn with their offsets so that only the ones that increased
				// get the colour tag.
				SetStatText(hp, m_curStat.hp, m_offset.hp);
				SetStatText(attack, m_curStat.attack, m_offset.attack);
				SetStatText(defence, m_curStat.defence, m_offset.defence);
				SetStatText(evade, m_curStat.evade, m_offset.evade);
				SetStatText(accuracy, m_curStat.accuracy, m_offset.accuracy);
				level.text = "[00ff00]" + PlayerData.Instance.m_level + "[-]";
			}
			else if (m_expLvUpStep == 1)
			{
				// Setting the value and starting a zero-length tween to 0 overrides any running
				// slider tween, so the 0.4-second tween to the new ratio starts from empty.
				xpBar.value = 0.0f;
				TweenSlider.Begin(xpBar, 0.0f, 0.0f);
				TweenSlider.Begin(xpBar, 0.4f, curExpRatio);
				yield return new WaitForSeconds(0.4f);
			}
		}
		else
		{
			// With no level-up, the bar takes 0.1 seconds to reach the new ratio. The step is
			// advanced here so that the first confirm leaves the page.
			TweenSlider.Begin(xpBar, 0.1f, curExpRatio);
			m_expLvUpStep++;
		}

		yield break;
	}

	/// <summary>
	/// A positive offset wraps the value in a colour tag; zero or a negative offset shows it plain.
	/// </summary>
	private void SetStatText(UILabel label, int cur, int offset)
	{
		string str = offset > 0 ? "[00ff00]"+cur+"[-]" : cur.ToString();
		UILabelFormat.Format(label, str);
	}
}
