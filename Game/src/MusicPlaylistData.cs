using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MusicPlaylistClip {
	public bool loop = false;
	public bool bundle = false;
	[RequireType(typeof(AudioClip))]
	public AssetManagerRef audioClip;
}

[System.Serializable]
public class MusicPlaylistEntry : ManagedEntry {
	public bool isDefault = false;
	public bool shuffle = false;
	public MusicPlaylistClip[] audioClips = null;
	
	//this is basically a *deep copy* of the audioClips
	//we then remove elements of this list as we play
	//in this way, shuffling this list (if we're playing random) won't affect the audioClips list
	//and we can repeat this playlist multiple times
	internal List<MusicPlaylistClip> unplayedClips = new List<MusicPlaylistClip>();
}

[System.Serializable]
public class MusicPlaylistData {
	
	public MusicPlaylistEntry[] entries;
}
