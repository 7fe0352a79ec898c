using UnityEngine;
using System;
using System.Collections.Generic;

public class BundleDescription {
    // The name of the file that the asset source url actually loads, for bundles this is
    //  the actual filename, for level bundles this is just the level name because the
    //  file they are loaded in are sometimes contained in other files
    public String name;

    // The Asset Bundle that was loaded by the system
    public AssetBundle loadedBundle;

    // The Download progress procedure for the item.  AssetBundles and Streams both use the
    //  same download techniques
    public WWW streamer;

    // The Async Operation is used for asynchronous level loading, Unloading Bundles and Unloading Unused Assets,
    //  as most of these are the same asset loading mechanism (which isn't documented well by Unity)
    public AsyncOperation asyncOperation;

    // The type of asset source contained in this file
    public BundleType type;

    // This is a descriptor for if the loading of this level came from a scene built into the core
    //  player, this is a Unity concept that doesn't actually descend files for us, instead it
    //  presents themin the player build
    public bool levelFromPlayer;

    // Whether or not this file has been successfully cached by Unity
    public bool cached;

    // Some files need to be unloaded after caching to create an offline base for information
    public bool unloadAfterCaching;

    // Whether this file is currently in the process of being loaded
    public bool loading;

    // For LevelLoading, there are two phases to loading, one is download the level spec, the other is to load the actual scene in from it
    public bool loadLevel;
    public bool levelLoaded;
    public bool loadError;

    // The load priority is always 0 on iOS or WebPlayer, because there are no Thread calls in these Unity Platforms, and trying to use
    //  threads in these circumstances will cause crashes, this is not presently utilized anywhere in SBM
    public int loadPriority;

    // Again, always true on iOS and WebPlayer (because thread support does not exist, on other platforms you set this to false to force
    //  a WWW load into a synchronous load instance (mixing WWW usage with other code is often hard to prevent), SBM exposes the options to 
    //  use synchronous because some items would have to be loaded in synchronously to prevent short freezes in gameplay, i.e. initial music
    public bool loadAsync;

    // When loading a level, you can tell it to additively load it in instead of replacing the current level, this is valid for both Editor
    //  Time Loading and Asset Bundle Loading.   When you use unload unused assets, make sure you factor out any resources in the prior level
    //  or new level unnecessarily.
    public bool loadAdditive;

    // Hack allows us to prevent a few issues with Unity's non unified loader, making sure resources are actually there, otherwise we have to
    //  catch it ourselves and go through the file system, etc. etc. for ways to error handle.   Currently unreferenced, but not unimplemented
    public int hackLoadFrameCount;
    public float HackLastLoadProgress;

    // The list of files contained in this item if <= Web Build, this is game code loaded in via bundle, and would have to be removed separately if unloaded
    //  or the objects could be destroyed.
    public List<String> containedAssets;
    public List<String> assetNames;

    /// <summary>
    /// Only this constructor creates containedAssets and assetNames; with the others, AddAsset
    /// throws a NullReferenceException.
    /// </summary>
    public BundleDescription(string name) {
        this.name = name;
        this.containedAssets = new List<string>();
        this.assetNames = new List<string>();
        this.loadedBundle = null;
        this.type = BundleType.Assets;
        this.loading = false;
    }

    public BundleDescription(string name, BundleType type) {
        this.name = name;
        this.loadedBundle = null;
        this.type = type;
        this.loading = false;
    }

    public BundleDescription(string levelName, string levelPath) {
        this.name = levelName;
        this.loadedBundle = null;

        // A path ending in ".mp3" marks a music bundle; every other path is treated as a level.
        if (levelPath.EndsWith(".mp3")) {
            this.type = BundleType.Music;
        } else {
            this.type = BundleType.Level;
        }

        this.loading = false;
    }

    public Boolean isLevel {
        get {
            return this.type == BundleType.Level;
        }
    }

    // This is a true percentage of download progress, whether it is streaming or loading from a bundle
    public float LoadProgress {
        // A ready item reports exactly 1 and an unfinished one at most 0.99, so callers can test
        // for 1 to know it is done.
        get {
            float progress = 0;
            
            bool isDone = false;

            // A cached item that is unloaded after caching has no loadedBundle, so it is reported
            // as complete here.
            if (this.unloadAfterCaching && this.cached) {
                return 1;
            }

            if (this.levelFromPlayer) {
                // A player-built level becomes loadable only after streaming; until then progress
                // is the stream progress.
                if (Application.CanStreamedLevelBeLoaded(this.name)) {
                    if (this.loadAsync) {
                        if (this.asyncOperation != null) {
                            if (this.asyncOperation.isDone) {
                                isDone = true;
                            } else {
                                progress = this.asyncOperation.progress;
                            }
                        }
                    } else {
                        isDone = true;
                    }
                } else {
                    progress = Application.GetStreamProgressForLevel(this.name);
                }
            } else if (this.loadedBundle != null) {
                isDone = true;
            } else {
                if (this.streamer != null) {
                    progress = this.streamer.progress;
                }

                // When both are set, the async operation's progress takes precedence over the
                // download's.
                if (this.asyncOperation != null) {
                    progress = this.asyncOperation.progress;
                }
            }

            if (isDone) {
                progress = 1.0f;
            } else if (progress > 0.99f) {
                // Normalize this back to 99% until actually loaded, but never return 1 until it is loaded
                progress = 0.99f;
            }

            return progress;
        }
    }

    // A string based phase of the current download process that can be pulled off the state to be passed out to a UI
    public string LoadPhase {
        // Checked in priority order: error, then active loading, then bundle missing, then level
        // phase, so an error always wins.
        get {
            if (this.loadError) {
                return "Error";
            }

            if (this.loading) {
                if (this.streamer == null) {
                    return "B.Waiting";
                }

                return "B.Loading";
            }

            if (this.loadedBundle == null) {
                return "Unloaded";
            }

            if (this.loadLevel) {
                if (this.asyncOperation == null) {
                    if (this.levelLoaded) {
                        return "L.Loaded";
                    }

                    return "L.Waiting";
                }

                return "L.Loading";
            }

            return "B.Loaded";
        }
    }

    // Only used on Web
    public void AddAsset(string assetPath, string assetName) {
        this.containedAssets.Add(assetPath);
        this.assetNames.Add(assetName);
    }

    /// <summary>
    /// Adds the extension by type; an unknown type returns the bare name.
    /// </summary>
    internal string GetFilename() {
        string returnFilename = name;
        switch (this.type)
        {
            case BundleType.Assets:
                returnFilename += ".assetbundle";
                break;
            case BundleType.Level:
                returnFilename += ".unity3d";
                break;
            case BundleType.Music:
                returnFilename += ".mp3";
                break;
            default:
                break;
        }
        
        return returnFilename;
    }
}
