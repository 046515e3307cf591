/*
 * Each time the object is enabled, sets every AudioSource on it to SoundMgr's current volume.
 */
using UnityEngine;

public class EffectSoundVolume : MonoBehaviour 
{
	void OnEnable()
    {
        AudioSource[] sources = gameObject.GetComponents<AudioSource>();
        foreach(var source in sources)
        {
            source.volume = SoundMgr.Instance.GetSoundVolume();
        }
    }
}
