/*
 * Tweens the fillAmount of the first UIFilledSprite found on this object or its children. Begin
 * starts from the current fill, and a zero or negative duration jumps to the target and disables
 * the tweener.
 */
using UnityEngine;

/// <summary>
/// Tween the fill amount of a filled sprite.
/// </summary>

public class TweenFilledSprite : UITweener
{
    [Range(0f, 1f)]
    public float from = 1f;
    [Range(0f, 1f)]
    public float to = 1f;

    private UIFilledSprite sprite;

    void Awake()
    {
        // By default GetComponentInChildren skips inactive objects.
        sprite = GetComponentInChildren<UIFilledSprite>();
    }

    public float fillAmount
    {
        get
        {
            // Without a sprite, the getter reports 0 and the setter ignores writes, so the tween
            // runs with no visible effect.
            if (sprite != null)
            {
                return sprite.fillAmount;
            }

            return 0f;
        }
        set
        {
            if (sprite != null)
            {
                sprite.fillAmount = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { fillAmount = Mathf.Lerp(from, to, factor); }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenFilledSprite Begin(GameObject go, float duration, float fill)
    {
        TweenFilledSprite comp = UITweener.Begin<TweenFilledSprite>(go, duration);
        comp.from = comp.fillAmount;
        comp.to = fill;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
