/*
 * A click sets the static flag that asks the pet inventory panel to reset its position.
 */
using UnityEngine;

public class UIInventoryPanelReset : MonoBehaviour
{
	private void OnClick()
	{
		UIPetInventoryPanel.resetPos = true;
	}
}
