/*
 * Runs the mystery box opening screen: it picks the first box kind the player holds, shows that
 * kind's model, and on each open press plays a timed sequence that rolls a prize, grants it,
 * spawns a prize popup and briefly shows the prize name. Awake gathers box item ids from the
 * BoxContents entries, and Show uses them to pick the current kind and count the totals.
 * OpenButtonClicked arms displayTimer. ScreenUpdate counts the timers down each frame, calls
 * AwardBox, and finally either re-idles the box or calls Show again for the next kind. The
 * doneAnimating flag blocks a new open until the sequence ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMysteryBoxScreen : GUIScreenBase
{
	public static GUIMysteryBoxScreen instance { get { return Singleton<GUIMysteryBoxScreen>.instance; } }

	[RequireType(typeof(PurchasableCountEntry))]
	public ManagedEntryRef upgradeID = (ManagedEntryRef)541586346;

	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef consoleTextID = (ManagedEntryRef)741171234;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef youGotCoinsText;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef youGotStarsText;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef youNeedMoreToUnlockText;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef youHaveAlreadyUnlockedText;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef youNowHaveItemsText;
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef boxesLeftText;

	protected int currentBoxID;
	protected BoxContents contents;
	protected Item box;
	/// <summary>
	/// Count of the current box kind still held; totalBoxesRemaning below is the sum across all
	/// kinds and drives the counter and toggles.
	/// </summary>
	protected int boxesRemaining;
	protected int totalBoxesRemaning;
	protected List<int> mysteryBoxIds = new List<int>();

	public Transform animatingBox;
	public string boxIdleAnimation;
	public string boxOpenAnimation;
	public Transform prizeSpawnLocation;
	public float awardDelay = 0.75f;
	public float awardTextDelay = 0.75f;
	public float displayDelay = 0.75f;
	public float prizeSpawnDelay = 0.1f;

	/// <summary>
	/// Either the placeholder animatingBox itself or a pooled instance of the box's own prefab
	/// placed at the placeholder's pose; only a pooled instance is returned to the Pool.
	/// </summary>
	protected Transform currentAnimatingBox;
	public MUIButton openButton;
	public MUIButton disableButton;
	protected GameObject spawnPrefab;
	protected Material material;
	protected GameObject spawnedObj;
	protected float displayTimer;
	protected float spawnTimer;
	protected float showNameTimer;
	protected float awardTextTimer;
	protected string name = string.Empty;
	protected string desc = string.Empty;
	/// <summary>
	/// False from an open press until the prize name has been shown and hidden; while false it
	/// blocks further opens and keeps disableButton visible.
	/// </summary>
	internal bool doneAnimating = true;
	protected GunFighter gf;
	protected Camera camera;

	/// <summary>
	/// Sums the inventory count of every box id gathered in Awake, so holding 2 of one kind and 3
	/// of another gives 5.
	/// </summary>
	public int boxCount
	{
		get
		{
			int ans = 0;

			for (int i = 0; i < mysteryBoxIds.Count; i++)
			{
				ans += InventoryManager.instance.GetItemCount(mysteryBoxIds[i]);
			}

			return ans;
		}
	}

	public void Awake()
	{
		// Each BoxContents entry names the box item it belongs to; these ids, in this order, are
		// the priority list that Show walks.
		foreach (BoxContents contents in JsonManager.ManagedEntriesDictionary[typeof(BoxContents)].Values)
		{
			mysteryBoxIds.Add(contents.box.id);
		}

		camera = GetComponentInChildren<Camera>();
	}

	public override void ScreenStart()
	{
		Dictionary<string, object> replacements = new Dictionary<string, object>();
		replacements["prize_button"] = new MUIButton.ButtonReplacementData(PrizeButtonClicked);
		replacements["open_button"] = new MUIButton.ButtonReplacementData(OpenButtonClicked);
		Util.DoReplacements(transform, replacements);
	}

	public void PrizeButtonClicked(MUIElement elem)
	{
		GUIMysteryContentsScreen.instance.Show(contents);
	}

	public void OpenButtonClicked(MUIElement elem)
	{
		// An open needs a box of the current kind and a visible model, which ScreenUpdate hides
		// while the loading screen or a hint is up.
		if (boxesRemaining < 1 || !currentAnimatingBox.gameObject.activeSelf)
			return;

		if (!doneAnimating)
			return;

		if (currentAnimatingBox.animation != null)
			currentAnimatingBox.animation.Play(boxOpenAnimation);
		// The prize is not rolled here; ScreenUpdate calls AwardBox once displayTimer has run for
		// awardDelay seconds of the open animation.
		displayTimer = awardDelay;
		Refresh();
		doneAnimating = false;
	}

	public void AwardBox()
	{
		if (boxesRemaining < 1)
			return;

		// The new count is written back with SetItemCount, so the inventory holds exactly
		// boxesRemaining, e.g. 3 becomes 2.
		boxesRemaining-- ;
		InventoryManager.instance.SetItemCount(box.id, boxesRemaining);

		// choose contents, load asset
		BoxEntry entry = contents.Roll();
		name = entry.item.name;
		GUIRewardsManager.GiveReward(entry.item.item, entry.item.amount);
		
		// Arms the two follow-up timers counted in ScreenUpdate: the popup appears after
		// prizeSpawnDelay and the name after awardTextDelay.
		awardTextTimer = awardTextDelay;

		spawnPrefab = AssetManager.GetAsset<GameObject>(entry.popup);
		material = AssetManager.GetAsset<Material>(entry.item.mysteryBoxIconMaterial);

		spawnTimer = prizeSpawnDelay;

		Refresh();
	}

	public override void CallOnceInUpdate()
	{
		Analytics.Screen("Mystery.Box");

		// Shows the shared background with this screen's console text and back button, and
		// disables its mystery box button while this screen is up.
		HidePreviousScreens();
		GUIBackground.instance.gameObject.SetActive(true);

		Dictionary<string, object> dict = new Dictionary<string, object>();
		dict["text"] = Util.GetLocalizedString(consoleTextID);
		dict["back"] = new MUIButton.ButtonReplacementData(BackButtonClicked);
		dict["mystery_box_button_set_disabled"] = true;
		Util.DoReplacements(GUIBackground.instance.transform, dict);

		Show();
		
		GUIHintManager.instance.Show(Prefabs.instance.hints.boxOpened);
		GUILoadingScreen.instance.Hide();
	}

	/// <summary>
	/// Show a mystery box based on what is available (taking first found as priority)
	/// </summary>	
	public void Show()
	{
		// An id of 0 means no kind found yet; the loop keeps the first id with a positive count
		// while summing every kind. With counts A 0, B 2, C 4, the current kind is B and the total
		// is 6.
		currentBoxID = 0;
		totalBoxesRemaning = 0;

		for (int i = 0; i < mysteryBoxIds.Count; i++)
		{
			totalBoxesRemaning += InventoryManager.instance.GetItemCount(mysteryBoxIds[i]);
			if (currentBoxID == 0)
			{
				if (InventoryManager.instance.GetItemCount(mysteryBoxIds[i]) > 0)
					currentBoxID = mysteryBoxIds[i];
			}
		}

		boxesRemaining = InventoryManager.instance.GetItemCount(currentBoxID);
		box = JsonManager.GetItem<Item>(currentBoxID);

		// When no item is found for the chosen id, only the counters are refreshed; the model and
		// contents stay as they were.
		if (box == null)
		{
			Refresh();
			return;
		}

		// set proper box asset for the mystery box
		Transform boxModel = null;
		if (box.prefab != null)
			boxModel = AssetManager.GetAsset<Transform>(box.prefab);

		if (boxModel != null)
		{
			// A previous pooled box is returned to the Pool before a new one is taken; the
			// placeholder is only ever hidden, never destroyed.
			if (currentAnimatingBox != animatingBox)
			{
				if (currentAnimatingBox != null)
				{
					Pool.Destroy(currentAnimatingBox);
					currentAnimatingBox = null;
				}
			}
			currentAnimatingBox = Pool.Instantiate(AssetManager.GetAsset<Transform>(box.prefab));
			currentAnimatingBox.position = animatingBox.position;
			currentAnimatingBox.rotation = animatingBox.rotation;
			if (currentAnimatingBox.animation != null)
				currentAnimatingBox.animation.Play(boxIdleAnimation);
			animatingBox.gameObject.SetActive(false);
		}
		else
		{
			if (currentAnimatingBox != animatingBox)
			{
				if (currentAnimatingBox != null)
				{
					Pool.Destroy(currentAnimatingBox);
					currentAnimatingBox = null;
				}
			}
			currentAnimatingBox = animatingBox;
			animatingBox.gameObject.SetActive(true);
		}

		// find the BoxContents for the current mystery box
		foreach (BoxContents boxContents in JsonManager.ManagedEntriesDictionary[typeof(BoxContents)].Values)
		{
			if (boxContents.box.id == currentBoxID)
			{
				contents = boxContents;
				break;
			}
		}

		Refresh();
	}

	public override void OnScreenEnabled(bool on)
	{
		if (on)
		{
			Refresh();
			openButton.SetDisabled(false);
			doneAnimating = true;
		}
		else
		{
			Util.DoReplacements(GUIBackground.instance.transform, "mystery_box_button_set_disabled", false);
		}
	}

	void Refresh()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();

		// The prize name appears only during the showNameTimer window; otherwise the name and
		// description labels are cleared.
		if (showNameTimer > 0f)
		{
			dict["item_description"] = desc;
			dict["name"] = name;
		}
		else
		{
			dict["item_description"] = string.Empty;
			dict["name"] = string.Empty;
		}

		// The total is formatted with no decimals, using GameData's number format, before going
		// into the boxesLeftText string.
		dict["box_count"] = Util.GetLocalizedString(boxesLeftText, totalBoxesRemaning.ToString("N0", GameData.instance.nfi));
		dict["box_count_toggle"] = totalBoxesRemaning > 0;
		dict["no_boxes_toggle"] = totalBoxesRemaning < 1;

		Util.DoReplacements(transform, dict);
		// The background's mystery box button stays disabled while any box remains.
		Util.DoReplacements(GUIBackground.instance.transform, "mystery_box_button_set_disabled", totalBoxesRemaning > 0);
		GUIBackground.instance.Refresh();
	}

	public override void ScreenUpdate()
	{
		// Toggles disableButton only when its state disagrees with doneAnimating, so it is visible
		// exactly while a sequence runs.
		if (disableButton.gameObject.activeSelf == doneAnimating)
			disableButton.gameObject.SetActive(!doneAnimating);

		if (currentAnimatingBox == null)
			return;

		// animation timers
		if (spawnTimer > 0)
		{
			spawnTimer -= Time.deltaTime;

			if (spawnTimer <= 0)
			{
				if (spawnPrefab != null)
				{
					spawnedObj = Pool.Instantiate(spawnPrefab.transform, prizeSpawnLocation.position, prizeSpawnLocation.rotation).gameObject;
					spawnedObj.transform.parent = prizeSpawnLocation;

					MeshRenderer[] meshes = spawnedObj.GetComponentsInChildren<MeshRenderer>();
					// The prize's icon material goes on the last MeshRenderer found, and only when
					// the popup has more than one.
					if (meshes.Length > 1)
					{
						meshes[meshes.Length - 1].material = material;
					}
				}
			}
		}
		if (displayTimer > 0)
		{
			displayTimer -= Time.deltaTime;

			if (displayTimer <= 0)
			{
				AwardBox();
			}
		}
		if (awardTextTimer > 0)
		{
			awardTextTimer -= Time.deltaTime;

			if (awardTextTimer <= 0)
			{
				showNameTimer = displayDelay;
				Refresh();
			}
		}

		if (showNameTimer > 0)
		{
			showNameTimer -= Time.deltaTime;

			if (showNameTimer <= 0)
			{
				doneAnimating = true;
				if (spawnedObj != null)
				{
					Pool.Destroy(spawnedObj.transform);
					spawnedObj = null;
					ChallengeManager.instance.SetCategoryScore(ChallengeCategory.MysteryBoxesOpened, ++GameData.instance.totalBoxesOpened);
					totalBoxesRemaning--;
				}

				// With boxes of this kind left, the same model returns to idle; otherwise Show
				// picks the next held kind or the empty state.
				if (boxesRemaining > 0)
				{
					Refresh();
					if (currentAnimatingBox.animation != null)
						currentAnimatingBox.animation.Play(boxIdleAnimation);
				}
				else
				{
					Show();
				}
			}
		}

		// The model is hidden while the loading screen or a hint shows or no boxes remain, and
		// restarts its idle animation when it reappears.
		if (GUILoadingScreen.instance.gameObject.activeSelf
			|| GUIHintManager.instance.gameObject.activeSelf
			|| totalBoxesRemaning < 1)
		{
			if (currentAnimatingBox.gameObject.activeSelf)
				currentAnimatingBox.gameObject.SetActive(false);
		}
		else
		{
			if (!currentAnimatingBox.gameObject.activeSelf)
			{
				currentAnimatingBox.gameObject.SetActive(true);
				if (currentAnimatingBox.animation != null)
					currentAnimatingBox.animation.Play(boxIdleAnimation);
			}
		}

		camera.depth = 165;
	}

	void BackButtonClicked(MUIElement element)
	{
		// Leaving goes through the loading screen, which is given Back to call.
		GUILoadingScreen.instance.Show(Back);
	}
}
