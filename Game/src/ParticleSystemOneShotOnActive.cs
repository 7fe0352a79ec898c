using UnityEngine;

/// <summary>
/// Replays an effect each time its object becomes active, as pooled effects do: the particle
/// systems restart, and the object's AudioSource plays once at effectPitch unless effectMute is
/// set. The sound waits for the first LateUpdate, so the spawner can set pitch or mute right after
/// instantiating; both go back to their defaults when the object is put away.
/// </summary>
public class ParticleSystemOneShotOnActive : MonoBehaviour
{
	public float effectPitch = 1f;
	public bool effectMute = false;

	bool pending;

	void OnEnable()
	{
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
		{
			ps.Clear();
			ps.Play();
		}
		pending = true;
	}

	void LateUpdate()
	{
		if (!pending)
		{
			return;
		}
		pending = false;
		if (!effectMute && audio != null && audio.clip != null)
		{
			audio.pitch = effectPitch;
			SoundManager.PlayAudioSource(audio);
		}
	}

	void OnDisable()
	{
		pending = false;
		effectPitch = 1f;
		effectMute = false;
	}
}
