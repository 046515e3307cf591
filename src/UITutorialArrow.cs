/*
 * Points a tutorial arrow and a finger animation in one input direction, or hides the whole object
 * when the direction is None. Each call resets the finger and disables every curve, then enables
 * only the curve whose index matches the direction, so one motion plays at a time.
 */
using UnityEngine;

public class UITutorialArrow : MonoBehaviour {
    public NcCurveAnimation m_finger;
    public GameObject m_arrow;

    public void SetArrow(InputDirection dir) {
        // These defaults are no rotation, the origin and an unflipped scale. The None case keeps
        // them, so the arrow transform is still reset before the object is hidden.
        float angle = 0;
        Vector3 pos = Vector3.zero;
        Vector3 scale = Vector3.one;
        m_finger.ResetAnimation();
        m_finger.transform.localPosition = Vector3.zero;
        // Clearing every curve first stops a curve that an earlier call enabled from playing
        // alongside the new one.
        foreach (NcCurveAnimation.NcInfoCurve curve in m_finger.m_CurveInfoList) {
            curve.m_bEnabled = false;
        }
        switch (dir) {
            case InputDirection.LEFT:
                pos.x = -150;
                pos.y = 0;
                // LEFT mirrors the arrow with a negative X scale, while UP and DOWN rotate it by
                // 90 and 270 degrees.
                scale.x = -1;
                m_finger.m_CurveInfoList[0].m_bEnabled = true;
                gameObject.SetActive(true);
                break;
            case InputDirection.RIGHT:
                pos.x = 150;
                pos.y = 0;
                m_finger.m_CurveInfoList[1].m_bEnabled = true;
                gameObject.SetActive(true);
                break;
            case InputDirection.UP:
                pos.x = 0;
                pos.y = 150;
                angle = 90;
                m_finger.m_CurveInfoList[2].m_bEnabled = true;
                gameObject.SetActive(true);
                break;
            case InputDirection.DOWN:
                pos.x = 0;
                pos.y = -150;
                angle = 270;
                m_finger.m_CurveInfoList[3].m_bEnabled = true;
                gameObject.SetActive(true);
                break;
            case InputDirection.None:
                gameObject.SetActive(false);
                break;
        }
        m_arrow.transform.localPosition = pos;
        m_arrow.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, angle);
        m_arrow.transform.localScale = scale;
    }
}
