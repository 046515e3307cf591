/*
 * When locateNow is ticked, the next Update moves every child label, inactive ones included, to z
 * = -10 and clears the flag; ExecuteInEditMode lets this also run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UILabelLocator : MonoBehaviour
{
	public bool locateNow;

	private void Update()
	{
		if (this.locateNow)
		{
			UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				UILabel uILabel = componentsInChildren[i];
				Vector3 localPosition = uILabel.gameObject.transform.localPosition;
				localPosition.z = -10f;
				uILabel.gameObject.transform.localPosition = localPosition;
			}
			this.locateNow = false;
		}
	}
}
