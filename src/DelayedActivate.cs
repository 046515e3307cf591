/*
 * Turns on the target object once the delay has passed, then stops counting; a null target is
 * never activated.
 */
using UnityEngine;

public class DelayedActivate : MonoBehaviour
{
	public GameObject m_target;

	public float m_delay;

	private float m_time;

	private void Start()
	{
		m_time = 0f;
	}

	private void Update()
	{
		if (m_target != null && m_time < m_delay)
		{
			m_time += Time.deltaTime;
			if (m_time >= m_delay)
			{
				m_target.SetActive(value: true);
			}
		}
	}
}
