/*
 * Instantiates each listed prefab at the origin as a child of this object. Any prefab the
 * AssetManager can't load is logged and skipped; MasterObject calls Spawn during initialization.
 */
using UnityEngine;

public class PrefabSpawner : MonoBehaviour
{
	[RequireType(typeof(Transform))]
	public AssetManagerRef[] prefabs;
	
	internal static PrefabSpawner instance {get { return Singleton<PrefabSpawner>.instance;}}

	public void Spawn()
	{	
		foreach( string prefab_name in prefabs )
		{
			Transform p = AssetManager.GetAsset<Transform>( prefab_name, false );
			
			if( p == null )
			{
				GeneratedPlugin.DebugLogError("Unable to spawn " + prefab_name);
				continue;
			}
			
			Transform t = (Transform) GameObject.Instantiate( p, Vector3.zero, Quaternion.identity );
			t.parent = transform;
		}
	}
}
