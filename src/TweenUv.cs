/*
 * Scrolls the UV rectangle of the UITexture on this object by xspeed and yspeed per second, scaled
 * by frame time.
 */
using UnityEngine;

public class TweenUv : MonoBehaviour
{
    public float xspeed, yspeed;
    UITexture m_texture;

    void Awake()
    {
        m_texture = GetComponent<UITexture>();
    }

    void Update()
    {
        if (m_texture != null)
        {
            Rect uv = m_texture.uvRect;

            uv.x += xspeed * Time.deltaTime;
            uv.y += yspeed * Time.deltaTime;

            m_texture.uvRect = uv;
        }
    }
}
