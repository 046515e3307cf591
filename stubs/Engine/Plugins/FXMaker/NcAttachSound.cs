// Stands in for FXMaker's NcAttachSound: no audio device here, so the sound counts as played once its delay has passed.
using UnityEngine;

public class NcAttachSound : MonoBehaviour
{
	public float m_fDelayTime;
	public AudioClip m_AudioClip;
	public int m_nPriority;
	public float m_fVolume;
	public float m_fPitch;

	float elapsed;

	void Update()
	{
		elapsed += Time.deltaTime;
	}

	public int GetAnimationState()
	{
		return elapsed < m_fDelayTime ? 1 : 0;
	}
}
