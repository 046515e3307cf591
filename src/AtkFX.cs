/*
 * Flies an attack effect from where it starts to a fixed point in 0.2 seconds, then destroys it.
 */
using System;
using UnityEngine;

public class AtkFX : MonoBehaviour
{
	private float m_elapsedtime;

	private float m_maxtime = 0.2f;

	private Vector2 m_srcpos;

	private Vector2 m_destpos = new Vector3(0f, -325f, 0f);

	private void Start()
	{
		m_srcpos = base.transform.localPosition;
	}

	private void Update()
	{
		m_elapsedtime += Time.deltaTime;
		if (m_elapsedtime >= m_maxtime)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			Vector2 v = m_srcpos + (m_destpos - m_srcpos) * (m_elapsedtime / m_maxtime);
			// Adds an arc: 30 units high at half time, zero at both ends.
			v.y += Mathf.Sin(m_elapsedtime / m_maxtime * (float)Math.PI) * 30f;
			base.transform.localPosition = v;
		}
	}
}
