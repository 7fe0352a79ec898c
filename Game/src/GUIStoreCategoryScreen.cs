/*
 * Shows a category menu over the store. Awake points each numbered button at its StoreEntry's
 * index. A click turns the store list to that page and hides this menu by playing its animation in
 * reverse. ScreenUpdate deactivates the object once the reverse playback ends and advances the
 * animations by real time while the game is paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIStoreCategoryScreen : GUIScreenBase 
{
	public List<ManagedEntryRef>		IDs = new List<ManagedEntryRef>();

	#region Inspector
	[RequireType(typeof(StoreEntry))]
	public ManagedEntryRef				starsID;

	[RequireType(typeof(StoreEntry))]
	public ManagedEntryRef				coinsID;

	[RequireType(typeof(StoreEntry))]
	public ManagedEntryRef				boxesID;
	#endregion

	internal int						indexOfCoins;
	internal int						indexOfStars;
	internal int						indexOfBoxes;
	
	private bool						hide;

    public static GUIStoreCategoryScreen instance { get { return Singleton<GUIStoreCategoryScreen>.instance; } }

    public void Awake()
    {
		for(int i = 0; i < IDs.Count; i++)
		{
			StoreEntry entry = JsonManager.GetItem<StoreEntry>(IDs[i]);
			Dictionary<string,object> d = new Dictionary<string,object> {
				{"button" + i, new MUIButton.ButtonReplacementData(ButtonClicked,entry.index)},
			};
			Util.DoReplacements(transform, d);
		}

		StoreEntry coins = JsonManager.GetItem<StoreEntry>(coinsID);
		StoreEntry stars = JsonManager.GetItem<StoreEntry>(starsID);
		StoreEntry boxes = JsonManager.GetItem<StoreEntry>(boxesID);
		// A missing entry leaves its index at 0.
		if(coins != null)
		{
			indexOfCoins = coins.index;
		}
		if(stars != null)
		{
			indexOfStars = stars.index;
		}
		if(boxes != null)
		{
			indexOfBoxes = boxes.index;
		}
    }

	public override void OnScreenEnabled(bool on)
	{
		if(on)
		{
			Show();
			hide = false;
		}
	}

	private void Show()
	{
		if(animation != null)
		{
			foreach(AnimationState s in animation)
			{
				// Makes every state play forward again after a Hide reversed it.
				if(s.speed < 0.0f)
				{
					s.speed *= -1.0f;
				}
			}
			animation.Stop();
			animation.Play();
		}
	}

	public override void ScreenStart()
	{
		Dictionary<string,object> d = new Dictionary<string, object> {
			{"back_button", new MUIButton.ButtonReplacementData(BackButtonClicked,null)}
		};
		Util.DoReplacements(transform,d);
    }

	public override void CallOnceInUpdate()
	{
		Analytics.Screen("Store.Category");
		GUIStoreScreen.instance.gameObject.SetActive(true);
	}

	private void BackButtonClicked(MUIElement element)
	{
		GUILoadingScreen.instance.Show(GUIStoreScreen.instance.LoadBack,null);
	}

	private void ButtonClicked(MUIElement element)
	{
		int n = (int)element.customData;
		GUIStoreScreen.instance.list.SetPage(n,true);
		Hide();
	}
	
	public override void ScreenUpdate()
	{
		if(animation != null)
		{
			if(!animation.isPlaying)
			{
				if(hide)
				{
					gameObject.SetActive(false);
				}
			}
			else if(GameData.instance.paused)
			{
				foreach(AnimationState s in animation)
				{
					// While paused, the animation is advanced by real time. For example, with
					// speed -1, a length of 0.5 s and 0.05 s of real time, normalizedTime drops by
					// 0.1.
					s.normalizedTime += RealTimeManager.Instance.realDeltaTime * s.speed / s.length;
				}
			}
		}
		else if(hide)
		{
			gameObject.SetActive(false);
		}
	}	

	public void Hide()
	{
		// The !hide check keeps a second Hide from restarting the reverse playback.
		if(animation != null && !hide)
		{
			foreach(AnimationState s in animation)
			{
				if(s.speed > 0.0f)
				{
					s.speed *= -1.0f;
				}
				// Reversed playback has to start from the end.
				s.normalizedTime = 1.0f;
			}
			animation.Play();
		}
		hide = true;
	}
}
