using System.Collections.Generic;
using UnityEngine;

// A single hint in the hint manager, rememberes its children and their animations.
public class GUIHint : MonoBehaviour {
    public List<Transform> transforms = new List<Transform>();

    // Should this hint display only once?
    public bool showOnce = true;

    public bool showFirst;

    internal int index;

	private Animation[][] animations;

	private bool[][] played;

    private bool playing;

	public void Awake() {
		// Keeps one row of clips and played flags per part. Every part starts inactive and SetUp
		// shows them one at a time.
		animations = new Animation[transforms.Count][];
		played = new bool[transforms.Count][];
		for (int a = 0; a < transforms.Count; a++) {
			animations[a] = transforms[a].GetComponentsInChildren<Animation>(true);
			played[a] = new bool[animations[a].Length];
			if (transforms[a].gameObject.activeSelf) {
				transforms[a].gameObject.SetActive(false);
			}
		}
		Util.DoReplacements(transform, "button", new MUIButton.ButtonReplacementData (Next));
	}

    // Reset.
	public void OnEnable() {
		// Restarts from the first part with every clip stopped and unplayed, so a reused hint
		// starts over.
		index = 0;
		for (int part = 0; part != transforms.Count; ++part) {
			for (int animation = 0; animation != animations[part].Length; ++animation) {
				animations[part][animation].Stop();
				played[part][animation] = false;
			}
			if (transforms[part].gameObject.activeSelf) {
				transforms[part].gameObject.SetActive(false);
			}
		}
		
		Util.DoReplacements(transform, "button", new MUIButton.ButtonReplacementData (Next));
	}

    // Play the animation from start if it's not playing, continue playing if it's playing.
	public void PlayAnimation() {
        playing = false;
		// Each clip is rewound once on first sight. On the last part, the hint closes only when
		// none of its clips is still playing.
		for (int animation = 0; animation != animations[index].Length; ++animation) {
			if (!animations[index][animation].isPlaying) {
				if (!played[index][animation]) {
					foreach(AnimationState state in animations[index][animation]) {
						state.normalizedTime = 0;
					}
					played[index][animation] = true;
				} else if (index >= transforms.Count - 1 && !playing) {
					GUIHintManager.instance.hide = true;
				}
			} else {
				if (!played[index][animation]) {
					foreach(AnimationState state in animations[index][animation]) {
						state.normalizedTime = 0;
					}
					played[index][animation] = true;
				}
				
				if(GameData.instance.paused) {
					foreach(AnimationState state in animations[index][animation]) {
						state.normalizedTime += RealTimeManager.Instance.realDeltaTime * state.speed / state.length;
					}
				}
                playing = true;
                GUIHintManager.instance.hide = false;
            }
		}
	}

	// When clicked destroy the current part and make the next one.
	private void Next(MUIElement element) {
		// There is no advance past the last part. The hint ends through PlayAnimation once those
		// clips finish.
		if (index < transforms.Count - 1) {
			// The post-increment hides the current part before SetUp shows the next one.
			transforms[index++].gameObject.SetActive(false);
            SetUp();
        }
	}

	// Set up a screen ('JustSetUp' replace function).
	internal void SetUp() {
			transforms[index].gameObject.SetActive(true);
	}
}
