/*
 * Tweens a UISlider's value. Begin records the slider and its current value as the start, and a
 * zero or negative duration jumps straight to the target.
 */
using UnityEngine;

/// <summary>
/// Tween a slider's value.
/// </summary>

public class TweenSlider : UITweener
{
    public float from = 1f;
    public float to = 1f;
    private UISlider slider;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Nothing changes until Begin has assigned the slider.
        if (slider == null)
            return;

        float m_return = Mathf.Lerp(from, to, factor);
        slider.value = m_return;

        if (isFinished)
        {
            from = to;
        }
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenSlider Begin(UISlider _slider, float duration, float _to)
    {
        TweenSlider com = UITweener.Begin<TweenSlider>(_slider.gameObject, duration);
        com.slider = _slider;
        com.from = _slider.value;
        com.to = _to;

        if (com.duration <= 0f)
        {
            com.Sample(1f, true);
            com.enabled = false;
        }
        return com;
    }
}
