using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Shared helpers: filling prefabs by node name, localized strings, resource and scene lookups.
/// </summary>
public static class Util
{
	private const string SET_DISABLED = "_set_disabled";

	/// <summary>
	/// Fills the nodes under t (t included, inactive ones too) whose key matches a replacement key.
	/// A node's key is its name, or its Replaceable's replacementKey when it has one. By value:
	/// bool switches the node on or off, except that a key ending in _set_disabled disables the
	/// button of the node named by the rest of the key; ButtonReplacementData sets the node's
	/// button click callback and custom data; ManagedEntryRef sets the localized string as its
	/// text; AssetManagerRef, MUITextureAsset or Texture2D sets its image; anything else (string,
	/// numbers, null) sets its text. The button, text (BitmapTextRenderer, else MUITextField) or
	/// image is the node's own, else the first one below it.
	/// </summary>
	public static void DoReplacements(Transform t, Dictionary<string, object> replacements)
	{
		if (t == null || replacements == null)
		{
			return;
		}
		Dictionary<string, List<Transform>> nodes = GetNodesByKey(t);
		foreach (KeyValuePair<string, object> kvp in replacements)
		{
			DoReplacement(nodes, kvp.Key, kvp.Value);
		}
	}

	public static void DoReplacements(Transform t, string key, object val)
	{
		if (t == null)
		{
			return;
		}
		DoReplacement(GetNodesByKey(t), key, val);
	}

	private static Dictionary<string, List<Transform>> GetNodesByKey(Transform t)
	{
		Dictionary<string, List<Transform>> nodes = new Dictionary<string, List<Transform>>();
		foreach (Transform node in t.GetComponentsInChildren<Transform>(true))
		{
			Replaceable replaceable = node.GetComponent<Replaceable>();
			string key = (replaceable != null && !string.IsNullOrEmpty(replaceable.replacementKey)) ? replaceable.replacementKey : node.name;
			List<Transform> list;
			if (!nodes.TryGetValue(key, out list))
			{
				list = new List<Transform>();
				nodes[key] = list;
			}
			list.Add(node);
		}
		return nodes;
	}

	private static void DoReplacement(Dictionary<string, List<Transform>> nodes, string key, object val)
	{
		bool setDisabled = val is bool && key.EndsWith(SET_DISABLED, StringComparison.Ordinal);
		List<Transform> found;
		if (!nodes.TryGetValue(setDisabled ? key.Substring(0, key.Length - SET_DISABLED.Length) : key, out found))
		{
			return;
		}

		foreach (Transform node in found)
		{
			if (setDisabled)
			{
				MUIButton button = OnNode<MUIButton>(node);
				if (button != null)
				{
					button.SetDisabled((bool)val);
				}
			}
			else if (val is bool)
			{
				node.gameObject.SetActive((bool)val);
			}
			else if (val is MUIButton.ButtonReplacementData)
			{
				MUIButton button = OnNode<MUIButton>(node);
				if (button != null)
				{
					MUIButton.ButtonReplacementData data = (MUIButton.ButtonReplacementData)val;
					button.SetClickCallback(data.callback);
					button.SetCustomData(data.customData);
				}
			}
			else if (val is ManagedEntryRef)
			{
				SetText(node, GetLocalizedString((ManagedEntryRef)val));
			}
			else if (val is AssetManagerRef)
			{
				string assetName = ((AssetManagerRef)val).name;
				MUITextureAsset asset = AssetManager.GetAsset<MUITextureAsset>(assetName, false);
				if (asset != null)
				{
					SetImage(node, asset, null);
				}
				else
				{
					SetImage(node, null, AssetManager.GetAsset<Texture2D>(assetName));
				}
			}
			else if (val is MUITextureAsset)
			{
				SetImage(node, (MUITextureAsset)val, null);
			}
			else if (val is Texture2D)
			{
				SetImage(node, null, (Texture2D)val);
			}
			else
			{
				SetText(node, val == null ? string.Empty : val.ToString());
			}
		}
	}

	private static void SetText(Transform node, string text)
	{
		BitmapTextRenderer textRenderer = OnNode<BitmapTextRenderer>(node);
		if (textRenderer != null)
		{
			textRenderer.SetText(text);
			return;
		}
		MUITextField field = OnNode<MUITextField>(node);
		if (field != null)
		{
			field.SetText(text);
		}
	}

	private static void SetImage(Transform node, MUITextureAsset asset, Texture2D texture)
	{
		MUIImage image = OnNode<MUIImage>(node);
		if (image == null)
		{
			return;
		}
		if (asset != null)
		{
			image.SetImageTexture(asset);
		}
		else
		{
			image.SetImageTexture(texture);
		}
	}

	/// <summary>
	/// The node's own T, else the first one below it.
	/// </summary>
	private static T OnNode<T>(Transform node) where T : Component
	{
		T component = node.GetComponent<T>();
		if (component == null)
		{
			component = node.GetComponentInChildren<T>();
		}
		return component;
	}

	/// <summary>
	/// The entry's text in the current language (English where it has none), with {0}, {1}...
	/// filled from args; empty when there is no such entry.
	/// </summary>
	public static string GetLocalizedString(ManagedEntryRef entryRef, params object[] args)
	{
		if (entryRef == null)
		{
			return string.Empty;
		}
		LocalizedStringEntry entry = JsonManager.GetItem<LocalizedStringEntry>(entryRef);
		if (entry == null)
		{
			return string.Empty;
		}
		string text = entry.GetLocalizedString();
		if (args != null && args.Length > 0)
		{
			text = string.Format(text, args);
		}
		return text;
	}

	/// <summary>
	/// The entry's English text, whatever the language (for analytics names).
	/// </summary>
	public static string GetEnglishString(ManagedEntryRef entryRef)
	{
		if (entryRef == null)
		{
			return string.Empty;
		}
		LocalizedStringEntry entry = JsonManager.GetItem<LocalizedStringEntry>(entryRef);
		return entry == null ? string.Empty : entry.English;
	}

	/// <summary>
	/// Resources.Load, keeping the result only when it is of the given type.
	/// </summary>
	public static Object ResourcesLoad(string path, Type type)
	{
		Object o = Resources.Load(path);
		if (o != null && type.IsInstanceOfType(o))
		{
			return o;
		}
		return null;
	}

	public static void SetActive(GameObject go, bool active)
	{
		go.SetActive(active);
	}

	/// <summary>
	/// A screen position (pixels, z = distance from the camera) as a position in the UI camera's
	/// world.
	/// </summary>
	public static Vector3 ScreenSpaceToUI(Vector3 screenPos)
	{
		return MUISystem.instance.camera.ScreenToWorldPoint(screenPos);
	}

	/// <summary>
	/// Searches the whole scene; too slow to call every frame.
	/// </summary>
	public static Object FindExpensivelyObjectOfType(Type type)
	{
		return Object.FindObjectOfType(type);
	}

	public static Object[] FindExpensivelyObjectsOfType(Type type)
	{
		return Object.FindObjectsOfType(type);
	}
}
