/*
 * Recycles a fixed set of child rows to display a longer list inside an NGUI scroll view. Awake
 * puts the children in order, lays them out one itemSize apart and hooks the panel's clip movement
 * to WrapContent. As the view scrolls, any child that drifts more than half the total span of the
 * children from the view centre jumps to the other end. It moves only if its updater reports data
 * at the new index. Each row's index is its position divided by itemSize, times itemCountPerLine,
 * and that UIRecyclingUpdater fills it.
 */
using System;
using UnityEngine;

/// <summary>
/// http://www.tasharen.com/forum/index.php?topic=5208.0
/// </summary>
public class UIRecyclingContent : MonoBehaviour
{
    /// <summary>
    /// Width of a single item in the grid.
    /// </summary>
    public int itemSize = 100;

    /// <summary>
    /// Number of items per line
    /// </summary>
    public int itemCountPerLine = 1;

    /// <summary>
    /// Set in Awake, along with the panel and scroll view that every other method uses.
    /// </summary>
    private Transform mTrans;
    private UIPanel mPanel;
    private UIScrollView mScroll;

    protected bool mHorizontal;

    /// <summary>
    /// The panel's starting position and clip offset, restored whenever the children are laid out
    /// again.
    /// </summary>
    private Vector3 InitLocalPos;
    private Vector2 InitOffsetPos;
    /// <summary>
    /// The drag effect set in the editor. Only MomentumAndSpring lets WrapContent turn springing on
    /// and off.
    /// </summary>
    private UIScrollView.DragEffect InitDragEffect;

    /// <summary>
    /// Cache the scroll view and its parent.
    /// </summary>
    protected virtual void Awake()
    {
        mTrans = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel.GetComponent<UIScrollView>();
        // Taken before any layout runs, so later resets return the panel to where it started.
        InitLocalPos = mPanel.transform.localPosition;
        InitOffsetPos = mPanel.clipOffset;
        InitDragEffect = mScroll.dragEffect;

        // Sorting must happen before WrapContent, which assumes mChildren is filled and spaced one
        // itemSize apart.
        SortBasedOnScrollMovement();

        WrapContent();

        if (mScroll != null)
        {
            // Every clip movement of the panel now calls WrapContent.
            mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
			mScroll.restrictWithinPanel = false;	// 드래그를 통한 이동시 튕기게 느낌 제거
            // Springing starts switched off. WrapContent turns it back on only when a row is
            // hidden, at an end of the data.
            if (InitDragEffect == UIScrollView.DragEffect.MomentumAndSpring)
            {
                mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
            }
        }
    }

    /// <summary>
    /// Wrap all content, repositioning all children as needed.
    /// </summary>
    protected virtual void OnMove(UIPanel panel)
    {
        WrapContent();
    }

    /// <summary>
    /// Immediately reposition all children, sorting them based on the scroll movement.
    /// </summary>	
    [ContextMenu("Sort Based on Scroll Movement")]
    public void SortBasedOnScrollMovement()
    {
        // If the movement is neither horizontal nor vertical, this returns early, and mChildren
        // and the positions stay as they were.
        if (!CacheScrollView()) return;

        mChildren.Clear();

        for (int i = 0; i < mTrans.childCount; ++i)
        {
            mChildren.Add(mTrans.GetChild(i));
        }

        // Orders the children by their current editor placement, so the first child along the axis
        // receives index 0.
        if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
        else mChildren.Sort(UIGrid.SortVertical);
        ResetChildPositions();
    }

	/// <summary>
	/// Immediately reposition all children, sorting them alphabetically.
	/// </summary>	
	[ContextMenu("Sort Alphabetically")]
	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;

		mChildren.Clear();

		for (int i = 0; i < mTrans.childCount; ++i)
		{
			mChildren.Add(mTrans.GetChild(i));
		}
        mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}

    /// <summary>
    /// Cache the scroll view and return 'false' if the scroll view is not found.
    /// </summary>

    protected bool CacheScrollView()
    {
        // mHorizontal is set here and read by every layout and index step, so the sort methods
        // call this first.
        if (mScroll == null) return false;

        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        else return false;
        // The remaining movement modes make this return false, so recycling is not supported for
        // them.
        return true;
    }

    /// <summary>
    /// Position all child objects and update the scroll view.
    /// </summary>

    private void ResetChildPositions()
    {
        // The spring target is reset too; otherwise an active SpringPanel would pull the panel
        // back to its old place.
        SpringPanel spring = mScroll.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.target = InitLocalPos;
        }
        mPanel.transform.localPosition = InitLocalPos;
        mPanel.clipOffset = InitOffsetPos;

        for (int i = 0; i < mChildren.size; ++i)
        {
            Transform t = mChildren[i];
            // With itemSize 100, the child in slot 3 of a vertical list goes to y = -300, which
            // UpdateItem maps to index 3.
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t);
        }
    }


    /// <summary>
    /// reset contents
    /// </summary>
    public void ResetChild()
    {
        // Rebinds each child at its current position, so a changed data list shows up without
        // moving rows or scrolling.
        for (int i = 0; i < mChildren.size; ++i)
        {
            Transform t = mChildren[i];
            UpdateItem(t);
        }
    }

    /// <summary>
    /// Wrap all content, repositioning all children as needed.
    /// </summary>

    public void WrapContent()
    {
        // Half of the span covered by all children. With itemSize 100 and 6 children this is 300,
        // so a child that jumps moves 600.
        float extents = itemSize * mChildren.size * 0.5f;
        Vector3[] corners = mPanel.worldCorners;

        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }
        // The midpoint of corners 0 and 2, in this object's local space, is the centre of the
        // visible clip area.
        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);

        bool allWithinRange = true;
        if (mHorizontal)
        {
            for (int i = 0; i < mChildren.size; ++i)
            {
                Transform t = mChildren[i];
                // A negative distance means the child is left of centre. Past -extents it jumps
                // right by the full span.
                float distance = t.localPosition.x - center.x;
                if (distance < -extents)
                {
                    Vector3 v = t.localPosition;
                    v += new Vector3(extents * 2, 0f, 0f);

                    // If there is no data at the new index, the child stays where it is and is not
                    // rebound.
                    if (IsExistenceContent(t, v))
                    {
                        t.localPosition = v;
                        UpdateItem(t);
                    }
					
                }
                else if (distance > extents)
                {
                    Vector3 v = t.localPosition;
                    v -= new Vector3(extents * 2, 0f, 0f);

                    if (IsExistenceContent(t, v))
                    {
                        t.localPosition = v;
                        UpdateItem(t);
                    }
                }

                // A hidden row means the data ends within the child set, so springing is needed to
                // stop at that end.
                if (t.gameObject.activeSelf == false)
                {
                    allWithinRange = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < mChildren.size; ++i)
            {
                Transform t = mChildren[i];
                // Along y, a child far below the centre (distance < -extents) jumps up, and one
                // far above jumps down.
                float distance = t.localPosition.y - center.y;
                if (distance < -extents)
                {
                    Vector3 v = t.localPosition;
                    v += new Vector3(0f, extents * 2, 0f);

                    if (IsExistenceContent(t, v))
                    {
                        t.localPosition = v;
                        UpdateItem(t);
                    }
                }
                else if (distance > extents)
                {
                    Vector3 v = t.localPosition;
                    v -= new Vector3(0f, extents * 2, 0f);

                    if (IsExistenceContent(t, v))
                    {
                        t.localPosition = v;
                        UpdateItem(t);
                    }
                }

                if (t.gameObject.activeSelf == false)
                {
                    allWithinRange = false;
                }
            }
        }

        // Scrolling is held back only when a hidden row shows the list edge. Otherwise it stays
        // free, so rows keep wrapping.
        if (InitDragEffect == UIScrollView.DragEffect.MomentumAndSpring)
        {
            if (allWithinRange == true)
            {
                mScroll.dragEffect = UIScrollView.DragEffect.Momentum;
				mScroll.restrictWithinPanel = false;
            }
            else
            {
                mScroll.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
				mScroll.restrictWithinPanel = true;
            }
        }
    }

    private bool IsExistenceContent(Transform item, Vector3 p_pos)
    {
        int realIndex = 0;
        if (this.mHorizontal == true)
        {
            // Positions are rounded to the nearest slot. For example, x = 298 with itemSize 100
            // gives index 3.
            realIndex = UnityEngine.Mathf.RoundToInt(p_pos.x / itemSize);
        }
        else
        {
            realIndex = UnityEngine.Mathf.RoundToInt(-p_pos.y / itemSize);
        }

        UIRecyclingUpdater updater = item.gameObject.GetComponent<UIRecyclingUpdater>();
        // Every child must carry a UIRecyclingUpdater; the slot index is multiplied by
        // itemCountPerLine to get the first data index of that line.
        return updater.IsExistenceContent(realIndex * itemCountPerLine);
    }

    protected virtual void UpdateItem(Transform item)
    {
        int realIndex = 0;
        if (this.mHorizontal == true)
        {
            realIndex = UnityEngine.Mathf.RoundToInt(item.localPosition.x / itemSize);
        }
        else
        {
            realIndex = UnityEngine.Mathf.RoundToInt(-item.localPosition.y / itemSize);
        }

        UIRecyclingUpdater updater = item.gameObject.GetComponent<UIRecyclingUpdater>();
        // Uses the same index rule as IsExistenceContent, applied to the child's current position.
        updater.UpdateWrapContent(realIndex * itemCountPerLine);
    }

    /// <summary>
    /// Filled only by the sort methods; it stays empty if CacheScrollView fails, and then wrapping
    /// and resets touch no child.
    /// </summary>
    BetterList<Transform> mChildren = new BetterList<Transform>();
}
