/*
 * Exposes a static integer version and a Unity version string.
 */
using UnityEngine;
using SharedGameData;
public class GeneratedRemoteVersion
{
	public static int version = 715;
	public static string unityVersion = "4.2.2f1";
}
