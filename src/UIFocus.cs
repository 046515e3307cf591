/*
 * Makes this object the selected UI object whenever it is enabled.
 */
using UnityEngine;

public class UIFocus : MonoBehaviour
{
    void OnEnable()
    {
        UICamera.selectedObject = null;
        UICamera.selectedObject = gameObject;
    }
}
