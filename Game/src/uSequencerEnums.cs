/*
 * Build platforms, build modes, bundle types and bundle download groups, each with an explicit
 * integer value.
 */
using UnityEngine;

public enum BuildPlatform {StandaloneWindows = 0, StandaloneOSXIntel = 1, WebPlayer = 2, iPhone = 3, Android = 4}
public enum BuildMode {final = 0, release = 1, debug = 2}
public enum BundleType {Level = 0, Assets = 1, Music = 2}
public enum BundleDownloadType{LowEnd = 0, HighEnd = 1, All = 2}
