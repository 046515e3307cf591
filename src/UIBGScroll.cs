/*
 * Gives a parallax background: its x position follows the bottom button scroll view's scroll
 * fraction, mapped across the 320 units a 960-wide background overhangs a 640-wide view.
 */
using UnityEngine;

public class UIBGScroll : MonoBehaviour {
	
	UIScrollView m_botbutton = null;

	void Awake () {
		m_botbutton = UISystemPage.Instance.BotButtons.GetComponentInChildren<UIScrollView>();
	}
	
	void Update () {
		if (!m_botbutton) {
			return;
		}
		float bg_width = 960;
		float botbutton_max = m_botbutton.bounds.size.x - 640;
		float botbutton_scroll = -m_botbutton.transform.localPosition.x / botbutton_max;
		// Fraction 0 gives -160, 0.5 gives 0 and 1 gives 160.
		float targetvalue = Mathf.Lerp(0, bg_width - 640, botbutton_scroll) - (bg_width - 640) / 2;
		// Each frame closes six times deltaTime of the remaining gap, easing toward the target.
		float move = (targetvalue - transform.localPosition.x) * Time.deltaTime * 6;
		transform.localPosition = new Vector3(transform.localPosition.x + move, 0, 0);
	}
}
