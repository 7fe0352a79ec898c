using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One dialog on the DialogManager's stack: its prefab instance, the values it is filled with, and
/// its loading bar (a progress bar, or an animation named "LoadingBar") when it has one.
/// </summary>
public class DialogData
{
	public int id;
	public Transform transform;
	public Dictionary<string, object> replacementData;
	public MUIProgressBar progressBar;
	public Animation animation;
	public AnimationState animState;
}
