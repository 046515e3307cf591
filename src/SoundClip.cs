/*
 * Sets up the attached NcAttachSound with delay, clip, fixed priority and pitch and the manager's
 * volume, and destroys this object when the sound's animation state reaches 0.
 */
using UnityEngine;

public class SoundClip : MonoBehaviour {
	public	NcAttachSound	m_sound;
	// Update is called once per frame
	void Update () {
		if( m_sound.GetAnimationState() == 0 )
		{
			Destroy( gameObject );
			return;
		}
	}
	public void SetSound( float delay, AudioClip audioclip ) {
		m_sound.m_fDelayTime	= delay;
		m_sound.m_AudioClip		= audioclip;
		m_sound.m_nPriority		= 128;
		m_sound.m_fVolume		= SoundMgr.Instance.GetSoundVolume();
		m_sound.m_fPitch		= 1.0f;
	}
}
