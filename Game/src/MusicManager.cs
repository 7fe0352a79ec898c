using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the playlists of MusicPlaylistData by name. Starting another playlist fades the current
/// one out and the new one in; asking for the playlist already playing changes nothing. Clips play
/// in order, or shuffled, and the list starts over once every clip has played. MaxVolume, from 0
/// to 1, is kept in PlayerPrefs; the settings screen sets it. Fades run on real time, so they go
/// on while the game is paused.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public const string MUSIC_VOLUME_KEY = "MusicVolume";

	public float fadeTime = 1f;

	/// <summary>
	/// -1 until first read from PlayerPrefs.
	/// </summary>
	static float maxVolume = -1f;

	AudioSource source;
	MusicPlaylistEntry playlist;
	MusicPlaylistEntry nextPlaylist;
	MusicManagerState state = MusicManagerState.Idling;

	/// <summary>
	/// Fade level from 0 (silent) to 1 (MaxVolume).
	/// </summary>
	float fade;

	static MusicManager instance
	{
		get
		{
			return SelfInstantiatingSingleton<MusicManager>.instance;
		}
	}

	public static float MaxVolume
	{
		get
		{
			if (maxVolume < 0f)
			{
				maxVolume = PlayerPrefs.GetFloat(MUSIC_VOLUME_KEY, 1f);
			}
			return maxVolume;
		}
		set
		{
			maxVolume = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat(MUSIC_VOLUME_KEY, maxVolume);
		}
	}

	/// <summary>
	/// An unknown name is logged and ignored.
	/// </summary>
	public static void Play(string playlistName)
	{
		MusicPlaylistData data = (MusicPlaylistData)JsonManager.GetJsonData(typeof(MusicPlaylistData));
		if (data != null && data.entries != null)
		{
			foreach (MusicPlaylistEntry entry in data.entries)
			{
				if (entry.displayName == playlistName)
				{
					instance.PlayPlaylist(entry);
					return;
				}
			}
		}
		Debug.LogWarning("No music playlist named " + playlistName);
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		source = gameObject.AddComponent<AudioSource>();
	}

	void PlayPlaylist(MusicPlaylistEntry entry)
	{
		if (entry == playlist && state != MusicManagerState.FadingOut)
		{
			return;
		}
		nextPlaylist = entry;
		if (playlist == null || !source.isPlaying)
		{
			StartPlaylist();
		}
		else
		{
			state = MusicManagerState.FadingOut;
		}
	}

	void StartPlaylist()
	{
		source.Stop();
		playlist = nextPlaylist;
		nextPlaylist = null;
		playlist.unplayedClips.Clear();
		fade = 0f;
		state = MusicManagerState.FadingIn;
		PlayNextClip();
	}

	/// <summary>
	/// Refills the unplayed list from the playlist when it runs out, shuffling it if asked.
	/// </summary>
	void PlayNextClip()
	{
		if (playlist.audioClips == null || playlist.audioClips.Length == 0)
		{
			state = MusicManagerState.Idling;
			return;
		}
		if (playlist.unplayedClips.Count == 0)
		{
			playlist.unplayedClips.AddRange(playlist.audioClips);
			if (playlist.shuffle)
			{
				for (int i = playlist.unplayedClips.Count - 1; i > 0; i--)
				{
					int j = Random.Range(0, i + 1);
					MusicPlaylistClip swap = playlist.unplayedClips[i];
					playlist.unplayedClips[i] = playlist.unplayedClips[j];
					playlist.unplayedClips[j] = swap;
				}
			}
		}
		MusicPlaylistClip clip = playlist.unplayedClips[0];
		playlist.unplayedClips.RemoveAt(0);
		// Clips from a bundle may not be downloaded yet, so a missing one is not an error.
		source.clip = AssetManager.GetAsset<AudioClip>(clip.audioClip.name, !clip.bundle);
		source.loop = clip.loop;
		source.volume = fade * MaxVolume;
		if (source.clip != null)
		{
			source.Play();
		}
	}

	void Update()
	{
		float step = RealTimeManager.Instance.realDeltaTime / fadeTime;
		switch (state)
		{
		case MusicManagerState.FadingOut:
			fade -= step;
			if (fade <= 0f)
			{
				StartPlaylist();
			}
			break;
		case MusicManagerState.FadingIn:
			fade += step;
			if (fade >= 1f)
			{
				fade = 1f;
				state = MusicManagerState.Playing;
			}
			break;
		}
		if ((state == MusicManagerState.FadingIn || state == MusicManagerState.Playing) && !source.isPlaying)
		{
			PlayNextClip();
		}
		source.volume = fade * MaxVolume;
	}
}
