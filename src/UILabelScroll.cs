/*
 * Scrolls a label to the left like a ticker when it is wider than screenWidth, and restarts the
 * scroll whenever the text changes.
 */
using UnityEngine;

public class UILabelScroll : MonoBehaviour
{
	public float screenWidth = 640f;

	public float speed = 64f;

	public float delay = 1f;

	private UILabel label;

	private string lastText;

	private Vector3 originPos;

	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
		this.originPos = base.transform.localPosition;
	}

	private void Update()
	{
		if (this.label.text != this.lastText)
		{
			this.ScrollStart();
			this.lastText = this.label.text;
		}
	}

	/// <summary>
	/// Example: screenWidth 640, label width 1000, origin x 0 gives a target x of -1320, a distance
	/// of 1320 and, at speed 64, a tween of about 20.6 s after a 1 s delay. The finish callback
	/// calls this method again, so the scroll loops; disabling and then enabling the tween restarts
	/// it. Labels that fit stop any tween and return to the origin.
	/// </summary>
	private void ScrollStart()
	{
		if (this.label.width > this.screenWidth)
		{
			Vector3 from = this.originPos;
			Vector3 localPosition = this.originPos;
			localPosition.x = -(this.screenWidth / 2f) - (float)this.label.width;
			float num = from.x - localPosition.x;
			float num2 = num / this.speed;
			TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, num2, localPosition);
			tweenPosition.eventReceiver = base.gameObject;
			tweenPosition.callWhenFinished = "ScrollStart";
			tweenPosition.delay = this.delay;
			tweenPosition.from = from;
			tweenPosition.enabled = false;
			tweenPosition.enabled = true;
			base.transform.localPosition = from;
		}
		else
		{
			TweenPosition component = base.GetComponent<TweenPosition>();
			if (component != null)
			{
				component.enabled = false;
			}
			base.transform.localPosition = this.originPos;
		}
	}
}
