using UnityEngine;

/// <summary>
/// A base class folder that all folders should inherit from
/// 
/// this keeps FolderReferencers happy. In particular, if a FolderReferencer is to be placed in the folder
/// then the FolderReferencer should be excluded specifically from the list of objects it stores
/// 
/// it wouldn't make sense to store a JsonFolder "in" itself. In subclasses of JsonFolder, we should
/// store only the subclasses, we shouldn't store a copy of the folder itself.
/// </summary>

public class JsonFolder : FolderReferencer {
	public const string JSON_ROOT_FOLDER = "Assets/Json";
	/// <summary>
	/// The sync folders sit under the JSON root; their paths are built from it at compile time.
	/// </summary>
	public const string REMOTE_SYNC_FOLDER = JSON_ROOT_FOLDER+"/RemoteSync";
	public const string NON_SYNC_FOLDER = JSON_ROOT_FOLDER+"/NonSync";
	
	//the double specialization here allows us to find folder referencers embedded in the folders
	//but not the folders themselves for use in this class and others
	public override bool ObjectShouldBeAdded(Object o) {
		if(o == null) {
			return false;
		}
		
		//don't autoadd a JsonFolder if we already have a subclass
		if(o.GetType() == typeof(JsonFolder) || o.GetType().IsSubclassOf(typeof(JsonFolder))) {
			return false;
		}
		
		//DON'T specialize - if we're in JsonFolder (or a sub-folder) we're looking for
		//Json objects that contain data - ScriptableObjects. Don't save the folder reference object recursively
		if(o.GetType() == typeof(ScriptableObject) || o.GetType().IsSubclassOf(typeof(ScriptableObject))) {
			return true;
		}
		
		return false;
	}
}
