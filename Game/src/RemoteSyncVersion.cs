using UnityEngine;

/// <summary>
/// The version stamp that is the main asset of a remote-sync bundle: the revision and the date the
/// synced data was built (an OLE Automation date, as in GeneratedBuildData).
/// </summary>
public class RemoteSyncVersion : ScriptableObject
{
	/// <summary>
	/// The version of the synced data in use; set when a bundle is applied.
	/// </summary>
	public static RemoteSyncVersion instance;

	public int svnRevision;
	public double oaDate;
}
