/*
 * Drives the music volume cap and records each change as an analytics event.
 */
using UnityEngine;
public class SliderMusic : SliderBase
{
	public override float GetSliderValue()
	{
		return MusicManager.MaxVolume;
	}

	public override void OnSliderUpdated(float val)
	{
       	
		MusicManager.MaxVolume = val;
        AnalyticsManager.LevelAndSessionEvent("Music Volume", val.ToString("N2")); 
	}
}
