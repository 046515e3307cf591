/*
 * Animates the player's stats after an experience gain. CapturePrevStat must run before the change
 * to store a static snapshot. On enable the bar shows the old level and experience ratio, then
 * ExpAnim compares a new snapshot with the stored one. After a delay, the XP bar either slides to
 * the new ratio or, on a level-up, fills to full, plays the effect and voice, turns the risen
 * stats green, and refills from zero.
 */
using UnityEngine;
using System.Collections;

public class UIPlayerBar : MonoBehaviour
{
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
	/// Static so it is shared across instances. OnEnable and ExpAnim read it, so it must be
	/// captured before the bar is enabled.
	/// </summary>
	private static UIPlayerStat prevStat;

	public float expAnimDelay = 1.7f;

	public static void CapturePrevStat()
	{
		prevStat = UIPlayerStat.Capture();
	}

	void Awake()
	{
		hp = DSUtil.FindChild<UILabel>(gameObject, "HP");
		attack = DSUtil.FindChild<UILabel>(gameObject, "Attack");
		defence = DSUtil.FindChild<UILabel>(gameObject, "Defence");
		evade = DSUtil.FindChild<UILabel>(gameObject, "Evade");
		accuracy = DSUtil.FindChild<UILabel>(gameObject, "Accuracy");

		level = DSUtil.FindChild<UILabel>(gameObject, "Level");
		// The level label and its tweener both come from the child named Level.
		levelTween = DSUtil.FindChild<UITweener>(gameObject, "Level");
		levelUp = DSUtil.FindChild(gameObject, "LevelUp");
		levelUpEffect = DSUtil.FindChild(gameObject, "LevelUpEffect");
		levelUpParticle = levelUpEffect.GetComponentInChildren<ParticleSystem>();
		// Looping is turned off so the particle effect plays once for each level-up.
		levelUpParticle.loop = false;
		xpBar = DSUtil.FindChild<UISlider>(gameObject, "XPBar");
	}

	void OnEnable()
	{
		if (PlayerData.Instance == null) {
			return;
		}

		levelUp.SetActive(false);
		levelTween.enabled = false;
		levelUpEffect.SetActive(false);

		level.text = prevStat.level.ToString();
		xpBar.value = prevStat.expRatio;

		// Stops any running animation, so enabling the bar again restarts the sequence.
		StopAllCoroutines();
		StartCoroutine(ExpAnim());
	}

	private IEnumerator ExpAnim()
	{
		UIPlayerStat curStat = UIPlayerStat.Capture();
		UIPlayerStat offset = curStat - prevStat;

		SetStatText(hp, curStat.hp, 0);
		SetStatText(attack, curStat.attack, 0);
		SetStatText(defence, curStat.defence, 0);
		SetStatText(evade, curStat.evade, 0);
		SetStatText(accuracy, curStat.accuracy, 0);

		level.text = prevStat.level.ToString();
		xpBar.value = prevStat.expRatio;

		// For example, EXP 30 with MaxEXP 120 gives a ratio of 0.25.
		float curExpRatio = (float)PlayerData.Instance.EXP / (float)PlayerData.Instance.MaxEXP;

		yield return new WaitForSeconds(expAnimDelay);

		// Any positive level gain plays the level-up sequence once, no matter how many levels were
		// gained.
		if (offset.level > 0) {
			TweenSlider.Begin(xpBar, 0.8f, 1);
			yield return new WaitForSeconds(0.8f);

			levelUpEffect.SetActive(true);
			levelUpParticle.Play();

			PlayerData.Instance.PlayVoice(VoiceType.LevelUp);

			yield return new WaitForSeconds(0.3f);

			levelTween.enabled = true;
			levelTween.ResetToBeginning();
			levelUp.SetActive(true);

			SetStatText(hp, curStat.hp, offset.hp);
			SetStatText(attack, curStat.attack, offset.attack);
			SetStatText(defence, curStat.defence, offset.defence);
			SetStatText(evade, curStat.evade, offset.evade);
			SetStatText(accuracy, curStat.accuracy, offset.accuracy);
			level.text = "[00ff00]" + PlayerData.Instance.m_level.ToString() + "[-]";

			// Resets to empty before sliding to the new ratio, so the bar reads as a fresh level.
			xpBar.value = 0;
			TweenSlider.Begin(xpBar, 0.4f, curExpRatio);
			yield return new WaitForSeconds(0.4f);
		} else {
			TweenSlider.Begin(xpBar, 0.1f, curExpRatio);
		}
	}

	private void SetStatText(UILabel label, int cur, int offset)
	{
		// Only a positive offset makes the value green; zero or a negative offset shows plain
		// text.
		string text = offset > 0 ? "[00ff00]" + cur.ToString() + "[-]" : cur.ToString();
		UILabelFormat.Format(label, text);
	}
}
