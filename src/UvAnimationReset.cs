/*
 * Looks up the sibling UV animation when first needed, then pulls its X and Y offsets back by one
 * whole unit on any frame they pass 1 or -1, keeping them near that range.
 */
using UnityEngine;

public class UvAnimationReset : MonoBehaviour
{
	private NcUvAnimation m_ncuvanimation;

	private void Update()
	{
		if (m_ncuvanimation == null)
		{
			m_ncuvanimation = GetComponent<NcUvAnimation>();
		}
		if (!(m_ncuvanimation == null))
		{
			if (m_ncuvanimation.m_fOffsetX > 1f)
			{
				m_ncuvanimation.m_fOffsetX -= 1f;
			}
			if (m_ncuvanimation.m_fOffsetX < -1f)
			{
				m_ncuvanimation.m_fOffsetX += 1f;
			}
			if (m_ncuvanimation.m_fOffsetY > 1f)
			{
				m_ncuvanimation.m_fOffsetY -= 1f;
			}
			if (m_ncuvanimation.m_fOffsetY < -1f)
			{
				m_ncuvanimation.m_fOffsetY += 1f;
			}
		}
	}
}
