/*
 * Shows a turn banner. SetMode loads the texture for the chosen mode and resets scale and alpha.
 * Update collapses the banner only while the mode is disappear. EndCounter moves an enemy counter
 * on to the player turn and hides a player counter.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DarkTonic.MasterAudio;

public class UITurn : MonoBehaviour
{
    public UITexture m_texture;
    UITurnMode m_mode = UITurnMode.disappear;

    // Update is called once per frame
    void Update()
    {
        Vector3 scale = transform.localScale;
        // Shrinks at 10 units per second, so a full-size banner collapses in about a tenth of a
        // second.
        if (m_mode == UITurnMode.disappear && 0 < scale.y)
        {
            scale.y -= Time.deltaTime * 10f;
            // Once the scale would reach zero, the last positive scale is kept and the banner is
            // hidden by alpha instead.
            if (scale.y <= 0f)
            {
                m_texture.alpha = 0f;
            }
            else
            {
                transform.localScale = scale;
            }
        }
    }

	public void SetMode( UITurnMode mode )
	{
        // Repeating the current mode does nothing, so the texture is not reloaded and the scale is
        // not reset.
        if (mode == m_mode)
            return;

		// Invisible is stored as disappear and hidden at once, so Update does no shrinking.
		if( mode == UITurnMode.invisible ) 
		{
            m_mode = UITurnMode.disappear;
            m_texture.alpha = 0f;
		}
		else {
            m_mode = mode;

            if (mode == UITurnMode.playerturn)
            {
                m_texture.mainTexture = Resources.Load("UI/Texture/img_player_turn") as Texture2D;
            }
            else if (mode == UITurnMode.enemycounter)
            {
                m_texture.mainTexture = Resources.Load("UI/Texture/img_text_monstercounter_001") as Texture2D;
            }
            else if (mode == UITurnMode.playercounter)
            {
                m_texture.mainTexture = Resources.Load("UI/Texture/img_text_playercounter_001") as Texture2D;
            }
            else if (mode == UITurnMode.playerchain)
            {
                m_texture.mainTexture = Resources.Load("UI/Texture/img_text_playerchain_001") as Texture2D;
            }

            m_texture.MakePixelPerfect();
            // Passing disappear directly ends here with full scale and alpha, which starts the
            // collapse of the current texture.
            transform.localScale = Vector3.one;
            m_texture.alpha = 1f;
        }
	}

	public void EndCounter()
	{
		if (m_mode == UITurnMode.enemycounter)
		{
            SetMode(UITurnMode.playerturn);
		}
		else if(m_mode == UITurnMode.playercounter)
		{
            SetMode(UITurnMode.invisible);
        }
    }
}
