/*
 * Shows a turn number as a single digit sprite, capping values at nine, and holds an enlargeable
 * scale.
 */
using UnityEngine;

public class EnemyTurnUI : MonoBehaviour
{
    public UISprite m_num;
    public float m_scale = 1f;
    
    public void SetNumber(int num)
    {
        if (num > 9)
        {
            num = 9;
        }
        m_num.spriteName = "font_num04_" + num;
    }

    public void Enlarge()
    {
        m_scale = 1.5f;
    }
}
