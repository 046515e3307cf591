using UnityEngine;

// Base of the widgets that show one item (bars, icons, slots); pages read and set the item through it.
public abstract class UIItem : MonoBehaviour
{
	public abstract ItemData GetItemData();

	public abstract void SetItemData(ItemData _data, bool bDisableMaxCount = false);
}
