/*
 * Controls every particle system under this object as one group, and on each enable stops them,
 * clears them and puts the object back at its starting local position.
 */
using UnityEngine;

public class UITokenEffect : MonoBehaviour 
{
	private ParticleSystem[] particles;

	private Vector3 originPos;

	void Awake()
	{
		// Inactive children are included, so systems that get activated later are still
		// controlled.
		particles = GetComponentsInChildren<ParticleSystem>(true);
		// The local position at Awake is the one restored on each enable.
		originPos = transform.localPosition;
	}

	void OnEnable()
	{
		StopParticles();
		ClearParticles();
		transform.localPosition = originPos;
	}

	public void PlayParticles()
	{
		// Null only before Awake has run; in that case the call does nothing.
		if (particles == null)
			return;

		foreach (ParticleSystem particle in particles)
		{
			particle.Play();
		}
	}

	public void StopParticles()
	{
		if (particles == null)
			return;
		
		foreach (ParticleSystem particle in particles)
		{
			particle.Stop();
		}
	}

	public void ClearParticles()
	{
		if (particles == null)
			return;
		
		foreach (ParticleSystem particle in particles)
		{
			particle.Clear();
		}
	}
}
