using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Remote data sync and level bundles: their URLs in the build settings point at a folder of
/// this machine (file://) that the test writes; the synced data's version and a zone's scene come
/// from there, and a missing bundle is reported as the game reports it.
/// </summary>
[Collection("Engine")]
public class DataSyncTests
{
	/// <summary>
	/// A build whose zone Canyon ships as a bundle (a scene data set of its own under the data root,
	/// removed again on Dispose), and a fresh game run whose remote URLs point at an empty folder of
	/// its device (Point).
	/// </summary>
	sealed class Remote : System.IDisposable
	{
		readonly string data = Path.Combine(Path.GetDirectoryName(Application.dataPath), JsonFolder.JSON_ROOT_FOLDER, "DataSyncTests");
		internal readonly string folder;
		internal readonly string syncBundle = RemoteSyncManager.GetRemoteSyncBundleName("1.0", GeneratedRemoteVersion.unityVersion);
		internal readonly GameRun run;

		internal Remote()
		{
			Directory.CreateDirectory(data);
			File.WriteAllText(Path.Combine(data, "SceneToBuildData.json"), "{\"entries\": [{\"id\": 930001, \"displayName\": \"Canyon\", \"path\": \"Assets/Scenes/Canyon.unity\", \"bundle\": true}]}");
			run = new GameRun(false);
			folder = Path.Combine(Application.persistentDataPath, "remote");
			Directory.CreateDirectory(folder);
			Point(run);
		}

		/// <summary>
		/// The run's build settings point at the folder; the sync bundle's main asset is a version
		/// of revision 716; a developer switch skips the first game.
		/// </summary>
		internal GameRun Point(GameRun run)
		{
			MasterObject.build.remoteSyncURL = "file://" + folder;
			MasterObject.build.remoteBundleURL = "file://" + folder + "/";
			RemoteSyncVersion version = ScriptableObject.CreateInstance<RemoteSyncVersion>();
			version.svnRevision = 716;
			EngineLoop.RegisterResource(Path.GetFileNameWithoutExtension(syncBundle), version);
			new GameObject("DebugSettings").AddComponent<DebugSettings>().skipFirstTime = true;
			return run;
		}

		/// <summary>From the main screen, Play (no first game) opens the level select.</summary>
		internal static void ToLevelSelect(GameRun run)
		{
			run.ToMainScreen();
			GameRun.Press(GUIMainScreen.instance, "playbutton");
			GameRun.Opens(GUILevelSelectScreen.instance);
		}

		public void Dispose()
		{
			run.Dispose();   // and the device with the folder
			Directory.Delete(data, true);
		}
	}

	[Fact]
	public void TheRemoteSyncAndTheZoneBundleComeFromTheBuildSettingsURLs()
	{
		using (Remote remote = new Remote())
		{
			File.WriteAllBytes(Path.Combine(remote.folder, remote.syncBundle), new byte[] { 1, 2, 3 });
			File.WriteAllBytes(Path.Combine(remote.folder, "Canyon.unity3d"), new byte[] { 4 });
			Remote.ToLevelSelect(remote.run);

			Assert.Equal(RemoteSyncManagerState.Applied, RemoteSyncManager.instance.state);
			Assert.Equal(716, RemoteSyncVersion.instance.svnRevision);
			Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, remote.syncBundle)));

			GUILevelSelectScreen select = GUILevelSelectScreen.instance;
			Assert.False(select.screens[1].gameObject.activeSelf);
			select.downloadScreens[1].GetComponentInChildren<MUIButton>().DoEvent(MUIEvent.Click);
			GameRun.Wait(() => select.screens[1].gameObject.activeSelf);
			Assert.Null(select.downloadScreens[1]);
			Assert.True(SimpleBundleManager.instance.isLevelAvailable("Canyon"));

			File.Delete(Path.Combine(remote.folder, remote.syncBundle));   // gone from the server: a restart takes the device's copy
			using (GameRun next = remote.Point(remote.run.Restart()))
			{
				Remote.ToLevelSelect(next);
				Assert.Equal(716, RemoteSyncVersion.instance.svnRevision);
				Assert.True(SimpleBundleManager.instance.isLevelAvailable("Canyon"));
			}
		}
	}

	[Fact]
	public void AMissingBundleIsReportedAndItsZoneStaysLocked()
	{
		using (Remote remote = new Remote())
		{
			Remote.ToLevelSelect(remote.run);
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
