using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A set of animation clip settings shared by every character built on one rig.
/// </summary>
public class AnimationSetWithData : ScriptableObject
{
	public List<AnimData> animData = new List<AnimData>();
}
