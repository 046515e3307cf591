/*
 * On each enable, picks one clip at random from the array and, if that slot is set, hands it to
 * the sound manager to play after m_fDelayTime.
 */
using UnityEngine;

public class EffectSound : MonoBehaviour
{
    public float m_fDelayTime;

    public AudioClip[] EffectSoundAudioClip = new AudioClip[1];

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnEnable()
    {

        if (EffectSoundAudioClip.Length > 0)
        {
            int nSoundIndex = Random.Range(0, EffectSoundAudioClip.Length);
            if (EffectSoundAudioClip[nSoundIndex] != null)
                SoundMgr.Instance.AddSound(m_fDelayTime, EffectSoundAudioClip[nSoundIndex]);
        }
    }
}
