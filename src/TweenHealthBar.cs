/*
 * Animates a health bar in two layers: the slider shows the value, and the Midground sprite trails
 * it. A loss shows as a shrinking band and a gain as a growing slider. Begin sets only the slider
 * and the target; from carries over from the last finished tween.
 */
using UnityEngine;

public class TweenHealthBar : UITweener
{
    UISlider slider;
    UISprite mid, fore;
    [Range(0f, 1f)]
    public float from = 1f;
    [Range(0f, 1f)]
    public float to = 1f;

    protected override void Start()
    {
        mid = DSUtil.FindChild<UISprite>(gameObject, "Midground");
        fore = DSUtil.FindChild<UISprite>(gameObject, "Foreground");
    }


    protected override void OnUpdate(float factor, bool isFinished)
    {
        float value = Mathf.Lerp(from, to, factor);

        // Rising from 0.4 to 0.8 at factor 0.5, the slider reads 0.6 while mid sits at 0.8.
        // Falling from 0.8 to 0.5, the slider jumps to 0.5 and mid reads 0.65.
        if (from < to)
        {
            slider.value = value;
            mid.fillAmount = to;
            if (mid.type != UIBasicSprite.Type.Filled)
            {
                mid.drawRegion = new Vector4(0, 0, to, 1);
            }
        }
        else
        {
            slider.value = to;
            mid.fillAmount = value;
            if (mid.type != UIBasicSprite.Type.Filled)
            {
                mid.drawRegion = new Vector4(0, 0, value, 1);
            }
        }

        if (isFinished)
        {
            from = to;
        }

        // Each layer is hidden only when it reaches exactly zero.
        if (slider.value == 0f)
        {
            fore.gameObject.SetActive(false);
        }
        else
        {
            fore.gameObject.SetActive(true);
        }

        if (mid.fillAmount == 0f)
        {
            mid.gameObject.SetActive(false);
        }
        else
        {
            mid.gameObject.SetActive(true);
        }
    }

    static public TweenHealthBar Begin(UISlider _slider, float duration, float _to)
    {
        TweenHealthBar comp = UITweener.Begin<TweenHealthBar>(_slider.gameObject, duration);
        comp.slider = _slider;

        comp.to = _to;

        if (comp.duration <= 0f)
        {
            // Start may not have run yet on a freshly added component, so it is called here
            // because sampling needs mid and fore.
            if (comp.mid == null || comp.fore == null) comp.Start();
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
