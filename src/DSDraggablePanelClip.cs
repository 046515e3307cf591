/*
 * Hides the parts of grid items that lie well outside a scroll view's clip area, and shows them
 * again when they come near, checking every item each frame. Start finds the panel and its child
 * grid named UIGrid. If no scroll view is found, Start logs the failure and Update does nothing.
 */
using UnityEngine;

public class DSDraggablePanelClip : MonoBehaviour
{
    private UIPanel panel;
    private UIGrid grid;

    private Bounds desireBounds;

    void Start()
    {
        UIScrollView v = NGUITools.FindInParents<UIScrollView>(gameObject);

        if (null != v)
        {
            this.panel = v.panel;
            this.grid = DSUtil.FindChild<UIGrid>(this.panel.gameObject, "UIGrid");
        }
        else
        {
            Log.Critical(Log.Category.GUI, "DSDraggablePanelClip " + this.gameObject.name + " Create Failed");
        }
    }

    void Update()
    {
        if (null != panel)
        {
            // Each grid item must have a border, an icon and a sub-icon group as its first three
            // children, and the group must hold three icons as its first three children; GetChild
            // throws when an index is out of range.
            for (int i = 0; i < grid.transform.childCount; ++i)
            {
                Transform item = grid.transform.GetChild(i);

                Transform border         = item.transform.GetChild(0);
                Transform icon           = item.transform.GetChild(1);
                Transform subIconGroup   = item.transform.GetChild(2);
                Transform gradeIcon      = subIconGroup.transform.GetChild(0);
                Transform rareIcon       = subIconGroup.transform.GetChild(1);
                Transform itemClassTexture       = subIconGroup.transform.GetChild(2);

                desireBounds = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, item);
                
                // The constrain offset is how far the item must move to fit inside the clip, and
                // within one item height counts as near. For example, a 100-unit tall item needing
                // 80 stays shown, while one needing 150 is hidden.
                if (Mathf.Abs(panel.CalculateConstrainOffset(desireBounds.min, desireBounds.max).y) <= desireBounds.size.y)
                {
                    // The border's active state stands for the whole item's state, so SetActive
                    // calls happen only when visibility changes.
                    if (border.gameObject.activeSelf == false)
                    {
                        border.gameObject.SetActive(true);
                        icon.gameObject.SetActive(true);
                        subIconGroup.gameObject.SetActive(true);

                        gradeIcon.gameObject.SetActive(true);
                        rareIcon.gameObject.SetActive(true);
                        itemClassTexture.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (border.gameObject.activeSelf == true)
                    {
                        border.gameObject.SetActive(false);
                        icon.gameObject.SetActive(false);
                        subIconGroup.gameObject.SetActive(false);

                        gradeIcon.gameObject.SetActive(false);
                        rareIcon.gameObject.SetActive(false);
                        itemClassTexture.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
