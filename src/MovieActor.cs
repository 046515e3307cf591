/*
 * Drives one scene object in scripted sequences. Awake records its starting local transform and
 * every child ParticleSystem, so the reset methods restore that pose and the particle calls act on
 * all systems together. Movement goes through an optional SplineController: without one,
 * FollowSpline does nothing and GetSplineDuration returns 0.
 */
using UnityEngine;
using System.Collections;

public class MovieActor : MonoBehaviour
{
    Vector3 initialPosition;
    Quaternion initialRotation;
    Vector3 initialScale;

    SplineController splineController;
    
    ParticleSystem[] particles;

    void Awake()
    {
        initialPosition = transform.localPosition;
        initialRotation = transform.localRotation;
        initialScale = transform.localScale;

        splineController = GetComponent<SplineController>();
        particles = GetComponentsInChildren<ParticleSystem>();
    }

    public void FollowSpline(OnPathEndCallback cb)
    {
        // An inactive object skips the spline, so cb is then never called.
        if(!gameObject.activeInHierarchy)
        {
            return;
        }
        if(splineController)
        {
            splineController.FollowSpline(cb, null, null);
        }
    }

    public float GetSplineDuration()
    {
        if(splineController)
        {
            return splineController.GetDuration();
        }

        return 0.0f;
    }

    public void ResetTransform()
    {
        if(splineController)
        {
            // Assumes a SplineInterpolator exists whenever a SplineController does. Tweens are
            // stopped before the pose is restored so they cannot move the object again afterwards.
            GetComponent<SplineInterpolator>().Reset();
        }

        iTween.Stop(this.gameObject);

        transform.localPosition = initialPosition;
        transform.localRotation = initialRotation;
        transform.localScale = initialScale;
    }

    /// <summary>
    /// Like ResetTransform, but restores only position.
    /// </summary>
    public void ResetPosition()
    {
        if(splineController)
        {
            GetComponent<SplineInterpolator>().Reset();
        }
        
        iTween.Stop(this.gameObject);

        transform.localPosition = initialPosition;
    }
    
    public void PlayParticles(float delay)
    {
        foreach(var p in particles)
        {
            // Every system gets the same start delay before Play.
            p.startDelay = delay;
            p.Play();
        }
    }

    public void EmitParticles(float delay, int amount)
    {
        StartCoroutine(EmitParticlesCoroutine(delay, amount));
    }

    /// <summary>
    /// Waits delay seconds, then emits amount particles from each system in one burst. Deactivating
    /// the object first stops the coroutine, so no burst happens.
    /// </summary>
    IEnumerator EmitParticlesCoroutine(float delay, int amount)
    {
        yield return new WaitForSeconds(delay);

        foreach(var p in particles)
        {
            p.Emit(amount);
        }
    }

    public void StopParticles()
    {
        foreach(var p in particles)
        {
            p.Stop();
        }
    }

    public void ClearAndStopParticles()
    {
        foreach(var p in particles)
        {
            p.Clear();
            p.Stop();
        }
    } 

    public void PlayAnimation(string animName)
    {
        GetComponent<Animator>().Play(animName);
    }
}
