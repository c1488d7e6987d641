/*
 * Keeps one persistent pair of audio sources, one looping for music and one for effects, behind
 * static calls. The first instance to wake becomes the shared one and survives scene loads. Every
 * static call checks for it first, logging a warning and doing nothing when none exists.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	
	public AudioClip[] musicClips;
	public AudioClip[] soundClips;
	
	private static AudioController _instance;
	
	private AudioSource _music;
	private AudioSource _sound;
	
	void Awake () {
		
		// The first scene's instance lives on; another one destroys itself.
		if(_instance != null){
			Destroy(gameObject);
			return;
		}
		
		_instance = this;
		DontDestroyOnLoad(gameObject);
		
		_music = gameObject.AddComponent<AudioSource>();
		_music.loop = true;
		_sound = gameObject.AddComponent<AudioSource>();
	}
	
	private static bool hasInstance () {
		if(_instance == null)
			Debug.LogWarning("AudioController: no instance");
		return _instance != null;
	}
	
	/// <summary>
	/// Index is a position in soundClips, e.g. AudioClipRef.btnClick.
	/// </summary>
	public static void PlayOneShot (int index) {
		if(hasInstance())
			_instance._sound.PlayOneShot(_instance.soundClips[index]);
	}
	
	public static void PlayOneShot (string clipName) {
		if(!hasInstance())
			return;
		// Linear search; the first clip with that exact name is played.
		foreach(AudioClip clip in _instance.soundClips){
			if(clip.name == clipName){
				_instance._sound.PlayOneShot(clip);
				return;
			}
		}
		Debug.LogWarning("AudioController: no sound named " + clipName);
	}
	
	public static void PlayMusic (int index) {
		if(!hasInstance())
			return;
		// Replaces the current track and starts it from the beginning, looping.
		_instance._music.clip = _instance.musicClips[index];
		_instance._music.Play();
	}
	
	public static void StopMusic () {
		if(hasInstance())
			_instance._music.Stop();
	}
	
	public static void SetSoundVolume (float volume) {
		if(hasInstance())
			_instance._sound.volume = volume;
	}
	
	public static void PauseSoundEff () {
		if(hasInstance())
			_instance._sound.Pause();
	}
	
	public static void PlaySoundEff () {
		if(hasInstance())
			_instance._sound.Play();
	}
	
	public static void StopSoundEff () {
		if(hasInstance())
			_instance._sound.Stop();
	}
}
