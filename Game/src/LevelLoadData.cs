/*
 * Describes scene loads and downloadable bundles. A scene load records its additive and async
 * flags, and a bundle scene load adds the bundle it comes from. Each bundle builds its file name
 * and a source URL chosen by the bundle manager's debug source setting.
 */
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class LevelLoadData {
    public float loadProgress = 0f;

    public string scene = string.Empty;
    public bool additive = false;
    public bool async = false;

    public LevelLoadData(string scene, bool additive, bool async) {
        this.scene = scene;
        this.additive = additive;
        this.async = async;
    }
}

[Serializable]
public class LevelBundleLoadData : LevelLoadData {
    public BundleData bundleData;

    public LevelBundleLoadData(BundleData bundleData, string scene, bool additive, bool async) : base(scene, additive, async) {
        this.bundleData = bundleData;
    }
}

[Serializable]
public class BundleData {
    public string path = string.Empty;
    internal string filename = string.Empty;

    public float downloadProgress = 0f;
    public bool isDownloaded = false;
    public bool isRequired = false;

    public BundleType bundleType = BundleType.Assets;

    public BundleData(string path, string filenameSuffix, bool requiredIn) {
        // Directory and extension are dropped before the suffix is added: for path
        // "bundles/forest.prefab" and suffix "_hd", filename is "forest_hd" and path is
        // "forest_hd.unity3d".
        this.filename = Path.GetFileNameWithoutExtension(path) + filenameSuffix;
        this.path = Path.GetFileNameWithoutExtension(path) + filenameSuffix + ".unity3d";

        this.isRequired = requiredIn;
    }

    public BundleData(string name, bool requiredIn) {
        // This form leaves filename empty and keeps the given name as is, including any directory.
        this.path = name + ".unity3d";

        this.isRequired = requiredIn;
    }

    public string url {
        get {
            // Project, StreamingAssets and any unlisted source read from the local streaming
            // assets folder, and both web sources prepend the remote bundle URL.
            switch (SimpleBundleManager.debugBundleSource) {
                case SimpleBundleManager.DebugBundleSource.Project:
                case SimpleBundleManager.DebugBundleSource.StreamingAssets:
                default:
                    return "file://" + Application.streamingAssetsPath + "/" + this.path;
                case SimpleBundleManager.DebugBundleSource.WebDevelop:
                    return MasterObject.build.remoteBundleURL + this.path;
                case SimpleBundleManager.DebugBundleSource.WebRelease:
                    return MasterObject.build.remoteBundleURL + this.path;
            }
        }
    }

    public Boolean IsLowEndBundle() {
        return this.isRequired;
    }
}
