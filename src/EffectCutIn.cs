/*
 * Shows a cut-in texture at its native pixel size, then scales it uniformly.
 */
using UnityEngine;

public class EffectCutIn : MonoBehaviour
{
	public UITexture m_tex;

	public void SetTexture(Texture texture, float scale)
	{
		m_tex.mainTexture = texture;
		m_tex.MakePixelPerfect();
		m_tex.transform.localScale = new Vector3(scale, scale, scale);
	}
}
