/*
 * Wraps a folder path and a separate GUID string. The implicit conversions read the path or build
 * a ref from it, leaving guidString empty.
 */
using UnityEngine;

[System.Serializable]
public class RemoteSyncFolderRef {
	public string path = string.Empty;
	public string guidString = string.Empty;
	
	public RemoteSyncFolderRef() {
		
	}	
	
	public RemoteSyncFolderRef(string pathIn) {
		path = pathIn;
	}
	
	public static implicit operator string(RemoteSyncFolderRef rsfr) {
		return rsfr.path;
	}
	
	public static implicit operator RemoteSyncFolderRef(string path) {
		return new RemoteSyncFolderRef(path);
	}
}
