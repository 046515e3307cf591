using UnityEngine;

/// <summary>
/// Tween the angle and radius of a twirl effect.
/// </summary>

public class TweenTwirlEffect : UITweener
{
    public float fromAngle = 0f;
    public float toAngle = 45f;
    public float fromRadius = 0.3f;
    public float toRadius = 0.3f;

    void Awake()
    {
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Only the end values are kept as the next start. This component does not move any visuals
        // itself.
        if (isFinished)
        {
            fromAngle = toAngle;
            fromRadius = toRadius;
        }
    }
}
