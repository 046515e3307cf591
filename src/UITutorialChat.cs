/*
 * Fills a tutorial speech balloon with a speaker name, text and portrait, then sizes the balloon
 * around the text. Name and text are format strings that receive the player's name as argument
 * {0}.
 */
using UnityEngine;

public class UITutorialChat : MonoBehaviour {
    public UILabel m_name;
    public UILabel m_text;
    public UITexture m_icon;
    public UISprite m_balloon;

    public void SetChat(string name, string text, string icon) {
        m_name.text = string.Format(name, PlayerData.Instance.m_name);
        m_text.text = string.Format(text, PlayerData.Instance.m_name);
        m_text.color = new Color(68.0f / 255.0f, 40.0f / 255.0f, 12.0f / 255.0f);
        // The keyword "PLAYER" uses the player's own texture, and any other value is looked up as
        // an icon name. Both branches fall back to the blank slot texture when loading yields no
        // Texture2D.
        if (icon == "PLAYER") {
            Texture2D texture = ResourceMgr.Instance.LoadData(PlayerData.Instance.m_texture, ResourceType.MONSTER_ICON) as Texture2D;
            if (texture != null) {
                m_icon.mainTexture = texture;
            }
            else {
                m_icon.mainTexture = Resources.Load("UI/Texture/icon_slot_blank") as Texture2D;
            }
        }
        else {
            Texture2D texture = ResourceMgr.Instance.LoadData(icon, ResourceType.MONSTER_ICON) as Texture2D;
            if (texture != null) {
                m_icon.mainTexture = texture;
            }
            else {
                m_icon.mainTexture = Resources.Load("UI/Texture/icon_slot_blank") as Texture2D;
            }
        }
        m_icon.MakePixelPerfect();
        gameObject.SetActive(true);
        // The balloon is the text size plus padding, and at least 320 wide. For example, text of
        // 200x40 gives a 320x90 balloon.
        m_balloon.width = Mathf.Max(m_text.width + 60, 320);
        m_balloon.height = m_text.height + 50;
        // The text moves toward the side away from the portrait by half the balloon width. With
        // the portrait left of center and a width of 320, the text sits at x = -190 + 160 = -30.
        if (m_icon.transform.localPosition.x < 0) {
            m_text.transform.localPosition = new Vector3(-190 + m_balloon.width / 2, -15, -20);
        }
        else {
            m_text.transform.localPosition = new Vector3(190 - m_balloon.width / 2, -15, -20);
        }
    }
}
