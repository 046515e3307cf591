/*
 * The base row binder for UIRecyclingContent. By default it accepts every index and draws nothing,
 * so subclasses override both methods.
 */
using System;
using UnityEngine;

public class UIRecyclingUpdater : MonoBehaviour {
    private UIRecyclingContent m_Content;
    public UIRecyclingContent GetRecyclingContent()
    {
        if (m_Content != null)
        {
            return m_Content;
        }
        // The parent lookup happens on the first call only; later calls return the cached
        // component.
        m_Content = NGUITools.FindInParents<UIRecyclingContent>(this.gameObject.transform);
        return m_Content;
    }

    public virtual bool IsExistenceContent(int Index)
    {
        return true;
    }

    public virtual void UpdateWrapContent(int Index)
    {
    }
}
