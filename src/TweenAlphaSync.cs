/*
 * Makes all child widgets, inactive ones included, blink in step, driven by the real-time clock
 * rather than a tween.
 */
using UnityEngine;

public class TweenAlphaSync : MonoBehaviour {

    UIWidget[] widgets;
    public float speed = 1f;

	// Use this for initialization
	void Awake () {
        widgets = GetComponentsInChildren<UIWidget>(true);
	}
	
	// Update is called once per frame
	void Update () {
        float off = Time.realtimeSinceStartup * speed;
        int _seed = (int)off;
        // Even whole periods ramp up and odd ones ramp down, with a floor of 0.1. With speed 1,
        // 2.3 s gives 0.3 and 3.3 s gives 0.7.
        bool _flip = (_seed % 2) == 0;
        foreach (UIWidget widget in widgets)
        {
            if (_flip)
                widget.alpha = (off - _seed);
            else
            {
                widget.alpha = 1 - (off - _seed);
                widget.alpha = Mathf.Max(widget.alpha, 0.1f);
            }
        }
	}
}
