/*
 * Shows one texture on two UITexture widgets, sizing both to the texture's native pixel
 * dimensions.
 */
using UnityEngine;

public class EnemySkillFX : MonoBehaviour
{
	public UITexture m_tex1;
	public UITexture m_tex2;

	public EnemySkillFX()
	{

	}

	public void SetTexture( Texture texture )
	{
		m_tex1.mainTexture = texture;
		m_tex2.mainTexture = texture;

		// Runs after assignment so sizing uses the new texture.
		m_tex1.MakePixelPerfect();
		m_tex2.MakePixelPerfect();
	}
}
