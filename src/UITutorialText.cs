/*
 * Sets the tutorial label text, then on the next Update measures the label and hands the tutorial
 * page a finger position and text Y just below it.
 */
using UnityEngine;

public class UITutorialText : MonoBehaviour {
    public UILabel m_text;
    public float m_height {
        get;
        set;
    }

    private bool m_updateheight;

    private void Update() {
        if (m_updateheight) {
            // The height is the label height plus one font size of margin. It is passed on as this
            // object's local Y minus that height.
            m_height = m_text.height + m_text.fontSize;
            m_updateheight = false;
            UISystemPage.Instance.m_tutorial.m_fingerpos = new Vector2(270, transform.localPosition.y - m_height);
            UISystemPage.Instance.m_tutorial.m_textY = transform.localPosition.y - m_height;
        }
    }

    public void SetText(string text) {
        m_text.text = text;
        m_updateheight = true;
    }
}
