using UnityEngine;

/// <summary>
/// Settings asset of the UI kit, referenced from the first scene so it ships with the game.
/// </summary>
public class MUISystemOptions : ScriptableObject
{
}
