/*
 * Static remote-sync base URLs for the iOS and Android builds.
 */
using UnityEngine;

public class GameSettings  {
	
	public static string remoteSyncURL_iOS = "http://cdn.example/game/remotesync/";
	public static string remoteSyncURL_Android = "http://cdn.example/game/remotesync/";
}
