/*
 * Tracks an effect's lifetime and removes it when it finishes. Start takes the longest delay plus
 * duration among the child curve and sprite animations. Update deletes child particle systems that
 * are no longer alive, and deletes the whole object once no children remain.
 */
using UnityEngine;

public class EffectBase : MonoBehaviour
{
	private float m_time;

	private float m_totaltime;

	public float m_ignoretime = 0.2f;

	public bool m_bottom;

	public bool m_center;

	private void Start()
	{
		m_time = 0f;
		m_totaltime = 0f;
		NcCurveAnimation[] componentsInChildren = base.transform.GetComponentsInChildren<NcCurveAnimation>();
		foreach (NcCurveAnimation ncCurveAnimation in componentsInChildren)
		{
			if (ncCurveAnimation.m_fDelayTime + ncCurveAnimation.m_fDurationTime > m_totaltime)
			{
				m_totaltime = ncCurveAnimation.m_fDelayTime + ncCurveAnimation.m_fDurationTime;
			}
		}
		NcSpriteAnimation[] componentsInChildren2 = base.transform.GetComponentsInChildren<NcSpriteAnimation>();
		foreach (NcSpriteAnimation ncSpriteAnimation in componentsInChildren2)
		{
			if (ncSpriteAnimation.m_fDelayTime + ncSpriteAnimation.GetDurationTime() > m_totaltime)
			{
				m_totaltime = ncSpriteAnimation.m_fDelayTime + ncSpriteAnimation.GetDurationTime();
			}
		}
	}

	private void Update()
	{
		m_time += Time.deltaTime;
		ParticleSystem[] componentsInChildren = base.transform.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particleSystem in componentsInChildren)
		{
			if (!particleSystem.IsAlive())
			{
				UnityEngine.Object.Destroy(particleSystem.gameObject);
			}
		}
		// Destroy is deferred to the end of the frame, so the child count drops only on a later
		// frame.
		if (base.transform.childCount == 0)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Reports ready m_ignoretime early, which lets the next step begin before the effect fully
	/// ends; IsReadyForEndBattle waits for the full length.
	/// </summary>
	public bool IsReady => m_time + m_ignoretime > m_totaltime;

	public bool IsReadyForEndBattle => m_time > m_totaltime;
}
