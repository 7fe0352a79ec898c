using UnityEngine;

/// <summary>
/// Plays the UI's sounds through the AudioSource beside it.
/// </summary>
public class MUISounds : MonoBehaviour
{
	public static MUISounds instance
	{
		get { return Singleton<MUISounds>.instance; }
	}

	public void PlayUISound(AudioClip clip)
	{
		if (clip != null && audio != null)
		{
			audio.PlayOneShot(clip);
		}
	}
}
