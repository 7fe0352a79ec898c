using UnityEngine;

/// <summary>
/// Plays sound effects at the SFX volume that the settings screen sets. The volume, from 0 to 1,
/// is kept in PlayerPrefs; at 0 nothing plays. One-shots play the clip in data at data.pos.
/// </summary>
public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// The next one-shot: callers set clip and pos, then call PlayOneShot.
	/// </summary>
	public class SoundData
	{
		public AudioClip clip;
		public Vector3 pos;
	}

	public static SoundData data = new SoundData();

	public const string SFX_VOLUME_KEY = "SFXVolume";

	/// <summary>
	/// -1 until first read from PlayerPrefs.
	/// </summary>
	static float sfxVolume = -1f;

	AudioSource source;

	static SoundManager instance
	{
		get
		{
			return SelfInstantiatingSingleton<SoundManager>.instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
	}

	public static float GetSFXVolume()
	{
		if (sfxVolume < 0f)
		{
			sfxVolume = PlayerPrefs.GetFloat(SFX_VOLUME_KEY, 1f);
		}
		return sfxVolume;
	}

	public static void SetSFXVolume(float volume)
	{
		sfxVolume = Mathf.Clamp01(volume);
		PlayerPrefs.SetFloat(SFX_VOLUME_KEY, sfxVolume);
	}

	/// <summary>
	/// Plays data.clip at data.pos.
	/// </summary>
	public static void PlayOneShot()
	{
		if (data.clip == null || GetSFXVolume() <= 0f)
		{
			return;
		}
		AudioSource s = instance.source;
		s.transform.position = data.pos;
		s.PlayOneShot(data.clip, GetSFXVolume());
	}

	public static void PlayOneShot(AudioClip clip)
	{
		data.clip = clip;
		PlayOneShot();
	}

	/// <summary>
	/// Plays a scene source's clip once, at its own volume scaled by the SFX volume.
	/// </summary>
	public static void PlayAudioSource(AudioSource audioSource)
	{
		if (audioSource.clip == null || GetSFXVolume() <= 0f)
		{
			return;
		}
		audioSource.PlayOneShot(audioSource.clip, GetSFXVolume());
	}
}
