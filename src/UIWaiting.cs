/*
 * Shows a waiting overlay until a static condition returns true, then hides itself and pushes the
 * page named in Init. Init sets the condition to ResourceMgr.IsCached and checks it at once, so a
 * condition that is already met moves on in the same call.
 */
using UnityEngine;

public class UIWaiting : MonoBehaviour {
    private string m_nextpage = string.Empty;

    public delegate bool Condition();
    /// <summary>
    /// Because this is static, SetCondition replaces the condition for every instance. It is
    /// cleared once met, so the page is pushed only once.
    /// </summary>
    private static Condition PopCondition = null;

    public void Init(string nextpage) {
        m_nextpage = nextpage;
        SetCondition(new Condition(ResourceMgr.Instance.IsCached));
        gameObject.SetActive(true);
        Update();
    }

    private void Update() {
        if(PopCondition != null && PopCondition()) {
            PopCondition = null;
            gameObject.SetActive(false);
            GALRALIX.UI.PushPage(m_nextpage);
        }
    }

    public static void SetCondition(Condition p_Condition) {
        PopCondition = p_Condition;
    }
}
