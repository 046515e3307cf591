/*
 * Plays background music and one-shot sounds through a single instance that is registered in
 * Awake. Music uses a looping AudioSource that is filled asynchronously by ResourceMgr.LoadData
 * and started in PlayBGMCallBack. Each one-shot clip, whether it comes from Resources, ResourceMgr
 * or a voice bundle, is played by instantiating the "FX/soundclip" prefab under this object. Voice
 * lines chosen by PlayVoice must first pass a random chance check, and then a random numbered
 * variant is taken from the voice bundle, with each base name's variant list cached in a
 * VoiceFileList. Global pause and volume go through AudioListener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SoundMgr : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so Instance is null until this component has awoken, and a later SoundMgr
	/// replaces the earlier one.
	/// </summary>
	static SoundMgr	m_Instance = null;

	public static SoundMgr	Instance	{
		get {
			return m_Instance;
		}
	}

	AudioSource	BGM = null;
	/// <summary>
	/// One-shot sounds do not play on this source, so IsPlaySound reports only on this source and
	/// not on clips spawned by AddSound.
	/// </summary>
	AudioSource GUIEffect = null;
	
	/// <summary>
	/// Holds the last value passed to SetEffectSoundVolume and is read back by GetSoundVolume.
	/// </summary>
	float m_soundvol = 0.0f;

	/// <summary>
	/// True only while this class holds a pause it made itself, so resuming never lifts a pause set
	/// elsewhere, such as by StopAllSound(true).
	/// </summary>
	bool m_SystemPaused = false;

	[Range(0.0f, 1.0f)]
	public float volume = 1.0f;	// 볼륨
	
	[Range(0.0f, 2.0f)]
	public float pitch = 1.0f;		// 피치

	Dictionary<string, VoiceFileList>	m_voicefilemap = new Dictionary<string, VoiceFileList>();

	void Awake()
	{
		m_Instance = this;

		GUIEffect = gameObject.AddComponent("AudioSource") as AudioSource;
		BGM = gameObject.AddComponent("AudioSource") as AudioSource;

		// The music starts at 0.75 volume until SetBGMVolume changes it.
		BGM.volume = 0.75f;
	}
	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}

	void OnApplicationPause(bool p_IsPause)
	{
		if (p_IsPause) {
			if (!AudioListener.pause) {
				AudioListener.pause = true;
				m_SystemPaused = true;
			}
		} else if (m_SystemPaused) {
			AudioListener.pause = false;
			m_SystemPaused = false;
		}
	}

	public string GetBGM()
	{			
		if (BGM.clip == null) {
			return null;
		}
		return BGM.clip.name;
	}
	
	/// <summary>
	/// Returns early when the requested track is already playing, and replays a loaded but stopped
	/// track without loading it again. Otherwise it stops the current track and loads the new one
	/// asynchronously; PlayBGMCallBack starts it.
	/// </summary>
	public void PlayBGM(string p_BGMName)
	{		
		if (BGM.isPlaying && BGM.clip.name == p_BGMName) {
			return;
		}

		if (BGM.clip != null && BGM.clip.name == p_BGMName) {				
			BGM.Play();		
			return;
		}
		
		if (BGM.clip != null) {
			BGM.Stop();
		}

		StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.BGM,p_BGMName,PlayBGMCallBack));
	}

	/// <summary>
	/// Anything that is not an AudioClip, including null, leaves BGM with no clip and silent.
	/// </summary>
	void PlayBGMCallBack(object p_AudioClip)
	{
		if (BGM.clip != null) {
			BGM.Stop();
		}
		
		BGM.clip = p_AudioClip as AudioClip;
		
		if (BGM.clip == null) {
			return;
		}

		BGM.Play();
		// Setting loop after Play still applies to the current playback, so the track repeats.
		BGM.loop = true;
	}
	
	public void StopBGM()
	{
		BGM.Stop();
	}

	public void StopAllSound(bool p_bStop)
	{
		// Pauses or resumes every source at once through the listener.
		AudioListener.pause = p_bStop;
	}

	public void SetVolume(float p_Volume)
	{
		// The value is clamped into 0..1, so 1.5 becomes 1.
		p_Volume = Mathf.Clamp01(p_Volume);
		AudioListener.volume = p_Volume;
	}
	
	public void SetBGMVolume(float vol)
	{
		// Unlike SetVolume, this value is not clamped.
		BGM.volume = vol;
	}
	
	public void SetEffectSoundVolume(float vol)
	{
		GUIEffect.volume = vol;
		m_soundvol =vol;
	}
	
	public float GetSoundVolume()
	{
		return m_soundvol;
	}

	public void PlayGUISound(string p_GUISoundName)
	{
		// A clip missing from "Sound/UIEffect/" is ignored without a sound.
		AudioClip gui = Resources.Load("Sound/UIEffect/" + p_GUISoundName) as AudioClip;
		if (gui == null)
		{
			return;
		}

		AddSound(0.0f,gui);
	}

	public void PlayEffectSound(string p_EffectSoundName)
	{
		AudioClip gui = ResourceMgr.Instance.LoadData(p_EffectSoundName,ResourceType.EFFECT) as AudioClip;
		if (gui == null)
		{
			return;
		}		

		AddSound(0.0f,gui);
	}

	public void PlaySound(string path)
	{
		// Paths containing "SOUND/EFFECT/" are routed through ResourceMgr with that prefix
		// removed, so "SOUND/EFFECT/boom" plays effect "boom"; every other path is loaded from
		// Resources. The check is case-sensitive.
		if (path.Contains("SOUND/EFFECT/")) {

			path = path.Replace("SOUND/EFFECT/",string.Empty);

			PlayEffectSound(path);
			return;
		}

		AudioClip gui = Resources.Load(path) as AudioClip;
		if (gui == null)
		{
			return;
		}
		
		AddSound(0.0f,gui);
	}

	public bool IsPlaySound()
	{
		return GUIEffect.isPlaying;
	}
	
	/// <summary>
	/// Each call spawns a new copy of the "FX/soundclip" prefab, parented here at the local origin,
	/// and hands it the clip and delay. Nothing happens if the prefab cannot be loaded.
	/// </summary>
	public void AddSound(float delay, AudioClip audioclip)
	{
		GameObject temp = Resources.Load("FX/soundclip") as GameObject;
		
		if (temp)
		{
			temp = Instantiate(temp) as GameObject;
			temp.GetComponent<SoundClip>().SetSound(delay,audioclip);
			temp.transform.parent = gameObject.transform;
			temp.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// The rate is out of 100000: Range(0, 100000) yields 0..99999, so a rate of 25000 plays about
	/// a quarter of the time, 0 never plays, and 100000 or more always plays.
	/// </summary>
	public void AddVoice(string basefilename, int rate)
	{
		if (UnityEngine.Random.Range(0,100000) < rate) {
			StartCoroutine(AddVoice(basefilename));
		}
	}

	/// <summary>
	/// The first request for a base name waits for the voice bundle, calling RequestBundle again
	/// until GetBundleData returns one, and caches that name's variant list. Later requests go
	/// straight to picking a random variant, which is loaded asynchronously and played by
	/// AddVoiceCallBack.
	/// </summary>
	IEnumerator AddVoice(string basefilename)
	{
		if (!m_voicefilemap.ContainsKey(basefilename)) {

			VoiceFileList voicefilelist = new VoiceFileList();

			yield return StartCoroutine(ResourceMgr.Instance.RequestBundle(ResourceType.VOICE));
			AssetBundle VoiceBundle = ResourceMgr.Instance.GetBundleData(ResourceType.VOICE);
			
			while (VoiceBundle == null)
			{
				yield return StartCoroutine(ResourceMgr.Instance.RequestBundle(ResourceType.VOICE));
				VoiceBundle = ResourceMgr.Instance.GetBundleData(ResourceType.VOICE);
			}			

			voicefilelist.Set(basefilename,VoiceBundle);

			// Checked again because another coroutine for the same name may have filled the entry
			// while this one waited on the bundle; a second Add of the key would throw.
			if (!m_voicefilemap.ContainsKey(basefilename)) {
				m_voicefilemap.Add(basefilename,voicefilelist);
			}
		}
		
		VoiceFileList filelist = m_voicefilemap[basefilename];

		if (filelist != null) {
			string filename = filelist.Get();

			if (filename != "0") {
				StartCoroutine(ResourceMgr.Instance.LoadData(ResourceType.VOICE,filename, AddVoiceCallBack));
			}
		}
	}

	void AddVoiceCallBack(object p_AudioClip)
	{
		AddSound(0.0f, p_AudioClip as AudioClip);
	}


	/// <summary>
	/// Maps each VoiceType to the matching base file name and rate on voiceset; a type with no case
	/// plays nothing. Numbered types index the arrays from 0, so TrapHit2 uses TRAPHIT_[1].
	/// </summary>
	public void PlayVoice(Voice_Set_Data voiceset,VoiceType type)
	{		
		if (voiceset == null)
			return;

		switch (type) {
		case VoiceType.Incoming:		AddVoice(voiceset.INCOMING,(int)voiceset.INCOMING_RATE);								break;
		case VoiceType.Skip:			AddVoice(voiceset.SKIP,(int)voiceset.SKIP_RATE);										break;
		case VoiceType.RecallTown1:		AddVoice(voiceset.RECALLTOWN_[0],(int)voiceset.RECALLTOWN_01_RATE);						break;
		case VoiceType.RecallTown2:		AddVoice(voiceset.RECALLTOWN_[1],(int)voiceset.RECALLTOWN_02_RATE);						break;
		case VoiceType.NormalHit:		AddVoice(voiceset.NORMALHIT,(int)voiceset.NORMALHIT_RATE);								break;
		case VoiceType.CriticalHit:		AddVoice(voiceset.CRITICALHIT,(int)voiceset.CRITICALHIT_RATE);							break;
		case VoiceType.MaxHit:			AddVoice(voiceset.MAXHIT,(int)voiceset.MAXHIT_RATE);									break;
		case VoiceType.TrapHit:			AddVoice(voiceset.TRAPHIT,(int)voiceset.TRAPHIT_RATE);									break;
		case VoiceType.TrapHit1:		AddVoice(voiceset.TRAPHIT_[0],(int)voiceset.TRAPHIT_01_RATE);							break;
		case VoiceType.TrapHit2:		AddVoice(voiceset.TRAPHIT_[1],(int)voiceset.TRAPHIT_02_RATE);							break;
		case VoiceType.TrapHit3:		AddVoice(voiceset.TRAPHIT_[2],(int)voiceset.TRAPHIT_03_RATE);							break;
		case VoiceType.DotHit:			AddVoice(voiceset.DOTHIT,(int)voiceset.DOTHIT_RATE);									break;	
		case VoiceType.NormalAttack:	AddVoice(voiceset.NORMALATTACK,(int)voiceset.NORMALATTACK_RATE);						break;				
		case VoiceType.CriticalAttack:	AddVoice(voiceset.CRITICALATTACK,(int)voiceset.CRITICALATTACK_RATE);					break;
		case VoiceType.Evade:			AddVoice(voiceset.EVADE,(int)voiceset.EVADE_RATE);										break;
		case VoiceType.Guard:			AddVoice(voiceset.GUARD,(int)voiceset.GUARD_RATE);										break;
		case VoiceType.EvadeTrap1:		AddVoice(voiceset.EVADETRAP_[0],(int)voiceset.EVADETRAP_01_RATE);						break;
		case VoiceType.EvadeTrap2:		AddVoice(voiceset.EVADETRAP_[1],(int)voiceset.EVADETRAP_02_RATE);						break;
		case VoiceType.EvadeTrap3:		AddVoice(voiceset.EVADETRAP_[2],(int)voiceset.EVADETRAP_03_RATE);						break;
		case VoiceType.Death:			AddVoice(voiceset.DEATH,(int)voiceset.DEATH_RATE);										break;
		case VoiceType.CriticalDeath:	AddVoice(voiceset.CRITICALDEATH,(int)voiceset.CRITICALDEATH_RATE);						break;
		case VoiceType.GameOver:		AddVoice(voiceset.GAMEOVER,(int)voiceset.GAMEOVER_RATE);								break;
		case VoiceType.Shrine:			AddVoice(voiceset.SHRINE,(int)voiceset.SHRINE_RATE);									break;
		case VoiceType.BattleWin:		AddVoice(voiceset.BATTLEWIN,(int)voiceset.BATTLEWIN_RATE);								break;
		case VoiceType.BattleLost:		AddVoice(voiceset.BATTLELOSE,(int)voiceset.BATTLELOSE_RATE);							break;
		case VoiceType.OpenBox:			AddVoice(voiceset.OPENBOX,(int)voiceset.OPENBOX_RATE);									break;
		case VoiceType.GainReward:		AddVoice(voiceset.GAINREWARD,(int)voiceset.GAINREWARD_RATE);							break;
		case VoiceType.LevelUp:			AddVoice(voiceset.LEVELUP,(int)voiceset.LEVELUP_RATE);									break;
		case VoiceType.RefineResult1:	AddVoice(voiceset.REFINERESULT_[0],(int)voiceset.REFINERESULT_01_RATE);					break;
		case VoiceType.RefineResult2:	AddVoice(voiceset.REFINERESULT_[1],(int)voiceset.REFINERESULT_02_RATE);					break;
		case VoiceType.RefineResult3:	AddVoice(voiceset.REFINERESULT_[2],(int)voiceset.REFINERESULT_03_RATE);					break;
		case VoiceType.GrowupResult1:	AddVoice(voiceset.GROWUPRESULT_[0],(int)voiceset.GROWUPRESULT_01_RATE);					break;
		case VoiceType.GrowupResult2:	AddVoice(voiceset.GROWUPRESULT_[1],(int)voiceset.GROWUPRESULT_02_RATE);					break;
		case VoiceType.GrowupResult3:	AddVoice(voiceset.GROWUPRESULT_[2],(int)voiceset.GROWUPRESULT_03_RATE);					break;
		case VoiceType.EnterStage:		AddVoice(voiceset.ENTERSTAGE,(int)voiceset.ENTERSTAGE_RATE);							break;
		case VoiceType.SpotClear:		AddVoice(voiceset.SPOTCLEAR,(int)voiceset.SPOTCLEAR_RATE);								break;
		case VoiceType.PetSelect:		AddVoice(voiceset.PETSELECT,(int)voiceset.PETSELECT_RATE);								break;			
		case VoiceType.AttackSkill:		AddVoice(voiceset.ATTACKSKILL,(int)voiceset.ATTACKSKILL_RATE);							break;
		case VoiceType.BuffSkill:		AddVoice(voiceset.BUFFSKILL,(int)voiceset.BUFFSKILL_RATE);								break;
		case VoiceType.FriendAttackSkill:	AddVoice(voiceset.FRIEND_ATTACKSKILL,(int)voiceset.FRIEND_ATTACKSKILL_RATE);		break;
		case VoiceType.FriendBuffSkill:	AddVoice(voiceset.FRIEND_BUFFSKILL,(int)voiceset.FRIEND_BUFFSKILL_RATE);				break;
		}
	}
}
	
/// <summary>
/// Lists the numbered variants of one voice line found in a bundle and picks one of them at random.
/// </summary>
public class VoiceFileList
{
	List<string>	m_filelist = new List<string>();

	public VoiceFileList()
	{
	}

	/// <summary>
	/// Probes base_01, base_02 and so on, and stops at the first name the bundle lacks, so a gap
	/// ends the list: with _01, _02 and _04 present, only the first two are kept. The list stays
	/// empty when _01 is missing.
	/// </summary>
	public void Set(string basefilename, AssetBundle p_VoiceBundle)
	{
		int cnt = 1;
		string filename = basefilename + "_0" + cnt;
		bool isexist = p_VoiceBundle.Contains(filename);

		while (isexist) {
			m_filelist.Add(filename);
			cnt++;
			filename = basefilename + "_0" + cnt;
			isexist = p_VoiceBundle.Contains(filename);
		}
	}

	public string Get()
	{
		if (m_filelist.Count > 0) {

			// The int overload excludes the upper bound, so any index from 0 to Count - 1 can be
			// picked.
			int index = UnityEngine.Random.Range(0, m_filelist.Count);

			return m_filelist[index];
		}

		// An empty string is returned when no variants were found.
		return string.Empty;
	}
};
