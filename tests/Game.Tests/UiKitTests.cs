/*
 * Tests the UI kit through its public calls: Util.DoReplacements filling named child nodes from a
 * key-to-value map, a simulated mouse press reaching a button through MUISystem, slider clamping
 * and callbacks, and bitmap text layout. Each test calls EngineLoop.Reset before building its
 * objects, so frames and objects from an earlier test do not leak in. The Engine collection keeps
 * these tests from running in parallel with each other.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The UI kit: replacements by node name, pointer input to a button, the slider, bitmap text.
/// </summary>
[Collection("Engine")]
public class UiKitTests
{
	/// <summary>
	/// Parents the new object under parent so DoReplacements can find it by name.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void DoReplacementsFillsNodesByKey()
	{
		EngineLoop.Reset();
		GameObject root = new GameObject("root");
		GameObject box = Child(root, "box_toggle");
		// ok_button sits under panel, so the replacement has to reach a nested node.
		MUIButton button = Child(Child(root, "panel"), "ok_button").AddComponent<MUIButton>();
		BitmapTextRenderer label = Child(root, "label").AddComponent<BitmapTextRenderer>();
		BitmapTextRenderer title = Child(root, "title").AddComponent<BitmapTextRenderer>();
		// The name node7 matches no key, so its Replaceable component supplies the key count
		// instead.
		GameObject renamed = Child(root, "node7");
		renamed.AddComponent<Replaceable>().replacementKey = "count";
		BitmapTextRenderer count = renamed.AddComponent<BitmapTextRenderer>();
		MUIElement clicked = null;

		// Values of several kinds share one map: a bool for active state, button data, a string,
		// an entry reference and an int. The ok_button_set_disabled key targets the button through
		// a suffix.
		Util.DoReplacements(root.transform, new Dictionary<string, object> {
			{ "box_toggle", false },
			{ "ok_button", new MUIButton.ButtonReplacementData(e => clicked = e, "data") },
			{ "ok_button_set_disabled", true },
			{ "label", "hello" },
			{ "title", new ManagedEntryRef(900003) },
			{ "count", 12 },
		});

		Assert.False(box.activeSelf);
		Assert.True(button.GetDisabled());
		Assert.Equal("hello", label.text);
		// The test expects entry 900003 to resolve to Cancel.
		Assert.Equal("Cancel", title.text);
		Assert.Equal("12", count.text);
		// The single-key overload re-enables the button before the direct Click event.
		Util.DoReplacements(root.transform, "ok_button_set_disabled", false);
		button.DoEvent(MUIEvent.Click);
		Assert.Same(button, clicked);
		Assert.Equal("data", clicked.customData);
	}

	[Fact]
	public void PressOnAButtonClicksItUnlessDisabled()
	{
		EngineLoop.Reset();
		GameObject ui = new GameObject("ui");
		ui.AddComponent<Camera>();
		ui.AddComponent<MUISystem>();
		GameObject go = new GameObject("button");
		// A 2x2 collider 5 units in front of the camera covers the screen centre.
		go.transform.position = new Vector3(0f, 0f, 5f);
		go.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 0.1f);
		MUIButton button = go.AddComponent<MUIButton>();
		List<object> seen = new List<object>();
		button.SetClickCallback(e => seen.Add(e.customData));
		button.SetCustomData(42);
		Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

		button.SetDisabled(true);
		Press(centre);
		Assert.Empty(seen);
		button.SetDisabled(false);
		Press(centre);
		Assert.Equal(new List<object> { 42 }, seen);
		// A point near the screen corner misses the collider, so the count stays at one.
		Press(new Vector3(10f, 10f, 0f));
		Assert.Single(seen);
	}

	/// <summary>
	/// Down and up each get their own frame, so MUISystem sees the press and the release
	/// separately.
	/// </summary>
	static void Press(Vector3 screenPos)
	{
		Input.SimulateMouse(screenPos, true);
		EngineLoop.Frame(0.02f);
		Input.SimulateMouse(screenPos, false);
		EngineLoop.Frame(0.02f);
	}

	[Fact]
	public void SliderClampsItsValueAndReportsIt()
	{
		EngineLoop.Reset();
		MUISlider slider = new GameObject("slider").AddComponent<MUISlider>();
		List<float> reported = new List<float>();
		slider.SetSlidingCallback(e => reported.Add(((MUISlider)e).GetScrollValue()));

		// 1.5 clamps to 1 and is reported, -0.5 is set without reporting, and 0.25 is reported.
		slider.SetScrollValue(1.5f, true);
		slider.SetScrollValue(-0.5f, false);
		slider.SetScrollValue(0.25f, true);

		Assert.Equal(new List<float> { 1f, 0.25f }, reported);
		Assert.Equal(0.25f, slider.GetScrollValue());
	}

	[Fact]
	public void BitmapTextLaysOutTwoCentredLines()
	{
		EngineLoop.Reset();
		BitmapFont font = ScriptableObject.CreateInstance<BitmapFont>();
		font.lineSpacing = 24;
		font.maxHeight = 20f;
		font.fontSize = 20f;
		font.chars = new BitmapCharInfo[] {
			new BitmapCharInfo { character = 'A', region = new Rect(0f, 0f, 10f, 20f), xAdvance = 10 },
			new BitmapCharInfo { character = 'B', region = new Rect(10f, 0f, 10f, 20f), xAdvance = 10 },
		};
		// Read as triples of first char, second char and adjustment, so A followed by B moves 2
		// closer.
		font.kerning = new int[] { 'A', 'B', -2 };
		BitmapTextRenderer text = new GameObject("text").AddComponent<BitmapTextRenderer>();
		text.bitmapText.font = font;
		text.bitmapText.align = TextAlignment.Center;

		// Line one is 10 + 10 - 2 = 18 wide and starts at -9. Line two is 10 wide and starts at
		// -5, which is 4 right of -9.
		text.SetText("AB\nA");

		Assert.Equal(2, text.lineCount);
		Vector3[] v = text.bitmapText.vertices;   // four corners per character, top left first
		Assert.Equal(-9f, v[0].x);                // the 18-wide first line is centred
		Assert.Equal(8f, v[4].x - v[0].x);        // B is kerned 2 closer to A
		Assert.Equal(4f, v[12].x - v[0].x);       // the 10-wide second line is centred under it
		Assert.Equal(24f, v[0].y - v[12].y);      // one line spacing lower
	}
}
