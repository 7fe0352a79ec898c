/*
 * Provides serializable data holders for the asset manager: a position, scale and rotation
 * snapshot that can copy itself into a new instance, and a by-name asset reference that compares,
 * hashes and converts to and from strings through its name alone.
 */
using System;
using UnityEngine;

#region TSR

[System.Serializable]
public class TSR : ScriptableObject
{
	public Vector3		Position;
	public Vector3		Scale;
	public Quaternion	Rotation;

	public TSR()
	{
	}

	public TSR(Vector3 position, Vector3 scale, Quaternion rotation)
	{
		Position = position;
		Scale = scale;
		Rotation = rotation;
	}

	public TSR Clone()
	{
		// Clone goes through CreateInstance, so the copy is a separate ScriptableObject; the three
		// fields are value types, so later edits to either instance leave the other unchanged.
		TSR cloned = ScriptableObject.CreateInstance<TSR>();
		cloned.Position = Position;
		cloned.Scale = Scale;
		cloned.Rotation = Rotation;
		
		return cloned;
	}	
}
#endregion

#region AssetManagerRef

[System.Serializable]
public class AssetManagerRef
{
	/// <summary>
	/// Caching for serialized is the object already present in the AssetManager's list?
	/// </summary>
	private UnityEngine.Object _object;

	/// <summary>
	/// The name of the asset loaded by the AssetManager
	/// </summary>
	public string name = string.Empty;
	
	public AssetManagerRef()
	{
	}

	public AssetManagerRef(string nameIn)
	{
		this.name = nameIn;
	}

	public override bool Equals(object obj)
	{
		AssetManagerRef amr = (AssetManagerRef)obj;
		return this == amr;
	}

	public override int GetHashCode()
	{
		return this.name.GetHashCode();
	}

	/// <summary>
	/// Equality depends only on name, which matches GetHashCode hashing the name alone.
	/// </summary>
	public static bool operator == (AssetManagerRef a, AssetManagerRef b)
	{
		if ((object)a == null)
		{
			return false;
		}

		if ((object)b == null)
		{
			return false;
		}
				
		return (a.name == b.name);
	}

	public static bool operator != (AssetManagerRef a, AssetManagerRef b)
	{
		return !(a == b);
	}

	public static implicit operator string (AssetManagerRef amr)
	{
		return amr.name;
	}

	public static implicit operator AssetManagerRef(string name)
	{
		return new AssetManagerRef(name);
	}
}
#endregion
