/*
 * Tracks the bottom button bar's horizontal scroll as a static fraction. It resets the view on the
 * first frame, then records x / -900 each frame. While the tutorial has a focus object, it scrolls
 * so that object lines up, clamped to 0..1.
 */
using UnityEngine;

public class UIBotButtonScrollView : MonoBehaviour {
	static float halfWidth = 960 + 80;

	static Vector2 lastPos = new Vector2(0, 0);

	private UIScrollView scrollView;
	private bool isFirstUpdate = true;

	void Awake()
	{
		scrollView = GetComponent<UIScrollView>();

		// Overwrites the static initial value for every instance.
		halfWidth = 900;
		
		isFirstUpdate = true;
	}
	
	void OnEnable()
	{
	}

	void Update()
	{

		if (isFirstUpdate)
		{
			scrollView.ResetPosition();
			isFirstUpdate = false;
		}
		else
		{
			var pos = transform.localPosition.x;
			lastPos.x = pos / -halfWidth;
		}

		TutorialFocusObj obj = UISystemPage.Instance.m_tutorial.GetFocusObj();
		if (obj != null)
		{
			// Example: a focus object at x 700 gives (250-700)/-900 = 0.5.
			lastPos.x = (250f - obj.transform.localPosition.x) / -halfWidth;
			if (lastPos.x < 0f) lastPos.x = 0f;
			if (lastPos.x > 1f) lastPos.x = 1f;
			scrollView.SetDragAmount(lastPos.x, 0f, false);
		}
	}
}
