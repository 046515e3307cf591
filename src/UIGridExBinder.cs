/*
 * Keeps the number of grid children equal to an integer read from the UIDataObserver on the same
 * object, and rebuilds them on enable and on each data-change message. Items are instantiated and
 * parented by hand, and the data observers inside each new item are rebound to its new place in
 * the hierarchy.
 */
using UnityEngine;

public class UIGridExBinder : UIGridEx 
{
    void OnEnable()
    {
        UpdateUI();
    }

    void OnUIDataChanged(UIData data)
    {
        UpdateUI();
    }
    
	public override GameObject AddItem()
	{
	    if (grid == null)
		    return null;

		GameObject instance = Instantiate(itemPrefab) as GameObject;

	    // rename:
        if ( itemRename.Length > 0 )
		    instance.name = itemRename;

        // postfix indexing:
	    if( postfixIndexing )
		    instance.name += string.Format("{0:D3}", transform.childCount);

        // apply transform:
	    var trans = instance.transform;
        trans.parent = transform;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;

		instance.layer = gameObject.layer;

        // rebind data observers
        var observers1 = instance.GetComponentsInChildren<UIDataObserver>(true);
        foreach (UIDataObserver observer in observers1)
            observer.ReBindData();

        // rebind vector data observers
        var observers2 = instance.GetComponentsInChildren<UIDataObserver2>(true);
        foreach (UIDataObserver2 observer in observers2)
        {
            // Vector observers are rebound for both indices 0 and 1.
            observer.ReBindData(0);
            observer.ReBindData(1);
        }

	    grid.Reposition();
	    return instance;
	}

    public void UpdateUI()
    {
        int count = GetComponent<UIDataObserver>().Data.GetValueInt();
        int childCount = transform.childCount;

        // Any mismatch clears every child and rebuilds all of them, so existing items are never
        // reused; equal counts leave the children untouched.
        if (count != childCount)
        {
            DSUtil.ClearChildrenImmediate(gameObject);

            for (int i = 0; i < count; i++)
                AddItem();
        }
    }
}
