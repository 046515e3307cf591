/*
 * Shows a pet grade from the bound data as stars, using six child objects named Star1 to Star6
 * that are looked up in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPetGradeStar : UIDataObserver
{
	private List<GameObject> stars = new List<GameObject>();
	public bool folded = true;

	void Awake()
	{
		for (int i = 1; i <= 6; ++i)
		{
			stars.Add(DSUtil.FindChild(gameObject, "Star" + i));
		}
	}	

	/// <summary>
	/// Unfolded, one star lights per grade point up to six. Folded, grades below 5 light up to the
	/// first four stars, while grade 5 and above use only the last two; for example, 5 shows
	/// stars[4] alone and 6 shows stars[4] and stars[5].
	/// </summary>
	public override void UpdateUI()
	{
		int value = Data.GetValueInt();

		if (folded)
		{
			if (value < 5)
			{
				// 한등급짜리
				stars[0].SetActive(value > 0);
				stars[1].SetActive(value > 1);
				stars[2].SetActive(value > 2);
				stars[3].SetActive(value > 3);
				stars[4].SetActive(false);
				stars[5].SetActive(false);
			}
			else
			{
				// 두등급짜리
				stars[0].SetActive(false);
				stars[1].SetActive(false);
				stars[2].SetActive(false);
				stars[3].SetActive(false);
				stars[4].SetActive(value > 4);
				stars[5].SetActive(value > 5);
			}
		}
		else
		{
			stars[0].SetActive(value > 0);
			stars[1].SetActive(value > 1);
			stars[2].SetActive(value > 2);
			stars[3].SetActive(value > 3);
			stars[4].SetActive(value > 4);
			stars[5].SetActive(value > 5);
		}
	}
}
