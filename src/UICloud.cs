/*
 * Animates a drifting cloud on a 1024 by 1024 area. SetCloud picks a random texture, speed, curve
 * animation duration and start position. Update moves the cloud each frame and wraps it to the
 * opposite edge once it has fully left the area.
 */
using UnityEngine;

public class UICloud : MonoBehaviour
{
    public UITexture m_texture;
    public NcCurveAnimation m_curveanimation;
    Vector3 m_speed;

    public void SetCloud()
    {
        // The integer Random.Range excludes its upper bound, so the suffix is 1, 2 or 3.
        m_texture.mainTexture = Resources.Load("UI/Texture/img_worldmap_cloud_00"+Random.Range(1,4)) as Texture;
        m_texture.MakePixelPerfect();

        float angle = (Mathf.PI)/3f; // 60도
        // The direction is (sin 60°, cos 60°), about (0.87, 0.5), so clouds drift right and up at
        // 100 to 200 units per second; before SetCloud is called the speed is zero.
        m_speed = new Vector3(Mathf.Sin(angle),Mathf.Cos(angle),0f) * Random.Range(100f,200f);
        m_curveanimation.m_fDurationTime = Random.Range(3f,7f);

        this.transform.localPosition = new Vector3(Random.Range(0f,1024f),Random.Range(0f,1024f));
    }
    void Update()
    {
        var v = this.transform.localPosition;
        v += m_speed * Time.deltaTime;

        // A cloud wraps only after it is fully past an edge, that is, half its width beyond it.
        // Width and height halves use integer division.
        if(v.x > 1024f + m_texture.width/2) 
        {
            v.x = -m_texture.width/2;
        }

        if(v.x < -m_texture.width/2) 
        {
            v.x = 1024f + m_texture.width/2;
        }

        if(v.y > 1024f + m_texture.height/2) 
        {
            v.y = -m_texture.height/2;
        }

        if(v.y < -m_texture.height/2) 
        {
            v.y = 1024f + m_texture.height/2;
        }


        this.transform.localPosition = v;
    }
}
