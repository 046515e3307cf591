/*
 * Shows a count badge. It is hidden when the count is zero or less, and the displayed number is
 * capped at max.
 */
using UnityEngine;

public class UICountBadge : MonoBehaviour
{
	public UILabel m_label;

	public void SetCount(int num, int max)
	{
		if (num <= 0)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			if (num > max)
			{
				num = max;
			}
			m_label.text = num.ToString();
		}
	}
}
