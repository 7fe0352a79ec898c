using UnityEngine;

/// <summary>
/// Gives a node a replacement key other than its name (Util.DoReplacements, and the dialogs'
/// "loading_bar" animation).
/// </summary>
public class Replaceable : MonoBehaviour
{
	public string replacementKey = string.Empty;
}
