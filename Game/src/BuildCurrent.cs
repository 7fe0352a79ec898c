/*
 * Holds the build platform in one static field, initialised to Android.
 */
using UnityEngine;

public class BuildCurrent {
    public BuildCurrent() {
    }
    public static BuildPlatform platform = BuildPlatform.Android;
}
