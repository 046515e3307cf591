/*
 * Handles the terms-of-use screen: it opens the terms text, toggles a warning window, and records
 * agreement both in a session flag and in a stored file.
 */
using UnityEngine;

public class UIFirstRegulation : MonoBehaviour
{
    public GameObject UnassentedWindows;

    private static bool m_agree = false;
    
    void OnOkClicked()
    {
        UnassentedWindows.SetActive(false);
    }

    void OnShowRegulationClicked()
    {
        TextAsset file = Resources.Load("UI/UseAgreement") as TextAsset;
        // The viewer's title and text are set before the page is pushed.
        UITextViewBoard.TitleName = DSStr.Get(DSStrID.OTHERS_MENU_USEAGREEMENT_BUTTON_LABEL);
        UITextViewBoard.FileContent = file.text;
        GALRALIX.UI.PushPage("Etc_TextViewBoard");
    }

    void OnUnassentedClicked()
    {
        UnassentedWindows.SetActive(true);
    }

    void OnAgreementClicked()
    {
        FileUtility.writeStringToFile("OK", "UseAgreement", true);
        m_agree = true;
    }

    /// <summary>
    /// 利用規約に同意したかどうかを返します。
    /// </summary>
    public static bool AgreeClicked
    {
        get { return m_agree; }
    }

    public static bool IsRegulationAgree()
    {
        // Agreement counts as given when the stored file can be read, whatever it contains.
        string result = FileUtility.readStringFromFile("UseAgreement", true);

        return result != null;
    }
}
