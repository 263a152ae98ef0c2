/*
 * Plays background music and one-shot sounds from Resources through two AudioSources on one
 * persistent object, reached through a singleton that reuses a controller already in the scene or
 * creates one. Volumes start from PlayerPrefsManager and are saved back on each change.
 */
using UnityEngine;
using System.Collections;

namespace Rings.Audio
{
	public class AudioController : MonoBehaviour
	{
		private GameObject ThisController;
		private AudioSource AudioMusic;	// BGM用
		private AudioSource AudioSound;	// Sound用

		// Singleton
		private static AudioController instance = null;
		public static AudioController Instance
		{
			get
			{
				if (instance == null)
				{
					// FindObjectOfType is tried first so a controller placed in a scene is reused
					// instead of creating a second one.
					instance = FindObjectOfType (typeof(AudioController)) as AudioController;
				}
				if (instance == null) 
				{
					GameObject audioController = new GameObject ("AudioController");
					// AddComponent runs Awake at once, so the audio sources exist before the
					// instance is returned.
					instance = audioController.AddComponent<AudioController> ();
					DontDestroyOnLoad (audioController);
				}
				return instance;
			}
		}

		/// <summary>
		/// 音樂音量
		/// </summary>
		public float BGMVolume
		{
			set
			{
				// The value is clamped to 0..1 before being stored, so 1.5 becomes 1 and the saved
				// preference matches what the source plays at.
				AudioMusic.volume = Mathf.Clamp01(value);
				PlayerPrefsManager.BGMVolume = AudioMusic.volume;
			}
			get
			{
				return AudioMusic.volume;
			}
		}

		/// <summary>
		/// 音效音量
		/// </summary>
		public float SoundVolume
		{
			set
			{
				AudioSound.volume = Mathf.Clamp01(value);
				PlayerPrefsManager.SoundVolume = AudioSound.volume;
			}
			get
			{
				return AudioSound.volume;
			}
		}

		// 初始
		void Awake()
		{
			ThisController = this.gameObject;
			AudioMusic = ThisController.AddComponent<AudioSource>();
			AudioSound = ThisController.AddComponent<AudioSource>();
			AudioMusic.playOnAwake = false;
			AudioSound.playOnAwake = false;
			AudioMusic.volume = PlayerPrefsManager.BGMVolume;
			AudioSound.volume = PlayerPrefsManager.SoundVolume;
			DontDestroyOnLoad(this.gameObject);
		}

		/// <summary>
		/// 播放音樂：隨時切換
		/// </summary>
		/// <param name="musicName">音樂檔名 </param> 
		/// <param name="isloop">是否重複播</param>		
		public void PlayMusic(MusicName musicName, bool isloop)
		{
			StartCoroutine(DoPlayMusic(musicName, isloop));
		}

		/// <summary>
		/// 播放音樂
		/// </summary>
		/// <param name="musicName"></param>
		/// <param name="isloop"></param>
		/// <returns></returns>
		private IEnumerator DoPlayMusic(MusicName musicName, bool isloop)
		{
			AudioClip clip = Resources.Load("Audio/Music/" + musicName.ToString(), typeof(AudioClip)) as AudioClip;
			// Waiting one frame delays playback to the next frame at the earliest; a missing clip
			// ends the coroutine silently and leaves the current music playing.
			yield return null;
			
			// 找不到Clip
			if (clip == null)
			{
				yield break;
			}else{
				AudioMusic.clip = clip;
				AudioMusic.Play();
				// Loop is set after Play; changing it on a playing source still takes effect.
				AudioMusic.loop = isloop;
			}
		}

		/// <summary>
		/// 播放音效
		/// </summary>
		/// <param name="soundName"></param>
		public void PlaySound(SoundName soundName)
		{
			StartCoroutine(DoPlaySound(soundName));
		}

		private IEnumerator DoPlaySound(SoundName soundName)
		{
			AudioClip clip = Resources.Load("Audio/Sound/" + soundName.ToString(), typeof(AudioClip)) as AudioClip;
			yield return null;
			
			// 找不到Clip
			if (clip == null)
			{
				yield break;
			}else{
				// PlayOneShot lets several sounds overlap on one source without replacing its
				// clip.
				AudioSound.PlayOneShot(clip);
			}
		}

		public void StopMusic()
		{
			AudioMusic.clip = null;
			AudioMusic.Stop();
		}
	}
}
