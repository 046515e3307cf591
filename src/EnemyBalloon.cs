/*
 * Speech balloon that counts m_time down each frame and destroys itself once it reaches zero or
 * below, so EffectLayer closes one by setting m_time to 0.
 */
using UnityEngine;

public class EnemyBalloon : MonoBehaviour 
{
	public UISprite		m_balloon;
	public UILabel		m_text;
    public float        m_time = 0;

    public int m_index {
        get;
        set;
    }

    void Update()
    {
        if(m_time > 0){
            m_time -= Time.deltaTime;
        }
        else{
            Destroy(gameObject);
        }
    }

    public void SetText(int index, string str, float time)
    {
        m_index = index;
        m_text.text = str;
        
        // Auto battle forces a one-second display whatever time is passed.
        if(DungeonManager.Instance.IsAuto)
        {
            m_time = 1.0f;
        }
        else{
            m_time = time;
        }

        m_balloon.width = 160;
		m_balloon.height = 66 + m_text.height;
    }

    /// <summary>
    /// Always true, so balloons never hold up EffectLayer.IsReady.
    /// </summary>
    public bool IsReady
    {
        get{
            return true;
        }
    }
}
