/*
 * Builds a floating damage number from one digit sprite per decimal place, next to a class-matchup
 * badge, then bounces and removes it. SetNumber creates the digits, centers them, and tints and
 * rescales them by the dominance flag. Update bounces the anchor during the first half of its
 * 0.5-second life and destroys the object at the end.
 */
using System;
using System.Collections.Generic;
using DS_ServerClient;
using UnityEngine;

public class DamageNumbers : MonoBehaviour
{
	private float m_duration = 0.5f;

	private float m_timetodelete;

	private List<UISprite> m_numbers = new List<UISprite>();

	public GameObject m_anchor;

	public GameObject m_dominant;

	public UISprite m_atk;

	public UISprite m_def;

	public UISprite m_arrow;

	public GameObject m_bg;

	public GameObject m_bg1;

	public GameObject m_bg2;

	private void Start()
	{
		m_timetodelete = m_duration;
	}

	private void Update()
	{
		m_timetodelete -= Time.deltaTime;
		float half = m_duration / 2f;
		if (m_timetodelete > half)
		{
			float ratio = (m_timetodelete - half) / half;
			m_anchor.transform.localPosition = new Vector3(0f, Mathf.Sin(ratio * (float)Math.PI) * 50f, -11f);
		}
		else
		{
			m_anchor.transform.localPosition = Vector3.zero;
		}
		if (m_timetodelete <= 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void SetNumber(int damage, int dominant, PetClass atkclass, int font)
	{
		float totalwidth = 0f;
		if (damage > 0)
		{
			// Peels digits from least significant upward, so m_numbers holds them in reverse
			// order: 407 yields 7, 0, 4.
			while (damage > 0)
			{
				UISprite sprite = CreateOneNumber(damage % 10, font);
				// Each digit advances 0.8 of its width, so neighboring digits overlap slightly.
				totalwidth += (float)sprite.width * 0.8f;
				m_numbers.Add(sprite);
				damage /= 10;
			}
		}
		else
		{
			UISprite sprite = CreateOneNumber(0, font);
			m_numbers.Add(sprite);
		}
		// dominant 1 pairs the attacker's class with the next class, enlarged with reddish digits;
		// 2 pairs it with the previous class, shrunk with gray digits and a red arrow; 0 hides the
		// badge and backgrounds.
		m_dominant.SetActive(dominant != 0 && OptionData.Instance.jobRelativityIconView);
		m_bg.SetActive(dominant == 1);
		m_bg1.SetActive(dominant == 1);
		m_bg2.SetActive(dominant == 2);
		if (dominant == 1)
		{
			m_anchor.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			m_arrow.color = Color.white;
			m_atk.spriteName = DSUtil.ClassSprName(atkclass);
			m_def.spriteName = DSUtil.ClassSprName(DSUtil.NextClass(atkclass));
		}
		else if (dominant == 2)
		{
			m_anchor.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			m_arrow.color = Color.red;
			m_atk.spriteName = DSUtil.ClassSprName(atkclass);
			m_def.spriteName = DSUtil.ClassSprName(DSUtil.PrevClass(atkclass));
		}
		// Starts at the right edge and walks left, which matches the reverse digit order so the
		// number reads left to right.
		float posx = totalwidth / 2f;
		foreach (UISprite number in m_numbers)
		{
			float halfwidth = (float)number.width * 0.4f;
			posx -= halfwidth;
			number.transform.localPosition = new Vector3(posx, 0f, -11f);
			if (dominant == 1)
			{
				number.color = new Color(1f, 0.3764706f, 0.34509805f);
			}
			if (dominant == 2)
			{
				number.color = new Color(0.43137255f, 0.43137255f, 0.43137255f);
			}
			posx -= halfwidth;
		}
	}

	private UISprite CreateOneNumber(int num, int font)
	{
		GameObject gameObject = Resources.Load("FX/DamageNumber") as GameObject;
		UISprite result = null;
		if (gameObject != null)
		{
			gameObject = (GameObject)UnityEngine.Object.Instantiate(gameObject);
			gameObject.transform.parent = m_anchor.transform;
			result = gameObject.GetComponent<UISprite>();
			// Sprite names combine the font index and the digit: font 2, digit 7 gives
			// font_num02_7.
			result.spriteName = "font_num0" + font + "_" + num;
			result.MakePixelPerfect();
		}
		return result;
	}

	public bool IsReady => true;

	public bool IsReadyForEndBattle => true;
}
