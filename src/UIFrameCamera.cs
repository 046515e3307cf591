/*
 * Sets this camera's viewport rect in both Awake and Start, so any change made between them is
 * overwritten.
 */
using UnityEngine;

public class UIFrameCamera : MonoBehaviour
{
    void Awake()
    {
        Camera camera = GetComponent<Camera>();
        camera.rect = new Rect(0, 0, 2.0f, 2.0f);
    }

    void Start()
    {
        Camera camera = GetComponent<Camera>();
        camera.rect = new Rect(0, 0, 2.0f, 2.0f);
    }
}
