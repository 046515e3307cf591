/*
 * Fades a group of child UI elements as one. Awake gathers the child panels, or the child widgets
 * if there are no panels; the alpha property reads the first element and writes to all of them;
 * OnUpdate lerps from "from" to "to". Begin starts from whatever alpha is showing now.
 */
using UnityEngine;

/// <summary>
/// Tween the alpha of the object's child panels or widgets.
/// </summary>

public class TweenAlphaChildren : UITweener
{
    [Range(0f, 1f)]
    public float from = 1f;
    [Range(0f, 1f)]
    public float to = 1f;

    private UIWidget[] mWidgets;
    private UIPanel[] mPanels;

    void Awake()
    {
        // Panels take priority: widgets are gathered only when no panel is found. Without the true
        // argument, inactive panels are skipped, unlike the widget search.
        mPanels = GetComponentsInChildren<UIPanel>( );
        if (mPanels.Length == 0)
        {
            mWidgets = GetComponentsInChildren<UIWidget>(true);
        }
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public float alpha
    {
        get
        {
            if (mWidgets != null && mWidgets.Length > 0)
            {
                // The first element stands in for the whole group. With nothing found, the getter
                // gives 0 and the setter does nothing.
                return mWidgets[0].alpha;
            }
            else if (mPanels != null && mPanels.Length > 0)
            {
                return mPanels[0].alpha;
            }

            return 0f;
        }
        set
        {
            if (mWidgets != null && mWidgets.Length > 0)
            {
                foreach (UIWidget widget in mWidgets)
                {
                    widget.alpha = value;
                }
            }
            else if (mPanels != null && mPanels.Length > 0)
            {
                foreach (UIPanel panel in mPanels)
                {
                    panel.alpha = value;
                }
            }
        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenAlphaChildren Begin(GameObject go, float duration, float alpha)
    {
        TweenAlphaChildren comp = UITweener.Begin<TweenAlphaChildren>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;

        // A zero or negative duration jumps straight to the end value and disables the tweener.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
