/*
 * Shows the welcome-back rewards popup with a single button. That button is set disabled unless
 * rewarded is true or daysPlayedInARow is zero or less. Show and hide animations, including
 * stepping by real time while paused, work as on the announcement screen. Clicking closes the
 * popup and opens the announcement screen if the main screen asked for one.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIDailyRewards : GUIScreenBase {
	public static bool shown = false;

	public static GUIDailyRewards instance
	{
		get
		{
			return Singleton<GUIDailyRewards>.instance;
		}
	}    
	
	public MUIList list;

	internal bool rewarded;

	private bool hide;

	public override void ScreenStart() {
		Dictionary<string, object> replace = new Dictionary<string, object> ();
		replace["button"] = new MUIButton.ButtonReplacementData (ButtonClicked);
		replace ["button_set_disabled"] = !(rewarded || GameData.instance.daysPlayedInARow <= 0);
		Util.DoReplacements (transform, replace);
	}

	public override void OnScreenEnabled(bool on) {
		if(on){
			Show();
			hide = false;
		}
	}

    public void Refresh()
    {
		Util.DoReplacements (transform, "button_set_disabled", !(rewarded || GameData.instance.daysPlayedInARow <= 0));
        ListEntryData.RefreshEntries(list);
    }

	private void Show(){
		if(animation != null){
			foreach(AnimationState state in animation) {
				if(state.speed < 0){
					state.speed *= -1f;
				}
			}
			animation.Stop();
			animation.Play();
		}
	}

	public override void ScreenUpdate() {
		if (animation != null) {
			if(!animation.isPlaying){
				if(hide) {
					gameObject.SetActive(false);
				}
			}else if(GameData.instance.paused) {
				foreach(AnimationState state in animation) {
					state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
				}
			}
		} else if(hide) {
			gameObject.SetActive(false);
		}
	}

	public override void CallOnceInUpdate() {
		// Logs the streak, e.g. "Day 3", then records the popup as shown and saves.
		Analytics.Event ("WelcomeBack", "Day " + GameData.instance.daysPlayedInARow);
		shown = true;
		GUIMainScreen.showRewards = false;
		SaveDataInterface.Save();
	}

	private void ButtonClicked(MUIElement element) {
		Hide ();

		if (GUIMainScreen.showAnnouncement) {
			GUIAnnouncementScreen.instance.gameObject.SetActive(true);
		}
	}

	private void Hide(){
		// Repeated calls still set hide, but the reverse animation starts only once.
		if(animation != null && !hide){
			foreach(AnimationState state in animation) {
				if(state.speed > 0){
					state.speed*=-1f;
				}
				state.normalizedTime = 1f;
			}
			animation.Play();
		}
		hide = true;
	}
}
