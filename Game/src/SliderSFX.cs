/*
 * Drives the sound-effects volume and records each change as an analytics event.
 */
using UnityEngine;
public class SliderSFX : SliderBase
{

	public override float GetSliderValue()
	{
		return SoundManager.GetSFXVolume();
	}

	public override void OnSliderUpdated(float val)
	{
		SoundManager.SetSFXVolume(val);  
		AnalyticsManager.LevelAndSessionEvent("SFX Volume", val.ToString("N2")); 
	}
}
