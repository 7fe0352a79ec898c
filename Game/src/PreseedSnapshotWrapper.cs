/*
 * Wraps a PreseedSnapshot in a ScriptableObject so Unity can serialize it as an asset.
 */
using UnityEngine;
[System.Serializable]
public class PreseedSnapshotWrapper : ScriptableObject
{
    public PreseedSnapshot snapshot;
}
