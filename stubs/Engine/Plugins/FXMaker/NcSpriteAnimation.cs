// Stands in for FXMaker's NcSpriteAnimation: keeps its timing; its length is its frame count at its frame rate.
using UnityEngine;

public class NcSpriteAnimation : MonoBehaviour
{
	public float m_fDelayTime;
	public int m_nFrameCount;
	public float m_fFps;

	public float GetDurationTime()
	{
		return m_fFps > 0f ? m_nFrameCount / m_fFps : 0f;
	}
}
