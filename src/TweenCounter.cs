/*
 * Animates one or two integers shown by a UILabel. Each OnUpdate lerps both pairs, truncates them
 * to int and hands them to UILabelFormat.Format. Begin sets only the targets, so each tween starts
 * from the values a finished tween left in from and from2.
 */
using UnityEngine;

/// <summary>
/// Tween the numbers shown by a label.
/// </summary>

public class TweenCounter : UITweener
{
    public int from = 0;
    public int to = 1;
    public int from2 = 0;
    public int to2 = 1;

    private UILabel _label;

    void Awake()
    {
        _label = GetComponent<UILabel>();
        //from 값으로 포맷!
        UILabelFormat.Format(_label, from, from2);

        // Renders the starting values at once, before any tween runs.
        OnUpdate(0, false);
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (_label == null)
            return;

        // The int cast truncates: going from 0 to 10, factor 0.55 shows 5.
        int getFrom = (int)UnityEngine.Mathf.Lerp(from, to, factor);
        int getFrom2 = (int)UnityEngine.Mathf.Lerp(from2, to2, factor);

        UILabelFormat.Format(_label, getFrom, getFrom2);

        if (isFinished)
        {
            from = getFrom;
            from2 = getFrom2;
        }
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenCounter Begin(UILabel label, float duration, int _to)
    {
        TweenCounter com = UITweener.Begin<TweenCounter>(label.gameObject, duration);
        // to2 keeps its previous value in this overload.
        com.to = _to;

        if (duration <= 0f)
        {
            com.Sample(1f, true);
            com.enabled = false;
        }
        return com;
    }

    static public TweenCounter Begin(UILabel label, float duration, int _to1, int _to2)
    {
        TweenCounter com = UITweener.Begin<TweenCounter>(label.gameObject, duration);
        com.to = _to1;
        com.to2 = _to2;

        if (duration <= 0f)
        {
            com.Sample(1f, true);
            com.enabled = false;
        }
        return com;
    }
}
