/*
 * Works over two phases. The first Update collects garbage, starts unloading unused assets and
 * asks for remote sync. Once that unload finishes, it collects again and destroys itself. It then
 * resets time scale, and loads either the Shell scene with shell UI, or the current zone's music,
 * level and in-game UI.
 */
using UnityEngine;

public class Unloader : MonoBehaviour
{
    private AsyncOperation asyncUnload = null;

    private bool isActive = false;

    void Update()
    {
        if (!isActive)
        {

            System.GC.Collect();

            asyncUnload = Resources.UnloadUnusedAssets();

            isActive = true;

            RemoteSyncManager.instance.LoadRemoteSyncIfAvailable();

        }
        else if (asyncUnload.isDone)
        {
            Debug.Log("Unloaded");

            System.GC.Collect();

            // Destroy takes effect after this frame's update, so the loading steps below still
            // run.
            Destroy(gameObject);

            Time.timeScale = 1.0f;

            // No current zone means returning to the shell rather than entering a level.
            if (ZoneLevel.current == null)
            {
                SimpleBundleManager.instance.LoadLevelAsync("Shell");

                GUIManager.instance.LoadShellUI();
            }
            else
            {

                var entry = JsonManager.GetItem<MusicPlaylistEntry>(ZoneLevel.current.music);
                MusicManager.Play(entry.displayName);

                SimpleBundleManager.instance.LoadLevelAsync(ZoneLevel.current.displayName);

                GUIManager.instance.LoadInGameUI();
            }


        }

    }
}
