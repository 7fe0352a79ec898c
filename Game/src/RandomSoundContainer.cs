using UnityEngine;
using System;

[RequireComponent(typeof(AudioSource))]
[AddComponentMenu("Audio/Random Sound Container")]

public class RandomSoundContainer : MonoBehaviour
{
	public AudioClip[] SoundEffect;			// add more clips to the array for more randomization
	public float	 minVol = 1.0F;			// min volume of the outgoing sound
	public float		maxVol = 1.0F;			// max volume of the outgoing sound
	public float		minPitch = 1.0F;		// min pitch of the outgoing sound
	public float		maxPitch = 1.0F;		// max pitch of the outgoing sound
	public bool		useLpf = false;			// low pass filter to apply
	private AudioLowPassFilter		lpf;	// private reference for the filter
	public float		minFilterCutoff = 22000;//filter cutoff frequency min
    public float        maxFilterCutoff = 22000;//filter cutoff frequency max
    public float        cooldown = 0.1f;//cooldown between playsound calls

    private float lastPlayTime;

    public void Awake()
    {
        PlayRandomSound();
        
        lastPlayTime = Time.time;
    }
    
    public void Reset()
    {
        // Calls within cooldown seconds of the last play are ignored. PlayRandomSound sets the
        // timestamp even when it has no clip to play.
        if (Time.time - lastPlayTime < cooldown)
        {
            return;
        }

        PlayRandomSound();
    }

    public void PlayRandomSound()
	{
        if (SoundEffect != null && SoundEffect.Length > 0)
        {
            // The integer Range excludes its upper bound, so the index always falls inside the
            // array.
            audio.clip = SoundEffect[UnityEngine.Random.Range(0, SoundEffect.Length)];
            
			// The float Range includes both ends, so with the default limits of 1, pitch and
			// volume stay fixed.
			audio.pitch = UnityEngine.Random.Range(minPitch, maxPitch);
            
			audio.volume = UnityEngine.Random.Range(minVol, maxVol);
            
			if(useLpf == true)
			{
				// Reuse an existing filter and add one only when it is absent, so repeated plays
				// never stack filters.
				lpf = gameObject.GetComponent<AudioLowPassFilter>();
				if(!lpf)
				{
					lpf = gameObject.AddComponent<AudioLowPassFilter>();
				}
                
				lpf.cutoffFrequency = UnityEngine.Random.Range(minFilterCutoff, maxFilterCutoff);
			}
            
			
			SoundManager.PlayAudioSource(audio);
		}

        lastPlayTime = Time.time;
	}
}
