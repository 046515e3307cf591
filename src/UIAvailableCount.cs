/*
 * Shows a count capped at max and hides itself for zero or negative counts; 12 with max 9 shows
 * "9".
 */
using UnityEngine;

public class UIAvailableCount : MonoBehaviour {
	public UILabel		m_count;						// 表示カウント

	public void SetCount( int count, int max ) {
		if (count > 0) {
			gameObject.SetActive(true);
			m_count.text = Mathf.Min(count, max).ToString();
		} else {
			gameObject.SetActive(false);
		}
	}
}
