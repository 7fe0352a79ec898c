using UnityEngine;

/// <summary>
/// Created as bandaid class to allow compilation of base plugin dependencies.
/// </summary>
public class MainStage
{
    public static MainStage instance = new MainStage();


    /// <summary>
    /// Placeholder: the local player lookup always returns null.
    /// </summary>
    public GameObject GetLocalPlayer()
    { return null; }
}
