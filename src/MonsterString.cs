/*
 * Plays a banner that slides in, holds and slides out, then destroys its own GameObject. Update
 * steps through three phases and computes an eased 0..1 offset. That offset scales the promotion
 * object vertically and, multiplied by 640, moves the top and bottom elements across the screen.
 * Skip mode or a click shortens the hold. SetText fills the label and title sprite.
 */
using UnityEngine;
using DS_ServerClient;

public class MonsterString : MonoBehaviour
{
    public UISprite m_title;
    public UISprite m_upbg;
    public UISprite m_downbg;
    public UILabel m_monstername;
    public GameObject m_promotionbattle;
    public UIPanel m_arenatitle;
    Phase m_phase;
    /// <summary>
    /// Countdown for the current phase, set by SetPhase.
    /// </summary>
    float m_phasetime = .5f;
    /// <summary>
    /// Hold time in seconds during WaitInput; a click sets it to 0.
    /// </summary>
    float m_timer = 3.0f;

    enum Phase
    {
        Enter,
        WaitInput,
        Leave
    }

    void Start()
    {
        SetPhase(Phase.Enter, .5f);
    }

    /// <summary>
    /// Skip mode zeroes the phase countdown, so Enter and Leave each finish in one frame.
    /// </summary>
    void Update()
    {
        m_phasetime -= Time.deltaTime;
        if (DungeonManager.Instance.IsSkip)
        {
            m_phasetime = 0f;
        }
        float offset = 1f;
        if (m_phase == Phase.Enter)
        {
            // Enter eases from 0 to 1 as elapsed time runs from 0 to 0.5 seconds; Leave uses the
            // remaining time, so it eases from 1 back to 0.
            offset = GetOffset(.5f - m_phasetime, .5f);
            offset = Mathf.Clamp(offset, 0f, 1f);
            if (m_phasetime <= 0f)
            {
                SetPhase(Phase.WaitInput, 0f);
            }
        }
        else if (m_phase == Phase.WaitInput)
        {
            m_timer -= Time.deltaTime;
            if (DungeonManager.Instance.IsSkip || m_timer <= 0f)
            {
                SetPhase(Phase.Leave, .5f);
            }
        }
        else if (m_phase == Phase.Leave)
        {
            offset = GetOffset(m_phasetime, .5f);
            offset = Mathf.Clamp(offset, 0f, 1f);
            if (m_phasetime <= 0f)
            {
                Destroy(gameObject);
            }
        }
        m_promotionbattle.transform.localScale = new Vector3(1f, offset, 1f);
        // At offset 640 the top background sits at x -320 and the title at 0; at 0 the title is at
        // 640 and the name at -640.
        offset *= 640;
        m_upbg.transform.localPosition = new Vector3(offset - 960f, 200f, 0f);
        m_downbg.transform.localPosition = new Vector3(960f - offset, -160, 0f);

			//説明：上段エリアを右から左へ移動
             m_title.transform.localPosition = new Vector3(640 - offset, 200f, -10f);

			//説明：上段エリアを右から左へ移動 //アリーナ分
			m_arenatitle.transform.localPosition = new Vector3(640 - offset, 200f, -10f);



			//説明：下段エリアを左から右へ移動
			m_monstername.transform.localPosition = new Vector3(offset - 640, -160, -10f);
    }

    public void SetText(string text)
    {
		// The promotion element is shown only in arena promotion rounds.
		m_promotionbattle.SetActive(DungeonManager.Instance.IsArena && PlayerData.Instance.m_pvpSummaryInfo != null && PlayerData.Instance.m_pvpSummaryInfo.RoundType == PvpRoundType.PROMOTION);
        m_monstername.text = text;
		if (DungeonManager.Instance.IsUserBattle)
		{
			m_title.spriteName = "img_text_battle_001";
			m_title.MakePixelPerfect();
			m_title.alpha = 1;
			m_arenatitle.alpha = 0;
		}
		else
		{
			m_title.spriteName = "img_text_boss_001";
			m_title.MakePixelPerfect();
			m_title.alpha = 1;
			m_arenatitle.alpha = 0;
		}
    }

	/// <summary>
	/// Ease-out cubic, 1-(1-t)^3 with t = current/max. Current 0.25 of 0.5 gives t = 0.5 and a
	/// result of 0.875; callers clamp the result.
	/// </summary>
	float GetOffset(float current, float max)
	{
		float val = 1f - current / max;
		val = val * val * val;
		return 1f - val;
	}

	void SetPhase(Phase phase, float time)
    {
        m_phase = phase;
        m_phasetime = time;
    }

    public bool IsReady
    {
        get { return false; }
    }

    /// <summary>
    /// A click counts only during WaitInput, and the banner starts leaving on the next frame.
    /// </summary>
    void OnClick()
    {
        if (m_phase == Phase.WaitInput)
        {
            m_timer = 0f;
        }
    }
}
