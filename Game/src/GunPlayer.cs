/*
 * Holds the player's gun and luck, refilling luck on Start, and records the last cross-faded
 * animation so its completion can be checked.
 */
using System;
using UnityEngine;

using SharedGameData;

public class GunPlayer : MonoBehaviour {
	public float maxLuck;
	internal float curLuck;
	
	//animation things
	internal string curAnim = String.Empty;
	protected Animation anim;

	public Gun gun;

	//initialize values
	void Start() {
        curLuck = maxLuck;
	}
	void Update () {
        /*ANIMATE*/
        if (curAnim != String.Empty) {
        }
	}
	//checks if the animation is done
	private bool AnimFinished() {
		// Finished once playback stops or the clip passes normalized time 1.
		return !animation.isPlaying || animation[curAnim].normalizedTime >= 1;
	}
    private void DoAnim(String newAnim)
    {
        curAnim = newAnim;
        anim.CrossFade(newAnim);
    }
}
