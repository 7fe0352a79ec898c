using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Remote data sync and level bundles (G20): their URLs in the build settings point at a folder of
/// this machine (file://) that the test writes; the synced data's version and a zone's scene come
/// from there, and a missing bundle is reported as the game reports it.
/// </summary>
[Collection("Engine")]
public class DataSyncTests
{
	/// <summary>
	/// A build whose zone Canyon ships as a bundle (a scene data set of its own under the data root,
	/// removed again on Dispose), a developer switch that skips the first game, and a fresh game run
	/// whose remote URLs point at an empty folder; the remote sync's cached copy is removed at the end.
	/// </summary>
	sealed class Remote : System.IDisposable
	{
		readonly string data = Path.Combine(Path.GetDirectoryName(Application.dataPath), JsonFolder.JSON_ROOT_FOLDER, "DataSyncTests");
		internal readonly string folder = Path.Combine(Application.persistentDataPath, "remote");
		internal readonly string syncBundle = RemoteSyncManager.GetRemoteSyncBundleName("1.0", GeneratedRemoteVersion.unityVersion);
		internal readonly GameRun run;

		internal Remote()
		{
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "SceneToBuildData.json"), "{\"entries\": [{\"id\": 930001, \"displayName\": \"Canyon\", \"path\": \"Assets/Scenes/Canyon.unity\", \"bundle\": true}]}");
			if (Directory.Exists(folder)) Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			run = new GameRun(false);
			MasterObject.build.remoteSyncURL = "file://" + folder;
			MasterObject.build.remoteBundleURL = "file://" + folder + "/";
			new GameObject("DebugSettings").AddComponent<DebugSettings>().skipFirstTime = true;
		}

		/// <summary>From the main screen, Play (no first game) opens the level select.</summary>
		internal void ToLevelSelect()
		{
			run.ToMainScreen();
			GameRun.Press(GUIMainScreen.instance, "playbutton");
			GameRun.Opens(GUILevelSelectScreen.instance);
		}

		public void Dispose()
		{
			run.Dispose();
			Directory.Delete(data, true);
			Directory.Delete(folder, true);
			File.Delete(Path.Combine(Application.persistentDataPath, syncBundle));
		}
	}

	[Fact]
	public void G20_TheRemoteSyncAndTheZoneBundleComeFromTheBuildSettingsURLs()
	{
		using (Remote remote = new Remote())
		{
			File.WriteAllBytes(Path.Combine(remote.folder, remote.syncBundle), new byte[] { 1, 2, 3 });
			RemoteSyncVersion version = ScriptableObject.CreateInstance<RemoteSyncVersion>();
			version.svnRevision = 716;
			EngineLoop.RegisterResource(Path.GetFileNameWithoutExtension(remote.syncBundle), version);   // the bundle's main asset
			File.WriteAllBytes(Path.Combine(remote.folder, "Canyon.unity3d"), new byte[] { 4 });
			remote.ToLevelSelect();

			Assert.Equal(RemoteSyncManagerState.Applied, RemoteSyncManager.instance.state);
			Assert.Equal(716, RemoteSyncVersion.instance.svnRevision);
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, remote.syncBundle)));

			GUILevelSelectScreen select = GUILevelSelectScreen.instance;
			Assert.False(select.screens[1].gameObject.activeSelf);
			select.downloadScreens[1].GetComponentInChildren<MUIButton>().DoEvent(MUIEvent.Click);
			GameRun.Wait(() => select.screens[1].gameObject.activeSelf);
			Assert.Null(select.downloadScreens[1]);
			Assert.True(SimpleBundleManager.instance.isLevelAvailable("Canyon"));
		}
	}

	[Fact]
	public void AMissingBundleIsReportedAndItsZoneStaysLocked()
	{
		using (Remote remote = new Remote())
		{
			remote.ToLevelSelect();
			Assert.Equal(RemoteSyncManagerState.Error, RemoteSyncManager.instance.state);
			Assert.Null(RemoteSyncVersion.instance);

			GUILevelSelectScreen select = GUILevelSelectScreen.instance;
			select.downloadScreens[1].GetComponentInChildren<MUIButton>().DoEvent(MUIEvent.Click);
			GameRun.Wait(() => DialogManager.instance.IsDialogActive());
			Transform dialog = DialogManager.instance.GetPrefabInstance(DialogManager.ONE_BUTTON_DIALOG);
			Assert.Equal("Couldn't open file " + remote.folder + "/Canyon.unity3d", GameRun.Node<BitmapTextRenderer>(dialog, "title").text);
			Assert.StartsWith("Could not download file://" + remote.folder + "/", GameRun.Node<BitmapTextRenderer>(dialog, "message").text);
			EngineLoop.RunUntil(() => false, 1f);
			Assert.False(select.screens[1].gameObject.activeSelf);
			Assert.False(SimpleBundleManager.instance.isLevelAvailable("Canyon"));
		}
	}
}
