using UnityEngine;

/// <summary>
/// Marks an element whose children are laid out one behind the other in depth; MUIList requires
/// one. The list itself sets the depths.
/// </summary>
public class MUIDepthSpacer : MonoBehaviour
{
}
