/*
 * Settings screen: music, sound and notification toggles, plus a list of option buttons built in
 * ScreenStart that open a review prompt, privacy URL, transfer screen or a shared scroll page.
 * OnScreenEnabled syncs the toggles with the current state. The back button saves and returns
 * through the loading screen to the screens recorded by the base class.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerIOClient;

public class GUISettingsScreen: GUIScreenBase
{
	public static GUISettingsScreen	instance
	{
		get
		{
			return Singleton<GUISettingsScreen>.instance;
		}
	}
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	reviewButtonText = 406038753;
	
	//used to show the text corresponding to each setting option.
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	aboutUsButtonText = 1377172938;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	customerSupportButtonText = 1887869438;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	privacyPolicyButtonText = 1306562482;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef	privacyPolicyURL = 1753568327;
	
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef customerSupportText;
		
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef aboutUsText;
		
		
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef syncText;

	
	//index for the option elements in the options list.  option element is set by inspector.
	public int	count = 4;
	public int	reviewIndex = 0;
	public int	customerSupportIndex = 1;
	public int	privacyPolicyIndex = 2;
	public int syncIndex = 3;
	public int aboutUsIndex = 4;

	public MUIButton	music;
	public MUIButton	sound;
	public MUIButton	notifications;
	
	MUIList				list;
	
	
	[RequireType(typeof(LocalizedStringEntry))]
	public	ManagedEntryRef	consoleTextID = 741171234;
		
	Transform[]		optionElements;
	
	/// <summary>
	/// Static, so a muted volume can be restored even after this screen is recreated. The default
	/// of 100 applies if nothing was muted yet.
	/// </summary>
	internal static float	oldMusic = 100;
	internal static float	oldSound = 100;
	
	Transform		scrollPage;
	
	public void	Awake()
	{
		optionElements = new Transform[count];
		
		list = GetComponentInChildren<MUIList>();
		
		music.SetClickCallback(MusicButtonClicked);
		sound.SetClickCallback(SoundButtonClicked);
		notifications.SetClickCallback(NotificationsButtonClicked);

		// One scroll page is reused by the about-us and customer-support buttons. It is parented
		// here and kept hidden until needed.
		scrollPage = Pool.Instantiate(Prefabs.instance.scrollPage);
		Util.DoReplacements(scrollPage, "back_button", new MUIButton.ButtonReplacementData(ScrollPageButtonClicked));
		
		scrollPage.parent = transform;
		scrollPage.gameObject.SetActive(false);
	}
	
	public override void ScreenStart()
	{	
		for(int i = 0; i < optionElements.Length; ++i)
		{
			// Missing elements are created once from the prefab and added to the list. Later calls
			// only refill their text and button.
			if(optionElements[i] == null && Prefabs.instance.optionElement != null)
			{
				optionElements[i] = (Transform) Instantiate(Prefabs.instance.optionElement, Prefabs.instance.optionElement.position, Prefabs.instance.optionElement.rotation);
				list.AddListElement(optionElements[i].gameObject);
			}
			
			
			Dictionary<string, object>	replacements = new Dictionary<string, object>();
			
			// The first matching index wins if two index fields are equal. A position matching
			// none gets empty replacements.
			if(i == reviewIndex)
			{
				replacements["button_text"] = reviewButtonText;
				
				replacements["button"] = new MUIButton.ButtonReplacementData(ReviewButtonClicked);
			}
			else if(i == aboutUsIndex)
			{
				replacements["button_text"] = aboutUsButtonText;
				
				replacements["button"] = new MUIButton.ButtonReplacementData(AboutUsButtonClicked);
			}
			else if(i == customerSupportIndex)
			{
				replacements["button_text"] = customerSupportButtonText;
				
				replacements["button"] = new MUIButton.ButtonReplacementData(CustomerSupportButtonClicked);
			}
			else if(i == privacyPolicyIndex)
			{
				replacements["button_text"] = privacyPolicyButtonText;
				
				replacements["button"] = new MUIButton.ButtonReplacementData(PrivacyPolicyButtonClicked);
			}
			else if(i == syncIndex)
			{
				replacements["button_text"] = syncText;
				
				replacements["button"] = new MUIButton.ButtonReplacementData(SyncButtonClicked);
			}
			
			Util.DoReplacements(optionElements[i], replacements);
		}
	}
	
	void SyncButtonClicked(MUIElement element)
	{
		GUITransferChoiceScreen.instance.gameObject.SetActive(true);
	}
	
	public override void	OnScreenEnabled(bool on)
	{
		if(on)
		{
			// The toggles show on whenever the volume is above zero.
			music.SetOn(MusicManager.MaxVolume > 0);
			sound.SetOn(SoundManager.GetSFXVolume() > 0);
			notifications.SetOn(GameData.showNotifications);
			
			if(scrollPage.gameObject.activeSelf)
				scrollPage.gameObject.SetActive(false);
		}
	}
	
	public override void	CallOnceInUpdate()
	{
		Analytics.Screen("Settings");
		// Runs once per activation: hides other screens and points the shared background's text
		// and back button at this screen.
		HidePreviousScreens();
		GUIBackground.instance.gameObject.SetActive(true);
		
		
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
				
		replacements["text"] = Util.GetLocalizedString(consoleTextID);
		
		replacements["back"] = new MUIButton.ButtonReplacementData(BackButtonClicked);

		Util.DoReplacements(GUIBackground.instance.transform, replacements);
		
		GUIBackground.instance.Refresh();
		GUILoadingScreen.instance.Hide();
	}
	
	void	NotificationsButtonClicked(MUIElement element)
	{
		GameData.showNotifications = !GameData.showNotifications;
		RalratiaBinding.setNotification(GameData.showNotifications);
	}
	
	void	MusicButtonClicked(MUIElement element)
	{
		// Muting stores the current volume, and unmuting restores it.
		if(MusicManager.MaxVolume > 0)
		{
			oldMusic = MusicManager.MaxVolume;
			MusicManager.MaxVolume = 0;
		}
		else
		{
			MusicManager.MaxVolume = oldMusic;
		}
	}
	
	void	SoundButtonClicked(MUIElement element)
	{
		if(SoundManager.GetSFXVolume() > 0)
		{
			oldSound = SoundManager.GetSFXVolume();
			SoundManager.SetSFXVolume(0);
		}
		else
		{
			SoundManager.SetSFXVolume(oldSound);
		}
	}
	
	void	ReviewButtonClicked(MUIElement element)
	{
		GameData.AskForReview();
	}
	
	void	PrivacyPolicyButtonClicked(MUIElement element)
	{
		Application.OpenURL(Util.GetLocalizedString(privacyPolicyURL));
	}
	
	void	BackButtonClicked(MUIElement element)
	{
		SaveDataInterface.Save();
		// Data is saved first, then Back runs when the loading screen calls it.
		GUILoadingScreen.instance.Show(Back);
	}
	
	void	CustomerSupportButtonClicked(MUIElement element)
	{
		string uuid = DeviceInfo.GetDeviceUDID();
		string version = MasterObject.build.bundleVersion;
		
		
		// On Android the device id is replaced by the value from UnityToAndroid.
		if(Application.platform == RuntimePlatform.Android)
		{
			uuid = UnityToAndroid.getUUID();	
		}
		
		// The id and bundle version are passed as arguments into the localized support text.
		string	description = Util.GetLocalizedString(customerSupportText, uuid, version);
		
		ShowScrollPage(Util.GetLocalizedString(customerSupportButtonText), description);
	}
	
	void	AboutUsButtonClicked(MUIElement element)
	{
		ShowScrollPage(Util.GetLocalizedString(aboutUsButtonText), Util.GetLocalizedString(aboutUsText));
	}
	
	
	void		ShowScrollPage(string header, string description)
	{
		// Ignored while the page is already showing, so its text isn't replaced mid-view.
		if(scrollPage.gameObject.activeSelf)
			return;
		
		Dictionary<string, object>	replacements = new Dictionary<string, object>();
	
		replacements["header"] = header;
		
		replacements["description"] = description;
		
		Util.DoReplacements(scrollPage, replacements);
		
		scrollPage.gameObject.SetActive(true);
	}
	
	void	ScrollPageButtonClicked(MUIElement element)
	{
		scrollPage.gameObject.SetActive(false);
	}
}
