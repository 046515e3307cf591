/*
 * Wraps an NGUI UIGrid. It creates child items from a prefab, which is either assigned directly or
 * loaded from Resources by name, and keeps them in a list in creation order. AddItem and
 * RemoveItem only set the dirty flag, and Update repositions the grid once while it is set, so
 * many additions in one frame cost one Reposition.
 */
using UnityEngine;
using System.Collections.Generic;

// add/remove child to/from grid

public class UIGridEx : MonoBehaviour {
    public bool clearChildren;
    public GameObject itemPrefab;
    public string itemPrefabByName;
    public string itemRename;
    public bool postfixIndexing;
    /// <summary>
    /// Starts true, so the first Update lays out whatever children already exist.
    /// </summary>
    [HideInInspector] public bool dirty = true;

    protected UIGrid grid;
    List<GameObject> itemList = new List<GameObject>();
	
	void Awake ()
    {
        if ( !grid )
            grid = GetComponent<UIGrid>();

        if ( clearChildren )
            DSUtil.ClearChildren(gameObject);

        // Loading by name replaces any prefab assigned in the inspector; if the load fails,
        // itemPrefab is left null and only a log line is written.
        if ( itemPrefabByName.Length > 0 )
        {
            itemPrefab = UnityEngine.Resources.Load(itemPrefabByName) as GameObject;
            if ( itemPrefab == null )
                Debug.Log( string.Format("UIGridEx prefab load fail: {0}", itemPrefabByName) );
        }
    }
	
	void Update ()
    {
        if ( dirty )
        {
            grid.Reposition();
            dirty = false;
        }
	}

    public UIGrid.Sorting sorted
    {
        set { if (grid) grid.sorting = value; }
        get { return grid ? grid.sorting : UIGrid.Sorting.None; }
    }

    public void ClearItems()
    {
        itemList.Clear();
        DSUtil.ClearChildren(gameObject);
    }

    public void ClearItemsImmediate()
    {
        itemList.Clear();
        DSUtil.ClearChildrenImmediate(gameObject);
    }

    public virtual GameObject AddItem()
    {
        if (!grid)
            grid = GetComponent<UIGrid>();

        // create:
        GameObject go = NGUITools.AddChild(this.gameObject, itemPrefab);
        go.name = go.name.Replace("(Clone)", string.Empty);

        // rename:
        if (!string.IsNullOrEmpty(itemRename))
            go.name = itemRename;

        // postfix indexing:
        if (postfixIndexing)
            go.name += string.Format("{0:D3}", transform.childCount - 1);
        
        itemList.Add(go);
        dirty = true;
        return go;
    }

    /// <summary>
    /// Returns null past the end of the list. The index follows creation order, not the grid's
    /// sorting.
    /// </summary>
    public GameObject GetItem(int index)
    {
        if (index < itemList.Count)
            return itemList[index];

        return null;
    }

    public int GetItemCount()
    {
        return itemList.Count;
    }

    /// <summary>
    /// DestroyImmediate removes the object at once, so transform.childCount drops before the next
    /// suffix is computed.
    /// </summary>
    public void RemoveItem(int index)
    {
        DestroyImmediate(itemList[index]);
        itemList.RemoveAt(index);
        dirty = true;
    }
}
