/*
 * Base behaviour for UI pages. On enable, it sets the shared top bar, bottom buttons and
 * background from the page's flags and re-enables input. Each frame, it handles the back button.
 * Back does nothing while the static popup flag is set, a dialog is open, or a connecting
 * indicator is up. An open web view or magic stone shop is closed first. Otherwise the page stack
 * is popped, or reset to Inn when only one page remains.
 */
using UnityEngine;


public class UIPage : MonoBehaviour
{
    public static bool isPopup = false;

    public const string Common_FirstRegulation = "Common_FirstRegulation";
    public const string Common_GameOnLogo = "Common_GameOnLogo";
    public const string Common_Logo = "Common_Logo";
    public const string Common_Caution = "Common_Caution";
    public const string Common_Title = "Common_Title";
    public const string Common_Loading = "Common_Loading";
    public const string Dungeon = "Dungeon";

    public enum TransitionEffect
    {
        NONE,
        FADE_BLACK,
        FADE_ALPHA,
        FADE_ALPHA_SCALE
    }
    public TransitionEffect transitionEffect = TransitionEffect.NONE;

    public bool IsPopUpPage = false;

    public bool ShowTopPlayerInfo = false;
    public bool ShowBotButton = false;
    public bool ShowDefaultBG = false;
    public bool CheckReady = false;
    public bool isReady = false;
    public bool goBackOnEsc = true;

    private void OnEnable()
    {
        // While PlayerData.Instance is null, the method returns before any shared UI is touched.
        if (PlayerData.Instance == null)
        {
            return;
        }

        if(DSTableDB.PopupMessage != null)
        {
            UISystemPage.Instance.popup.CheckPopupCondition(gameObject.name);
        }

        // Popup pages leave the bars and background as the page underneath set them.
        if (!IsPopUpPage)
        {
            UISystemPage.Instance.BotButtons.SetActive(ShowBotButton);
            UISystemPage.Instance.TopPlayerInfo.SetActive(ShowTopPlayerInfo);
            UISystemPage.Instance.DefaultBG.SetActive(ShowDefaultBG);
        }

        if (UISystemPage.Instance.BotButtons.activeSelf == true)
        {
            UISystemPage.Instance.BotButtons.SendMessage("UpdateSelectedButton", SendMessageOptions.DontRequireReceiver);
        }

        GALRALIX.UI.m_backbuttonenabled = true;
        GALRALIX.UI.m_buttonsenabled = true;
    }

    void Update()
    {
        if(GALRALIX.UI.CheckBackButton())
        {
            if(isPopup)
            {
                return;
            }

            if(GALRALIX.UI.IsShowAnyDialog())
            {
                return;
            }

            if (GALRALIX.UI.IsAdditivePageEnabled("Common_WebView"))
            {
                GALRALIX.UI.ShowAdditivePage("Common_WebView", false);
                return;
            }

            if (GALRALIX.UI.IsAdditivePageEnabled("ItemShop_MagicStone"))
            {
                GALRALIX.UI.ShowAdditivePage("ItemShop_MagicStone", false);
                return;
            }

            if (GALRALIX.UI.IsShowConnecting())
            {
                return;
            }

            if(goBackOnEsc)
            {
                // With a single page on the stack, the stack is cleared and Inn is pushed instead
                // of popping.
                if (GALRALIX.UI.GetPageStackCount() == 1)
                    GALRALIX.UI.ClearAndPushPage("Inn");
                else
                    GALRALIX.UI.PopPage();
            }
            
        }
    }

    public string GetSceneName()
    {
        return GetSceneName(gameObject.name);
    }

    /// <summary>
    /// The scene name is the text before the first underscore; for example, Common_Loading gives
    /// Common and Dungeon gives Dungeon.
    /// </summary>
    public static string GetSceneName(string pageName)
    {
        return pageName.Split('_')[0];
    }
}
