using System;
using UnityEngine;

/// <summary>
/// This class is a holder for the serialization of our assets.  We keep as much information as possible
///  in the entrty to allow bundling and binding be sorted out at runtime, while Unity's resource folders
///  are a non-issue you might have an asset that is actually a transform embedded into a GameObject, this
///  was standard on assemblyLines and easier in the split binding/sequencing on Avatar Portal, so we keep
///  a reference to the object, the type and the guid in case we need to dig that deep in the future. 
/// </summary>
[Serializable]
public class AssetStorageEntry
{
	/// <summary>
	/// Reads always return an empty string and writes are discarded.
	/// </summary>
	public string guid {
		get {
			return string.Empty;
		}
		set {
		}
	}
	
	public string type;
	
	[SerializeField]
	internal UnityEngine.Object o;

	public AssetStorageEntry ()
	{
	}

	/// <summary>
	/// Records the runtime type name for later resolution; oIn must not be null.
	/// </summary>
	public AssetStorageEntry (UnityEngine.Object oIn) 
	{
		this.o = oIn;
		type = oIn.GetType().ToString();
	}
	
	/// <summary>
	/// Support implicit conversion so we can use this as a direct reference if needed.
	/// </summary>
	public static implicit operator UnityEngine.Object (AssetStorageEntry amse) 
	{
		// Throws when amse is null.
		return amse.o;
	}

	/// <summary>
	/// Support implicit conversion so we can use this as a direct reference if needed.
	/// </summary>
	public static implicit operator AssetStorageEntry (UnityEngine.Object o) 
	{
		return new AssetStorageEntry(o);
	}
}


[Serializable]
public class AssetStorageEntryUnlinked
{
	public string guid;
	public string type;
	
	internal UnityEngine.Object o;
	
	public AssetStorageEntryUnlinked ()
	{
	}
		
	/// <summary>
	/// Unlike AssetStorageEntry, type is not filled in here.
	/// </summary>
	public AssetStorageEntryUnlinked (UnityEngine.Object oIn) 
	{
		this.o = oIn;
	}

	public UnityEngine.Object GetObject()
	{
		return o;
	}
	
	/// <summary>
	/// This version can be used directly ONLY in the editor, because it checks for runtime uses anyway
	///  we package this in a editor only style for the time being.
	/// </summary>
	public static implicit operator UnityEngine.Object (AssetStorageEntryUnlinked amse) 
	{
		GeneratedPlugin.DebugLogError("AssetStorageEntryUnlinked should only be used in editor");
		return amse.o;
	}

	/// <summary>
	/// Implicit conversion cannot be done, due to issues with guid and the AssetManager's standalone use metadata in the Editor cases
	/// </summary>
	public static implicit operator AssetStorageEntryUnlinked (UnityEngine.Object o) 
	{
		return new AssetStorageEntryUnlinked(o);
	}
}
