/*
 * Shows the possible prizes of a mystery box grouped by rarity, laying out each rarity's row
 * evenly across the horizontal span covered by all row elements. Show(BoxContents) stores the
 * contents, activates the screen and refreshes; Refresh measures the span in SetupBounds and fills
 * each row through SetupList. Opening and closing play the screen's animation forward and in
 * reverse, and ScreenUpdate deactivates the object once the reverse play stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIMysteryContentsScreen : GUIScreenBase
{
	public static GUIMysteryContentsScreen instance { get { return Singleton<GUIMysteryContentsScreen>.instance; } }

	protected BoxContents contents;

	public List<Transform> commonElements;
	public List<Transform> rareElements;
	public List<Transform> specialElements;
	public List<Transform> superRareElements;

	protected float leftX;
	protected float rightX;
	protected bool boundsSet;

	private bool hide;

	public override void OnScreenEnabled(bool on)
	{
		if (on)
		{
			Show();
			hide = false;
			Refresh();
		}
	}

	protected void SetupBounds()
	{
		Util.DoReplacements(transform, "back_button", new MUIButton.ButtonReplacementData(BackButtonClicked));
		boundsSet = true;
		// Starting from the int extremes lets the first element set both bounds; the span is taken
		// over all four rows.
		leftX = int.MaxValue;
		rightX = int.MinValue;
		for (int i = 0; i < commonElements.Count; i++)
		{
			float x = commonElements[i].transform.position.x;
			if (x < leftX)
				leftX = x;
			if (x > rightX)
				rightX = x;
		}

		for (int i = 0; i < rareElements.Count; i++)
		{
			float x = rareElements[i].transform.position.x;
			if (x < leftX)
				leftX = x;
			if (x > rightX)
				rightX = x;
		}

		for (int i = 0; i < specialElements.Count; i++)
		{
			float x = specialElements[i].transform.position.x;
			if (x < leftX)
				leftX = x;
			if (x > rightX)
				rightX = x;
		}

		for (int i = 0; i < superRareElements.Count; i++)
		{
			float x = superRareElements[i].transform.position.x;
			if (x < leftX)
				leftX = x;
			if (x > rightX)
				rightX = x;
		}
	}

	void SetupList(List<Transform> elements, Rarity rarity)
	{
		// Only as many entries as there are elements are shown. With leftX -2, rightX 2 and three
		// entries, diff is 2 and the x values are -2, 0 and 2; a single entry goes to the middle,
		// 0.
		int count = contents.CountAtRarity(rarity);
		if (count > elements.Count)
			count = elements.Count;
		for (int i = 0; i < count; i++)
		{
			Vector3 pos = elements[i].transform.position;
			if (count > 1)
			{
				float diff = (rightX - leftX) / (count - 1);
				pos.x = leftX + diff * i;
			}
			else
			{
				pos.x = (leftX + rightX) / 2;
			}
			elements[i].transform.position = pos;
			BoxEntry entry = contents.GetNthEntryAtRarity(rarity, i);
			elements[i].GetComponentInChildren<BitmapTextRenderer>().text = entry.item.name;
			elements[i].GetComponent<MUIImage>().SetImageTexture(AssetManager.GetAsset<MUITextureAsset>(entry.item.icon));
			elements[i].gameObject.SetActive(true);
		}
		// Elements past the shown count are hidden, so a row never keeps entries from earlier
		// contents.
		for (int i = count; i < elements.Count; i++)
		{
			elements[i].gameObject.SetActive(false);
		}
	}

	public override void ScreenUpdate()
	{
		if (animation != null)
		{
			if (!animation.isPlaying)
			{
				if (hide)
					gameObject.SetActive(false);
			}
			else
			{
				// While paused, each state is advanced by real elapsed time; dividing by length
				// turns seconds into normalized time, so 0.1 s at speed 1 on a 0.5 s clip adds
				// 0.2.
				if (GameData.instance.paused)
				{
					foreach (AnimationState state in animation)
					{
						state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
					}
				}
			}
		}
		else
		{
			if (hide)
				gameObject.SetActive(false);
		}
	}

	void Refresh()
	{
		SetupBounds();
		Dictionary<string, object> dict = new Dictionary<string, object>();

		// Rows map common to Common, rare to Uncommon, special to Rare and super rare to
		// SuperRare; without contents the rows keep their previous state.
		if (contents != null)
		{
			// common
			SetupList(commonElements, Rarity.Common);
			// rare
			SetupList(rareElements, Rarity.Uncommon);
			// special
			SetupList(specialElements, Rarity.Rare);
			// super rare
			SetupList(superRareElements, Rarity.SuperRare);
		}

		Util.DoReplacements(transform, dict);
	}

	internal void Show(BoxContents contents)
	{
		this.contents = contents;
		gameObject.SetActive(true);
		Refresh();
	}

	void BackButtonClicked(MUIElement element)
	{
		Hide();
	}

	private void Show()
	{
		if (animation != null)
		{
			foreach (AnimationState state in animation)
			{
				// Any speed left negative by Hide is made positive so the animation plays forward
				// from the start.
				if (state.speed < 0)
					state.speed *= -1f;
			}
			animation.Stop();
			animation.Play();
		}
	}

	private void Hide()
	{
		if (animation != null && !hide)
		{
			foreach (AnimationState state in animation)
			{
				if (state.speed > 0)
					state.speed *= -1f;
				// Negative speed with time set to the end makes Play run backward; the hide flag
				// stops a second press from restarting it, and ScreenUpdate deactivates the object
				// when play stops.
				state.normalizedTime = 1f;
			}
			animation.Play();
		}
		hide = true;
	}
}
