// Stand-in for the Google Play expansion-file (OBB) downloader plug-in (GooglePlayDownloader).
// There is no Play download service here: the expansion folder is a local one, and the main OBB
// is there only if someone put it there.
using System.IO;
using UnityEngine;

public class GooglePlayDownloader
{
	public static bool ReadyForObbCheck()
	{
		return true;
	}

	/// <summary>
	/// A folder under the temp folder, created if missing.
	/// </summary>
	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Path.GetTempPath(), "obb", DeviceInfo.GetBundleIdentifier());
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>
	/// The first main.*.obb file in the folder, or null when there is none.
	/// </summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		string[] files = Directory.Exists(expansionFilePath) ? Directory.GetFiles(expansionFilePath, "main.*.obb") : new string[0];
		return files.Length > 0 ? files[0] : null;
	}

	public static void FetchOBB()
	{
		Debug.Log("GooglePlayDownloader: no download service here; nothing fetched");
	}
}
