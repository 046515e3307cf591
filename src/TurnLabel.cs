/*
 * Shows the remaining turn count as three digit sprites. When the number changes, the previous
 * digits shrink while the new ones grow over movetime. Awake creates the three sprites for the
 * previous digits at fixed offsets, starting at zero height and hidden. Update runs the countdown
 * that drives the animation, and IsReady reports when it has finished.
 */
using UnityEngine;

/// <summary>
/// 残りターン表示
/// </summary>
public class TurnLabel : MonoBehaviour
{
	private float m_movetime = 0.3f;
	public UISprite m_num100;
	public UISprite m_num10;
	public UISprite m_num1;
	public Transform m_anchor;
	public UIPanel m_panel;
	private UISprite m_num1del;
	private UISprite m_num10del;
	private UISprite m_num100del;
	private float m_timer;
	public bool m_visible;
	private float m_width = 45;
	private float m_height = 45;
	private int m_turn;


	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		UIAtlas atlas = m_num1.atlas;
		m_num1del = NGUITools.AddSprite(m_anchor.gameObject, atlas, "font_num07_1");
		m_num10del = NGUITools.AddSprite(m_anchor.gameObject, atlas, "font_num07_1");
		m_num100del = NGUITools.AddSprite(m_anchor.gameObject, atlas, "font_num07_1");
		m_num1del.pivot = UIWidget.Pivot.TopRight;
		m_num10del.pivot = UIWidget.Pivot.TopRight;
		m_num100del.pivot = UIWidget.Pivot.TopRight;
		m_num1del.transform.localPosition = new Vector3(-55, m_height - 52, 0);
		m_num10del.transform.localPosition = new Vector3(-90, m_height - 52, 0);
		m_num100del.transform.localPosition = new Vector3(-125, m_height - 52, 0);
		m_num1del.width = (int)m_width;
		m_num1del.height = 0;
		m_num10del.width = (int)m_width;
		m_num10del.height = 0;
		m_num100del.width = (int)m_width;
		m_num100del.height = 0;

		m_num1del.alpha = 0;
		m_num10del.alpha = 0;
		m_num100del.alpha = 0;
	}
	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// A released dungeon or a skip jumps straight to the end of the animation.
		m_timer -= Time.deltaTime;
		if (Dungeon.m_released)
		{
			m_timer = 0;
		}

		if ( DungeonManager.Instance.IsSkip ) m_timer = 0;

		if (m_timer <= 0)
		{
			m_timer = 0;
		}
		UpdateNumbers();
		transform.localPosition = Vector3.zero;
		if (m_visible)
		{
			m_panel.alpha = 1;
		}
		else
		{
			m_panel.alpha = 0;
		}
	}
	/// <summary>
	/// 数字のスプライトをセットする
	/// </summary>
	void SetSprite(int turn, UISprite n100, UISprite n10, UISprite n1)
	{
		// Example: 123 splits into 1, 2 and 3. Leading zero digits are hidden, so 7 shows one
		// digit, while 105 still shows its tens 0.
		int n100num = turn / 100;
		int n10num = (turn % 100) / 10;
		int n1num = (turn % 10);
		n1.spriteName = "font_num07_" + n1num;
		if (n100num == 0 && n10num == 0)
		{
			n10.gameObject.SetActive(false);
		}
		else
		{
			n10.gameObject.SetActive(true);
		}
		n10.spriteName = "font_num07_" + n10num;
		if (n100num == 0)
		{
			n100.gameObject.SetActive(false);
		}
		else
		{
			n100.gameObject.SetActive(true);
		}
		n100.spriteName = "font_num07_" + n100num;
	}
	/// <summary>
	/// 数字が飛び出してどこかへいくようなエフェクト
	/// </summary>
	void UpdateScale(UISprite del, UISprite num)
	{
		// rate runs from 1 to 0 as the timer drains. Example: timer 0.15 with movetime 0.3 makes
		// both sprites 22 high. Unchanged digits use rate 0, so only the new digit shows.
		float rate = m_timer / m_movetime;
		if (del.spriteName == num.spriteName)
		{
			rate = 0;
		}
		del.width = (int)m_width;
		int delheight;
		int numheight;
		del.height = delheight = (int)(m_height * rate);
		num.width = (int)m_width;
		num.height = numheight = (int)(m_height * (1 - rate));
		del.alpha = delheight == 0 ? 0 : 1;
		num.alpha = numheight == 0 ? 0 : 1;
	}
	/// <summary>
	/// 各数字の表示を更新
	/// </summary>
	void UpdateNumbers()
	{
		UpdateScale(m_num1del, m_num1);
		UpdateScale(m_num10del, m_num10);
		UpdateScale(m_num100del, m_num100);
	}
	/// <summary>
	/// ターン数をセットする
	/// </summary>
	public void SetTurnNumber(int turn, float scale, float movetime)
	{
		if (m_turn == turn)
		{
			return ;
		}
		m_timer = m_movetime = movetime;
		SetSprite(turn, m_num100, m_num10, m_num1);
		// The previous-digit sprites show turn - 1. At turn 1 the animation is skipped, so a 0
		// never shrinks away.
		SetSprite(turn - 1, m_num100del, m_num10del, m_num1del);
		if (turn == 1)
		{
			m_timer = 0;
		}
		UpdateNumbers();
		m_anchor.transform.localPosition = new Vector3(320, 228f, -100);
		m_anchor.transform.localScale = Vector3.one;
	}
	/// <summary>
	/// 移動割合
	/// </summary>
	float GetOffset(float current, float max)
	{
		// Maps current/max from 0 to 1 onto 1 - (2x - 1)^5. Example: 0 gives 2, 0.5 gives 1, and 1
		// gives 0.
		float v = current / max * 2 - 1;
		v = v * v * v * v * v;
		return 1 - v;
	}
	/// <summary>
	/// 更新が終わったか
	/// </summary>
	public bool IsReady
	{
		get
		{
			return m_timer <= 0;
		}
	}
}
