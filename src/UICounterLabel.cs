/*
 * Animates a UILabel counting from a previous value to a target over a set duration, and writes
 * each frame's number through UILabelFormat. Init snaps to one value with no animation. SetTarget
 * starts a new run from the last target. The label component is looked up once and then cached.
 */
using UnityEngine;

public class UICounterLabel : MonoBehaviour
{
	private UILabel m_label;
	
	private int m_prev;
	private int m_target;
	
	private float m_progress;
	private float m_duration = 1.0f;
	
	private void FindLabel()
	{
		if (m_label == null)
			m_label = gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update()
	{
		FindLabel();
		
		if (m_label == null)
			return;
		
		m_progress += Time.deltaTime;
		if (m_duration > 0 && m_progress < m_duration)
		{
			// Progress rises linearly and is rounded up; for example, prev 0, target 100, duration
			// 2 and progress 0.5 gives ceil(25) = 25.
			UILabelFormat.Format(m_label, Mathf.CeilToInt(m_prev + ((m_target - m_prev)*m_progress/m_duration)));
		}
		else
		{
			UILabelFormat.Format(m_label, m_target);
		}
	}
	
	public void Init(int target)
	{
		m_prev = m_target = target;
		m_duration = m_progress = 0;
		
		FindLabel();
		if (m_label == null)
			return;
		
		UILabelFormat.Format(m_label, m_target);
	}
	
	public void SetTarget(int target, float duration)
	{
		// The new run starts from the old target, not from the value on screen, so retargeting
		// mid-run jumps the label.
		m_prev = m_target;
		m_target = target;
		m_duration = duration;
		m_progress = 0;
		
		FindLabel();
		if (m_label == null)
			return;
		
		UILabelFormat.Format(m_label, m_prev);
	}
}
