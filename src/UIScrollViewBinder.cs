/*
 * Resets the scroll view position, and recenters a child UICenterOnChild if one exists, on the
 * first frame and on the next frame after each UpdateUI call.
 */
using UnityEngine;

public class UIScrollViewBinder : UIDataObserver
{
	private UIScrollView dp;
	private bool dirty = true;
	
	private void Awake()
	{
        dp = GetComponent<UIScrollView>();
	}
	
	private void Update()
	{
		if (dirty)
		{
			dp.ResetPosition();
			
			UICenterOnChild co = dp.GetComponentInChildren<UICenterOnChild>();
			if (co)
			{
				co.Recenter();
			}
			
			dirty = false;
		}
	}
	
	public override void UpdateUI()
	{
		dirty = true;
	}
}
