/*
 * Scales this object's local position and scale by GameResolution's X and Y ratios once the
 * resolution is ready. If it is not ready at Start, a coroutine polls every 0.1 s and applies the
 * scaling as soon as it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIRatio : MonoBehaviour
{
    Camera uiCamera;

    void Start()
    {
        // Camera 설정
        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }

        bool IsCompleteResolution = GameResolution.self.CompleteResolution;
        if (IsCompleteResolution == false)
        {
            StartCoroutine(UpdaetResolution());
        }
        else
        {
            // UpdateRect multiplies the current values, so it must run only once. A second call
            // would scale again, for example 100 × 1.5 × 1.5 = 225.
            UpdateRect();
        }
    }

    void Update()
    {}

    

    /// <summary>
    /// The loop ends on the same poll that applies UpdateRect, so the scaling happens exactly once.
    /// </summary>
    IEnumerator UpdaetResolution()
    {
        bool IsCompleteResolution = false;
        do
        {
            yield return new WaitForSeconds(0.1f);
            IsCompleteResolution = GameResolution.self.CompleteResolution;
            if (IsCompleteResolution == true)
            {
                UpdateRect();
            }
        }
        while (IsCompleteResolution == false);
    }

    void UpdateRect()
    {
        // position 조정
        Vector3 p_position = gameObject.transform.localPosition;
        // A ratio of 1.5 turns an x of 100 into 150. The z axis is left unchanged.
        p_position.x *= GameResolution.self.RatioResolutionX;
        p_position.y *= GameResolution.self.RatioResolutionY;
        gameObject.transform.localPosition = p_position;

        // scale 조정
        Vector3 p_scale = gameObject.transform.localScale;
        p_scale.x *= GameResolution.self.RatioResolutionX;
        p_scale.y *= GameResolution.self.RatioResolutionY;
        gameObject.transform.localScale = p_scale;
    }
}
