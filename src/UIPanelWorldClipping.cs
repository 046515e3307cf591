/*
 * Hides or shows every child of a scroll panel depending on where two marker transforms on the
 * enclosing page sit relative to the panel's clip area. Start finds the PanelClipTop and
 * PanelClipBottom markers and takes half the clip height as the local top and bottom edges. Update
 * converts the markers into panel space each frame.
 */
using UnityEngine;
using System.Collections;

public class UIPanelWorldClipping : MonoBehaviour
{
    public Transform topClip;
    public Transform bottomClip;
    UIPanel panel;
    UIScrollView dp;

    public float topInLocal;
    public float bottomInLocal;
    public float topClipInLocal;
    public float bottomClipInLocal;
    public float topCut;
    public float bottomCut;

    void Awake()
    {
        panel = GetComponent<UIPanel>();
        dp = GetComponent<UIScrollView>();
    }

    void Start()
    {
        UIPage page = gameObject.FindParent<UIPage>();
        topClip = page.gameObject.FindChild("PanelClipTop").transform;
        bottomClip = page.gameObject.FindChild("PanelClipBottom").transform;

        Vector4 r = panel.baseClipRegion;
        // Example: a clip region 400 high gives edges at 200 and -200. Children stay active only
        // while the top marker is at or above 200 and the bottom marker is at or below -200.
        topInLocal = r.w * 0.5f;
        bottomInLocal = -topInLocal;
    }

    void OnEnable()
    {
        StartCoroutine(ResetPositionLater(dp));
    }

    IEnumerator ResetPositionLater(UIScrollView dpanel)
    {
        yield return new WaitForSeconds(0.1f);
        dpanel.ResetPosition();
    }

    void Update()
    {
        if (!topClip || !bottomClip)
            return;

        topClipInLocal = transform.InverseTransformPoint(topClip.position).y;
        bottomClipInLocal = transform.InverseTransformPoint(bottomClip.position).y;

        topCut = 0.0f;
        bottomCut = 0.0f;

        if (topClipInLocal < topInLocal)
        {
            gameObject.SetActiveChildren(false);
        }
        else if (bottomClipInLocal > bottomInLocal)
        {
            gameObject.SetActiveChildren(false);
        }
        else
        {
            gameObject.SetActiveChildren(true);
        }
    }
}
