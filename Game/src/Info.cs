/*
 * Info list entry that clones the "Info" prefab and fills its title and icon. Its button shows the
 * hint prefab over the backdrop prefab through GUIHintManager.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Info : ListEntryData
{
	[RequireType(typeof(LocalizedStringEntry))]
	public ManagedEntryRef headerEntry;
	
	[RequireType(typeof(MUITextureAsset))]
	public AssetManagerRef icon;
	
	[RequireType(typeof(GameObject))]
	public AssetManagerRef hint;

	[RequireType(typeof(GameObject))]
	public AssetManagerRef backdrop;

    protected override Transform CreateIfValid()
    {
        return (Transform)Object.Instantiate(AssetManager.GetAsset<Transform>("Info"));
    }
	
	public override void Refresh(Transform t)
	{
		// Does nothing when no transform has been created.
		if (t == null)
			return;
			
        Dictionary<string, object> replacements = new Dictionary<string, object>();
        replacements["title"] = headerEntry;
        replacements["icon"] = icon;
        replacements["button"] = new MUIButton.ButtonReplacementData(new MUICallback(ButtonClicked));
        Util.DoReplacements(t, replacements);
	}
	
	/// <summary>
	/// Hint and backdrop are both resolved from the asset manager on each click.
	/// </summary>
	private void ButtonClicked(MUIElement element)
	{
		GUIHintManager.instance.Show(AssetManager.GetAsset<Transform>(hint), AssetManager.GetAsset<Transform>(backdrop), true);
	}
}
