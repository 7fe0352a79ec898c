/*
 * When enabled, reads the first announcement from NetEvents. If there is none, or its reward item
 * is already owned at max count, the screen deactivates itself. Otherwise it fills the layout with
 * either a purchasable item's name, icon, description and price, or the plain header, icon and
 * message, then plays the show animation forward. Hide plays that animation in reverse and marks
 * the announcement seen. ScreenUpdate deactivates the object once the reverse animation stops,
 * stepping animation states by real time while the game is paused.
 */
using System.Collections.Generic;
using UnityEngine;

// The Announcement screen.
// Displays the first unseen announcements from the server's data.
public class GUIAnnouncementScreen : GUIScreenBase {
	// Has an announcement been shown during this play session?
	public static bool shown = false;

	/// <summary>
	/// Set by Hide and cleared on every enable or disable; ScreenUpdate deactivates the object only
	/// when this is set and no animation is playing.
	/// </summary>
	private bool hide;

	private Animation animation;
	
	public static GUIAnnouncementScreen instance
	{
		get
		{
			return Singleton<GUIAnnouncementScreen>.instance;
		}
	}    
	
	[RequireType(typeof (LocalizedStringEntry))]
	internal ManagedEntryRef announcementHeader = (ManagedEntryRef)2126399078;

	public void Awake() {
		animation = GetComponentInChildren<Animation>();
	}

	public override void ScreenStart() {
		Util.DoReplacements(transform, "button", new MUIButton.ButtonReplacementData (BackButtonClicked));
	}

	// Do this first time this screen is shown.
	public override void CallOnceInUpdate() {
		Analytics.Screen("Announcement");
		// Marks the announcement as shown for the session and clears the main screen's request
		// flag, then saves both.
		shown = true;
		GUIMainScreen.showAnnouncement = false;
		SaveDataInterface.Save();
	}

	public override void OnScreenEnabled(bool on) {
		hide = false;
		if (on) {
			NetEvent announcement = NetEvents.FirstAnnouncement();
			if (announcement == null) {
				instance.gameObject.SetActive(false);
				return;
			}
			int reward = announcement.item;

			string icon = announcement.icon;
			string message = announcement.GetMessage(MasterObject.GetLanguage());
			
			string header = Util.GetLocalizedString(announcementHeader);
			
			SimplePurchasableData purchasableData = JsonManager.GetItem<SimplePurchasableData>(reward);
			
			// This is so the replace script doesn't toggle these parts off and on all the time.
			Dictionary<string, object> replace = new Dictionary<string, object>();
			// The two toggles are mutually exclusive: the item layout when the reward resolves to
			// purchasable data, the plain layout otherwise.
			replace["contents_toggle"] = purchasableData == null;
			replace["item_toggle"] = !(purchasableData == null);

			if(purchasableData != null)
			{
				// A maxCount of 0 means no limit; with maxCount 1 and one already owned, the offer
				// is skipped.
				if(purchasableData.maxCount > 0 && InventoryManager.instance.GetItemCount(purchasableData.item.id) >= purchasableData.maxCount)
				{
					instance.gameObject.SetActive(false);
					return;
				}

				MultipleItemsEntry itemEntry = new MultipleItemsEntry();
				itemEntry.item = (ManagedEntryRef)reward;
				
				replace["header"] = itemEntry.name;
				replace["icon"] = itemEntry.icon;
				replace["description"] = itemEntry.description;
				
				replace["buy_button"] = new MUIButton.ButtonReplacementData(BuyButtonClicked, purchasableData);

				if(purchasableData.baseCost > 0){
					replace["price"] = purchasableData.baseCost.ToString("N0", GameData.instance.nfi);
				}
				replace["base_toggle"]= purchasableData.baseCost > 0;

				// When both costs are positive, the premium price overwrites the base one in
				// "price" while both toggles are on.
				if(purchasableData.premiumCost >0){
					replace["price"] = purchasableData.premiumCost.ToString("N0", GameData.instance.nfi);
				}
				replace["premium_toggle"] = purchasableData.premiumCost > 0;
			}
			else
			{
				replace["header"] = header;
				
				replace["icon"] = icon;
				
				replace["description"] = message;
			}

			Util.DoReplacements(transform, replace);
			// Do animation.
			
			Show ();
		}
	}

	private void BuyButtonClicked(MUIElement element){
		SimplePurchasableData purchasableData = (SimplePurchasableData) element.customData;
		
		// On success the screen closes through the continue-button path; on failure it stays open.
		if(InventoryManager.instance.AttemptPurchase(purchasableData.baseCost, purchasableData.premiumCost, purchasableData.item.id)){
			purchasableData.PurchaseSuccess();
			BackButtonClicked(null);
		} else {
			purchasableData.PurchaseFailure();
		}
	}

	// Do this every update.
	public override void ScreenUpdate() {
		if (animation != null) {
			if(!animation.isPlaying){
				if(hide) {
					gameObject.SetActive(false);
				}
			}else if(GameData.instance.paused) {
				foreach(AnimationState state in animation) {
					// Steps each state by unscaled frame time over its length: a 0.5 s clip at
					// speed 1 moves about 0.033 per frame at 60 fps.
					state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
				}
			}
		} else if(hide) {
			gameObject.SetActive(false);
		}
	}

	private void Show(){
		if(animation != null){
			foreach(AnimationState state in animation) {
				if(state.speed < 0){
					// Flips any state that Hide left reversed back to forward before restarting.
					state.speed *= -1f;
				}
			}
			animation.Stop();
			animation.Play();
		}
	}

	public void Hide(){
		// Repeated clicks do nothing until the screen is enabled again, so the reverse animation
		// and seen flag are applied once.
		if(!hide){
			if(animation != null){
				foreach(AnimationState state in animation) {
					if(state.speed > 0){
						state.speed*=-1f;
					}
					// Starting a reversed state at 1 plays the opening animation backwards to its
					// start.
					state.normalizedTime = 1f;
				}
				animation.Play();
			}
			
			// Marks whatever FirstAnnouncement returns now as seen.
			NetEvent announcement = NetEvents.FirstAnnouncement();
			if(announcement != null){
				announcement.seen = true;
			}
			
			hide = true;
		}
	}

	// When the 'continue' button is clicked, hide this screen.
	private void BackButtonClicked(MUIElement element) {
		Hide();
	}
}
