/*
 * Runs the store screen. The page-changed event keeps the current page. SetOldPage pushes that
 * page with coin and star prices onto three parallel stacks. Once both currencies cover the top
 * prices, ScreenUpdate returns the list to the saved page.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIStoreScreen : GUIScreenBase 
{
	internal MUIList					list;

	private bool						category;
	private int							page;
	private List<int>					oldPages = new List<int>();
	private List<int>					coinPrices = new List<int>();
	private List<int>					starPrices = new List<int>();
	public AudioClip					purchaseSuccess;

	#region Inspector
	[ RequireType(typeof(LocalizedStringEntry)) ]
	public ManagedEntryRef				consoleTextID = 741171234;
	#endregion

    public static GUIStoreScreen instance { get { return Singleton<GUIStoreScreen>.instance; } }

    public void Awake()
    {
        list = transform.GetComponentInChildren<MUIList>();
	}

	public override void ScreenUpdate()
	{
		if(oldPages.Count > 0)
		{
			if(GameData.instance.baseCurrency >= coinPrices[coinPrices.Count - 1] && GameData.instance.premiumCurrency >= starPrices[starPrices.Count - 1])
			{
				list.SetPage(oldPages[oldPages.Count - 1],true);
				// Entries are popped only after the page-changed callback confirms the page; until
				// then SetPage is retried every frame.
				if(page == oldPages[oldPages.Count - 1])
				{
					oldPages.RemoveAt(oldPages.Count - 1);
					coinPrices.RemoveAt(coinPrices.Count - 1);
					starPrices.RemoveAt(starPrices.Count - 1);
				}
			}
		}
	}
	
	public override void OnScreenEnabled(bool on)
	{
		if(on)
		{
			list.MUIListPageChanged += SetPage;
		}
		else
		{
			list.MUIListPageChanged -= SetPage;
			Util.DoReplacements(GUIBackground.instance.transform, "store_set_disabled", false);
		}
	}

	public override void CallOnceInUpdate()
	{
		Analytics.Screen("Store");
		// The category overlay's state is read before HidePreviousScreens and restored after it,
		// and BackButtonClicked uses it to reopen the overlay instead of leaving.
		category = GUIStoreCategoryScreen.instance.gameObject.activeSelf;
		HidePreviousScreens();
		GUIStoreCategoryScreen.instance.gameObject.SetActive(category);
		Dictionary<string,object>d = new Dictionary<string, object> {
			{"text", Util.GetLocalizedString(consoleTextID)},
			{"back", new MUIButton.ButtonReplacementData(BackButtonClicked,null)},
			{"store_set_disabled", true}
		};
		Util.DoReplacements(GUIBackground.instance.transform, d);
		Refresh();
		list.SetPage(page);
		GUIBackground.instance.gameObject.SetActive(true);
		GUILoadingScreen.instance.Hide();
	}

	internal void Refresh()
	{
		GUIBackground.instance.Refresh();
	}

	private void BackButtonClicked(MUIElement element)
	{
		if(category)
		{
			GUIStoreCategoryScreen.instance.gameObject.SetActive(true);
		}
		else
		{
			GUILoadingScreen.instance.Show(LoadBack,null);
		}
	}

	public void LoadBack()
	{
		Back();
		if(GUIStoreCategoryScreen.instance.gameObject.activeSelf)
		{
			GUIStoreCategoryScreen.instance.gameObject.SetActive(false);
		}
	}

	internal void SetPage(int i)
	{
		// Negative pages are ignored and keep the last valid page.
		if(i >= 0)
		{
			page = i;
		}
	}

	internal void SetOldPage(int c, int s)
	{
		oldPages.Add(page);
		coinPrices.Add(c);
		starPrices.Add(s);
	}
}
