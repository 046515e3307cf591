/*
 * Each time the object is enabled, rebuilds the chapter list with one bar per round number from 1
 * to the player's stage round, skipping numbers missing from the round table.
 */
using UnityEngine;

public class UIDungeonGateChapter : MonoBehaviour
{
    public UIScrollView m_chapterlist;
    public UIContainer m_container;
    
    void OnEnable()
    {
        m_container.ClearItems();

        for (int i = 0; i < PlayerData.Instance.StageRound; ++i)
        {
            if (!DSTableDB.Round.rowsByID.ContainsKey(i + 1)) continue;
            UIChapterBar bar = m_container.AddItem().GetComponent<UIChapterBar>();
            if (bar != null) bar.SetChapter(i + 1);
        }

        m_chapterlist.ResetPosition();
        m_container.Reposition();
    }
}
