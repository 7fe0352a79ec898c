using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ScriptableObject with a list of Objects. It recursively searches through folders
/// to find other ScriptableObjects and adds them to the object list
/// 
/// In particular, ScriptableObjects don't require any sort of wrapping when serialized
/// the "folderreferencer" pattern was created because I wanted a quick way to store manipulate
/// a bunch of json objects
/// </summary>

public class FolderReferencer : ScriptableObject {
	
	/// <summary>
	/// This holds every object the folder search accepted.
	/// </summary>
	public List<Object> dataList = new List<Object>();
	
	//by default, everything added to the folder is added to the list
	//unless overriden, this is what is used to specialize object
	public virtual bool ObjectShouldBeAdded(Object o) {
		return true;
	}
}
