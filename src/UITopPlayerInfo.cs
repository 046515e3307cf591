/*
 * Keeps a top bar of player stats in sync with PlayerData: stamina, experience, level and name,
 * currency totals, class icon and a timed notice line. Static fields hold the stamina countdown
 * text, the current notice message with its remaining show time, and one active bar.
 * UpdateRechargeText writes the countdown and redraws that active bar. Each frame every enabled
 * bar copies the countdown into its label, while the active bar takes unshown broadcast messages
 * and counts down their display time. The data and stamina callbacks just redraw from PlayerData.
 */
using System;
using UnityEngine;

public class UITopPlayerInfo : MonoBehaviour
{
    public UILabel Stamina;
    public UISlider StaminaBar;
    public UILabel exp;
    public UISlider expBar;
    public UILabel level;
    public UILabel magicStone;
    public UILabel recharge;
    public UILabel rubit;

    public UnityEngine.GameObject NoticeRoot;
    public UILabel NoticeText;

    // Class Image
    public UISprite classSprite;
	
	public UnityEngine.GameObject clock;
	public UnityEngine.GameObject mantantext;
	
	public UnityEngine.GameObject m_expmax;	

    // 리차지 그림자 텍스트
    // 타이머 처리에 따라 표시/미표시의 조작 용도.
    public static string rechargeText = string.Empty;
    /// <summary>
    /// Message on screen; it stays stored after its time runs out until a newer message replaces
    /// it.
    /// </summary>
    private static string m_ShowMessage = string.Empty;

    // 활성화된 Instance.
    private static UITopPlayerInfo activeInstance = null;
	
	// local show time을 사용하여, Notice Text 표시
    private static float m_ShowTime = 0f;

    private void OnEnable()
    {
        // Static updaters such as UpdateRechargeText refresh only the most recently enabled bar,
        // until it is disabled and another enabled bar takes over.
        activeInstance = this;
		
        UpdateUI();
    }

    private void OnDisable()
    {
        if (activeInstance == this)
            activeInstance = null;
    }

    private void Update()
    {
        // When the active bar is disabled, the next enabled bar to update claims the role and
        // redraws.
        if (!activeInstance)
        {
            activeInstance = this;
            UpdateUI();
        }

        recharge.text = UITopPlayerInfo.rechargeText;

        // An empty countdown shows the full marker; any countdown text shows the clock instead.
        mantantext.SetActive(UITopPlayerInfo.rechargeText.Length == 0);
        clock.SetActive(UITopPlayerInfo.rechargeText.Length > 0);

        if (activeInstance)
            activeInstance.UpdateNotice();
    }

    /// <summary>
    /// 스태미나 충전 표시 처리.
    /// </summary>
    public static void UpdateRechargeText()
    {
        if (PlayerData.Instance == null)
            return;

        // Stamina 충전이 필요한지 불필요한지의 판별을 먼저한다.
        if ((int)PlayerData.Instance.m_Stamina >= PlayerData.Instance.MaxStamina)
        {
            // At or above the maximum there is nothing to recharge, so the countdown is cleared.
            UITopPlayerInfo.rechargeText = string.Empty;
        }
        else if (PlayerData.Instance.RemainTimeOfStaminaRegen != 0)
        {
            // A zero remaining time leaves the previous text in place. Otherwise seconds become
            // minutes and two-digit seconds: with whole-number division, 125 gives 2:05.
            UITopPlayerInfo.rechargeText = string.Format("{0}:{1:00}",
                                                PlayerData.Instance.RemainTimeOfStaminaRegen / 60,
                                                PlayerData.Instance.RemainTimeOfStaminaRegen % 60);
        }

        if (activeInstance)
            activeInstance.UpdateUI();
    }

    /// <summary>
    /// UI 업데이트 처리.
    /// </summary>
    private void UpdateUI()
    {
        if (PlayerData.Instance == null)
            return;

        PlayerData data = PlayerData.Instance;
        if (!data)
            return;

        // Stamina above the maximum is drawn green using NGUI color tags, for example 130/100.
        if ((int)data.m_Stamina > data.MaxStamina)
        {
            Stamina.text = String.Format("[00ff00]{0}[-]/{1}", data.m_Stamina, data.MaxStamina);
        }
        else
        {
            Stamina.text = String.Format("{0}/{1}", data.m_Stamina, data.MaxStamina);
        }

        StaminaBar.value = ((float)(int)data.m_Stamina / (float)data.MaxStamina);

        // max exp로 직접적인 처리.
        int exp_value = (int)data.MaxEXP - (int)data.EXP;
        // Clamped so experience past the threshold shows zero remaining: MaxEXP 1000 and EXP 1200
        // give 0.
        if (exp_value < 0)
        {
            exp_value = 0;
        }

        exp.text = String.Format(DSStr.Get(DSStrID.STR_UI_COMMON_COMMENT_NOT_YET) + "{0:n0}", ulong.Parse(exp_value.ToString()));
        // At the level cap the remaining-exp label is swapped for the max marker and the bar is
        // filled completely.
        if ((int)PlayerData.Instance.m_level >= (int)UserData.MaxLevel)
        {
            exp.gameObject.SetActive(false);
            m_expmax.SetActive(true);
            expBar.value = 1f;
        }
        else
        {
            exp.gameObject.SetActive(true);
            m_expmax.SetActive(false);
            expBar.value = (float)(int)data.EXP / (float)(int)data.MaxEXP;
        }

        level.text = data.m_level.ToString() + " " + data.m_name;
        magicStone.text = String.Format("{0:n0}", (int)data.MagicStoneTotal);
        rubit.text = String.Format("{0:n0}", (int)data.Rubit);
        recharge.text = UITopPlayerInfo.rechargeText;

        classSprite.spriteName = DSUtil.ClassSprName(data.m_class);
        classSprite.MakePixelPerfect();
        classSprite.MarkAsChanged();
    }

    /// <summary>
    /// Notice Text 갱신
    /// </summary>
    private void UpdateNotice()
    {
        // A negative time means no notice is showing. The static time starts at zero, so the first
        // call runs the display branch once and pushes the time below zero.
        if (m_ShowTime < 0f)
        {
            // 갱신된 메시지가 있는 경우를 체크함.
            if (BroadCastingMgr.instance.Dirty)
            {
                string message = string.Empty;
                BroadCastingType type = BroadCastingType.NONE;
                BroadCastingMgr.instance.GetNotShownMessage(out message, out type);

                // BROADCASTING_TYPE.NOTIFY is important message.
                if (type == BroadCastingType.NOTIFY)
                {
                    // 중요한 메시지의 경우, 표현 지속시간을 길게 처리함.
                    DisplayNoticeText(message, BattleConstValue.ImportantNoticeTime);
                }
                else
                {
                    DisplayNoticeText(message, BattleConstValue.NormalNoticeTime);
                }
            }
            else
            {
                NoticeRoot.SetActive(false);
            }
        }
        else
        {
            // Dividing deltaTime by timeScale makes the countdown follow real time, so slowed or
            // sped-up gameplay does not stretch how long a notice stays.
            NoticeText.text = m_ShowMessage;
            NoticeRoot.SetActive(true);

            // 표현 중인 상황.
            if (Time.timeScale != 0f) m_ShowTime -= Time.deltaTime / Time.timeScale;
            else m_ShowTime -= (Time.deltaTime / 0.0001f);
        }
    }

    /// <summary>
    /// Text를 출력함.
    /// </summary>
    private void DisplayNoticeText(string text, float p_ShowTime)
    {
        // A notice that is still showing is not replaced. An empty message leaves the time
        // negative, so the next frame checks for messages again.
        if (m_ShowTime > 0f || text.Length == 0)
            return;

        m_ShowMessage = text;
        m_ShowTime = p_ShowTime;
        if (NoticeText)
        {
            NoticeText.text = text;
        }
    }

    /// <summary>
    /// All three change callbacks ignore their arguments and redraw from PlayerData.
    /// </summary>
    public void OnUserDataChanged(UserData data)
    {
        UpdateUI();
    }

    public void OnStaminaTimeChanged(UserData data)
    {
        UpdateUI();
    }

    public void OnStaminaUpdated()
    {
        UpdateUI();
    }

    void StoneClick()
    {
        // 튜토리얼 진행 중에는 Button 처리를 무시함.
        if (!UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
            return;

        // Pushes the cash shop only when it is not already the current page, so repeated clicks do
        // not stack it.
        if (0 != GALRALIX.UI.GetCurrentPage().CompareTo("ItemShop_Cash"))
        {
            GALRALIX.UI.PushPage("ItemShop_Cash");
        }
    }

    void RubitClick()
    {
        // 튜토리얼 진행 중에는 Button 처리를 무시함.
        if (!UISystemPage.Instance.m_tutorial.StateIs(UITutorial.State.Stop))
            return;

        // Same guard as StoneClick, so both currency buttons open the same shop.
        if (0 != GALRALIX.UI.GetCurrentPage().CompareTo("ItemShop_Cash"))
        {
            GALRALIX.UI.PushPage("ItemShop_Cash");
        }
    }
}
