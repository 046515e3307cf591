/*
 * Makes sibling buttons act as a group. Turning one on first turns off every button under the same
 * parent, itself included, then shows its own check mark.
 */
using UnityEngine;

public class UIRadioButton : MonoBehaviour
{
	private GameObject check;
	private UIRadioButton[] all;

	void Awake()
	{
		check = DSUtil.FindChild(gameObject, "CheckMark");
		all = transform.parent.GetComponentsInChildren<UIRadioButton>(true);
	}
	
	public void Set(bool state)
	{
		if (!check) {
			return;
		}

		if (state) {
			foreach (UIRadioButton btn in all) {
				btn.Set(false);
			}
		}

		check.SetActive(state);
	}

	void OnClick()
	{
		Set(true);
	}
}
