/*
 * Item row that fills a title, a description and a lazily created item icon from an ItemData, and
 * returns that data on request.
 */
using UnityEngine;

public class UIMagicStoneBar : UIItem
{
	public	UILabel		title;
	public	UILabel		desc;
	public	GameObject	iconRoot;
	public	UILabel		price;

	public	GameObject	itemIconPrefab;

	ItemData		data;

	UIItemIcon		itemIcon;

	public override void SetItemData( ItemData _data, bool bDisableMaxCount )
	{
		data = _data;
		title.text = data.StringName;
		desc.text = data.GetUsingItemDescription();

		// The icon is created once under iconRoot and reused on later calls.
		if( !itemIcon )
		{
			GameObject obj = Instantiate( itemIconPrefab ) as GameObject;
			obj.transform.parent = iconRoot.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			itemIcon	= obj.GetComponent<UIItemIcon>();
		}

		itemIcon.SetItemData( data, bDisableMaxCount );
	}

	public override ItemData GetItemData()
	{
		// Returns null until SetItemData has been called.
		return data;
	}
}
