/*
 * Keeps page indicator toggles and the left and right arrows in step with whichever child the
 * centering scroll view has centered. numPages is counted once in Awake. Each frame, the indicator
 * is updated only when the centered object changes.
 */
using UnityEngine;
using System.Collections;

public class UIPageRadio : MonoBehaviour
{
    public UIScrollView draggablePanel;
    public GameObject arrowLeft;
    public GameObject arrowRight;
    public int curPage = 0;

    private UICenterOnChild pageRoot;
    private int numPages = 0;
    public GameObject lastCenter;
    private UIToggle[] checkboxes;

    private void Awake()
    {
        pageRoot = draggablePanel.GetComponentInChildren<UICenterOnChild>();
        numPages = pageRoot.transform.childCount;
        checkboxes = GetComponentsInChildren<UIToggle>();
    }

    private void OnEnable()
    {
        StartCoroutine(InitLater());
    }

    private IEnumerator InitLater()
    {
        yield return new WaitForSeconds(0.1f);
        pageRoot.Recenter();
        // Clearing lastCenter makes the next Update refresh the indicator even if the same page is
        // still centered.
        lastCenter = null;
    }

    private void Update()
    {
        GameObject centeredObject = pageRoot.centeredObject;
        if (lastCenter != centeredObject)
        {
            for (int i = 0; i < numPages; ++i)
            {
                GameObject GO = pageRoot.transform.GetChild(i).gameObject;
                if (GO == centeredObject)
                {
                    curPage = i;
                    // Toggles are matched to pages by index, so toggle i has to belong to child i.
                    checkboxes[i].value = true;
                    arrowLeft.SetActive(i > 0);
                    arrowRight.SetActive(i < numPages - 1);
                    break;
                }
            }
            lastCenter = centeredObject;
        }
    }
}
