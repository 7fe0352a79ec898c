/// <summary>
/// Android build settings written by the build tools. This build ships its data in the package
/// itself, with no expansion (OBB) file to fetch.
/// </summary>
public static class GeneratedAndroidSettings
{
	public static bool UseObbSplit = false;
}
