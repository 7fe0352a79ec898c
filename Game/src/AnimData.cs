using UnityEngine;

/// <summary>
/// Per-clip settings of a character's animation, keyed by clip name. Names of the next clips are
/// empty when there is none; a shootTime below zero means the clip does not shoot.
/// </summary>
[System.Serializable]
public class AnimData
{
	public string name;

	/// <summary>
	/// Turns the character toward the player while the clip plays.
	/// </summary>
	public bool lookAtPlayer;

	/// <summary>
	/// Played on a layer over the current clip instead of replacing it.
	/// </summary>
	public bool overlay;

	/// <summary>
	/// A looping clip already playing is not restarted.
	/// </summary>
	public bool looping;

	/// <summary>
	/// Cross-fade time into the clip; zero plays it at once.
	/// </summary>
	public float blendTime = 0f;

	/// <summary>
	/// Seconds into the clip at which the character fires.
	/// </summary>
	public float shootTime = -1f;

	/// <summary>
	/// Root motion over the whole clip, measured once by GunEnemy.GetAnimDistance.
	/// </summary>
	public Vector3 distance;

	/// <summary>
	/// Root motion up to the middle of the clip, giving the direction a move clip travels.
	/// </summary>
	public Vector3 midDistance;

	public bool distanceComputed;

	/// <summary>
	/// Clip that follows when this one ends.
	/// </summary>
	public string next = string.Empty;

	/// <summary>
	/// Follows instead of next while the character is aiming.
	/// </summary>
	public string nextFiring = string.Empty;

	/// <summary>
	/// Follows as soon as the character stands on the ground; "idle" picks an idle clip.
	/// </summary>
	public string nextGround = string.Empty;

	public AnimData(string name)
	{
		this.name = name;
	}
}
