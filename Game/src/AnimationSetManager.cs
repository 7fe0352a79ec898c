using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits beside a character's Animation and lists the animation sets it uses; sets that carry clip
/// settings are AnimationSetWithData.
/// </summary>
public class AnimationSetManager : MonoBehaviour
{
	public List<ScriptableObject> animationSets = new List<ScriptableObject>();
}
