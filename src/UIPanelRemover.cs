/*
 * When the object starts, destroys the UIPanel on the same GameObject if there is one.
 */
using UnityEngine;

public class UIPanelRemover : MonoBehaviour
{
    private void Start()
    {
        UIPanel p = GetComponent<UIPanel>();
        if (p) Destroy(p);
    }
}
