/*
 * On its first Update, clears every pool, starts loading the Unloader level asynchronously, then
 * disables itself.
 */
using UnityEngine;

public class GUILoadUnloader : MonoBehaviour
{
    private void Update()
    {
        Pool.DestroyAllPools();
        SimpleBundleManager.instance.LoadLevelAsync("Unloader");
        enabled = false;
    }
}
