/*
 * Turns mouse or touch input into per-finger histories of timestamped frames, draws trails for
 * them and recognises gestures from those histories. Each Update feeds new input into
 * TrackedFinger.AddTouch, closes any open finger that got no input this frame and refreshes the
 * trails. It then replays finger histories from each finger's startingFrame to detect the gestures
 * listed in gesturesToCheck. Touches, two-touches, quick swipes and long enough finished holds
 * advance startingFrame so their frames are not reported again. Results go to virtual Do...Event
 * hooks for subclasses to override, and once a gesture sets foundGesture the rest of the list is
 * skipped that frame.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

public class FingerFrame
{
	public Vector3 pos;
	/// <summary>
	/// Holds the world point that GetScreenPoint gives for pos at depth setting 5; the trails draw
	/// these points.
	/// </summary>
	public Vector3 screenPos;
	public TouchPhase phase;
	public float time;
	public FingerFrame(Vector3 pos, TouchPhase phase, float time)
	{
		this.pos = pos;
		this.phase = phase;
		this.time = time;
		screenPos = Thrower.GetScreenPoint(pos, 5);
	}
}
/// <summary>
/// Input history of one finger slot; every AddTouch appends at least one frame, and
/// Thrower.Update's gesture checks read the frames from startingFrame onward.
/// </summary>
public class TrackedFinger
{
	public FingerFrame curFrame;
	public List<FingerFrame> frames = new List<FingerFrame>();
	/// <summary>
	/// Index of the first frame that no gesture has consumed yet.
	/// </summary>
	public int startingFrame;
	public int renderStartFrame;
	public LineRenderer renderer;
	public Transform tRenderer;
	public TrailRenderer tTrail;
	/// <summary>
	/// Trail time taken from the prefab's TrailRenderer; while hidden the component is set to 0 or
	/// 0.01, and its time is restored from here.
	/// </summary>
	public float tTime;
	
	public int lastUpdatedGameFrame;
	public bool touchOpen;
	public float lastTouchTime;
	
	public float trailMaxLength;
	public float trailMaxAge;
	public float trailAgeAfterLift;
	
	public float trailStartTime; 
	
	public void AddTouch(Vector3 tPosition, TouchPhase tPhase, float time)
	{
		// Mouse input only ever reports Stationary, so the first Stationary after a closed touch
		// is relabelled Began to open it.
		if (tPhase == TouchPhase.Stationary && !touchOpen) {
			tPhase = TouchPhase.Began;
		}
		else if (tPhase == TouchPhase.Ended && !touchOpen) {
			// An Ended with no open touch first gets a Began frame at the same spot, so every
			// Ended has a start to pair with.
			curFrame = new FingerFrame(tPosition, TouchPhase.Began, time);
			frames.Add(curFrame);
		}
		bool addNewFrame = false;
		if (tPhase == TouchPhase.Moved ||
			tPhase == TouchPhase.Stationary) {
			if (frames[frames.Count-1].phase == TouchPhase.Moved ||
				frames[frames.Count-1].phase == TouchPhase.Stationary) {
				if (frames[frames.Count-2].time - time < 0.25f) {
					if ((frames[frames.Count-1].pos - tPosition).magnitude < 0){
						frames[frames.Count-1].pos = tPosition;
						frames[frames.Count-1].time = time;
						addNewFrame = true;
					}
				}
			}
		}
		if (!addNewFrame) {
			curFrame = new FingerFrame(tPosition, tPhase, time);
			frames.Add(curFrame);
		}
		
		
		lastUpdatedGameFrame = Time.frameCount;
		lastTouchTime = time;
		// Ended or Canceled closes the touch, and the next Stationary then starts a new one.
		touchOpen = tPhase != TouchPhase.Ended && tPhase != TouchPhase.Canceled;
	}
	
	public void UpdateRenderer()
	{
		if (renderer != null) {
			int renderCount = 0;
			renderStartFrame = 0;
			
			float maxAge, maxLength;
			// After lift the trail shrinks: pct runs from 0 at lift to 1 after trailAgeAfterLift,
			// and Lerp clamps beyond that. With the defaults, 0.1 s after lift gives pct 0.5,
			// maxAge 0.85 and maxLength 100.
			if (!touchOpen) {
				//being taken off the screen
				float pct = (Time.time - lastTouchTime)/trailAgeAfterLift;
				maxAge = Mathf.Lerp(trailMaxAge, trailAgeAfterLift, pct);
				maxLength = Mathf.Lerp(trailMaxLength, 0, pct);
			}
			else {
				maxAge = trailMaxAge;
				maxLength = trailMaxLength;
			}
			trailStartTime = Time.time - maxAge;
			// renderStartFrame ends at the last frame that is a Began or older than the age
			// cut-off, so the line never reaches back into an earlier touch.
			for (int i = 0; i < frames.Count; i++) {
				// Find a starting frame
				if (frames[i].phase == TouchPhase.Began || frames[i].time < trailStartTime)
				{
					renderStartFrame = i;
				}
			}
			
			// Cap the length and life of the trail.

			float dist = 0;
			// Walking back from the newest frame, the path length is summed; once it passes
			// maxLength the start moves up to that frame, but never earlier than the age-based
			// start.
			for (int i = frames.Count - 1; i >= 1; i--) {
				dist += (frames[i].pos - frames[i-1].pos).magnitude;
				
				if (dist > maxLength)
				{
					//rebuild the startframe so that it fits within maxLength
					if (i > renderStartFrame) {
                        renderStartFrame = i;
						break;
					}
				}
				
			}
			
			// Finalize the render set
			
			renderCount = frames.Count - renderStartFrame;
			// A line needs at least two points, so a single frame leaves the renderer unchanged.
			if (renderCount > 1) {
				renderer.SetVertexCount(renderCount);
				for (int i = 0; i < renderCount; i++) {
					renderer.SetPosition(i, frames[renderStartFrame+i].screenPos);
				}
			}
		}
		// This pass recomputes renderStartFrame from tTime, so when both renderers exist its value
		// is the one Update reads.
		if (tRenderer != null && tTrail != null) {
			//method one: trail component:
			for (int i = 0; i < frames.Count; i++) {
				{
					if (frames[i].phase == TouchPhase.Began || 
						frames[i].time < tTime) {
						renderStartFrame = i;						
					}
				}
			}
            if (frames.Count > 0)
            {
				tRenderer.position = frames[frames.Count - 1].screenPos;
            }
            if (!touchOpen)
			{
				// After lift the trail time is cut to 0.01 so the trail vanishes almost at once;
				// it is set back to tTime while the touch is open with more than two frames past
				// the start.
				tTrail.time = 0.01f;
				if (frames.Count > 0)
					renderStartFrame = frames.Count - 1;
			} 
			else
				if (renderStartFrame < frames.Count -2)
					tTrail.time = tTime;
		}
	}	
	public void CloseTouch(float time)
	{
		// Ends the touch at the last known position; Thrower.Update uses this for fingers that got
		// no input this frame.
		AddTouch (curFrame.pos, TouchPhase.Ended, time);
	}
	
	public void CapPositionCount(float minTime)
	{
		if (frames.Count == 0)
			return;
		// If every frame is older than minTime, the whole history is dropped.
		if (minTime > frames[frames.Count-1].time) {
			frames.Clear();
			return;
		}
		if (frames.Count == 1)
			return;
		int frame = -1;
		// Finds the newest frame older than minTime; because the last frame is not older, frame+1
		// always exists.
		for (int i = frames.Count - 1; i >= 0; i--) {
			if (frames[i].time < minTime) {
				frame = i;
				break;
			}
		}
		if (frame > -1) {
			// That frame is moved to minTime at the interpolated position, and earlier frames are
			// removed. Frames at t=1.0 (pos 0) and t=2.0 (pos 10) with minTime 1.5 leave a frame
			// at t=1.5, pos 5, followed by the t=2.0 frame.
			float lerp = Mathf.InverseLerp(frames[frame].time, frames[frame+1].time, minTime);
			frames[frame].time = minTime;
			Vector3 finalPos = Vector3.Lerp (frames[frame].pos, frames[frame+1].pos, lerp);
			frames[frame].pos = finalPos;
			frames[frame].screenPos = Thrower.GetScreenPoint(finalPos, 5);
			frames.RemoveRange(0, frame);
		}
		
	}
	
	public Vector3 GetPositionAtTime(float time)
	{
		if (frames.Count == 0) {
			return Vector3.zero;
		}
		// Interpolates between the newest frame before time and the frame after it. A time past
		// the last frame gives the last position, and a time before all frames gives the first.
		for (int i = frames.Count-1; i >= 0; i--) {
			if (frames[i].time < time) {
				if (i < frames.Count - 1) {
					float lerp = (time - frames[i].time)/(frames[i+1].time - frames[i].time);
					return Vector3.Lerp (frames[i].pos, frames[i+1].pos, lerp);
				}
				else {
					return frames[i].pos;
				}
			}
		}
		return frames[0].pos;
	}
	
	public void SetTrail(LineRenderer linePrefab) {
		// A prefab with the same name as the current renderer keeps the current one; otherwise the
		// old line object is destroyed and a new instance is made.
		if (linePrefab != null && renderer != null &&
			renderer.name == linePrefab.name) {
			return;
		}
		if (renderer != null) {
			UnityEngine.Object.Destroy(renderer.gameObject);
		}
		if (linePrefab != null) {
			renderer = UnityEngine.Object.Instantiate(linePrefab)
				as LineRenderer;
			UpdateRenderer();
		}		
	}

	public void SetTrail(Transform trailPrefab) {
		if (trailPrefab != null && tRenderer != null &&
			tRenderer.name == trailPrefab.name) {
			return;
		}
		if (tRenderer != null) {
			// The outgoing trail gets its saved time back before it returns to Pool.
			tTrail.time = tTime;
			Pool.Destroy(tRenderer.gameObject);
		}
		if (trailPrefab != null) {
			tRenderer = Pool.Instantiate(trailPrefab,
				Vector3.zero, Quaternion.identity);
			tTrail = tRenderer.GetComponentInChildren<TrailRenderer>();
			// The new trail's configured time is saved in tTime and then zeroed, so it draws
			// nothing until UpdateRenderer restores it.
			tTime = tTrail.time;
			tTrail.time = 0;
			UpdateRenderer();
		}		
	}
}

//Input using 5 touches.
public class Thrower : MonoBehaviour
{
	//settings
	
	public Transform debugLineRenderer;
	public Transform tapDebugLineRenderer;
	public bool useMouse;
	public const int MAX_TOUCHES = 5;
	public TrackedFinger[] fingers = new TrackedFinger[MAX_TOUCHES];
	//gestures we're using
	public List<Gesture> gesturesToCheck = new List<Gesture>();
	/// <summary>
	/// Radius of the tap debug circles, in pixels at a screen width of 960.
	/// </summary>
	public float tapDistance = 10f;
	public float startDistance = 5f;
	/// <summary>
	/// Seconds a press must last to count as a hold.
	/// </summary>
	const float holdTime = .200f;
	/// <summary>
	/// Window in seconds within which two touches count as starting together; it also sets how
	/// recent a Began must be.
	/// </summary>
	const float doubleTouchTime = 0.1f; 
	/// <summary>
	/// Pixels a hold may wander from its start before it is cancelled or a drag begins.
	/// </summary>
	const float holdCancelDistance = 15f; 
	public float trailMaxAge = 1.5f;
	public float trailMaxLength = 200f;
	public float trailAgeAfterLift = 0.2f;
	
	/// <summary>
	/// Set by ForceRelease; it stays set while the mouse button or finger 0 is held, so that press
	/// is ignored.
	/// </summary>
	protected bool forcedRelease;
	protected bool inputEnabled = true;
	
	public List<string> touchDescriptions = new List<string>();
	public const int MAX_TOUCH_DESCRIPTIONS = 25;
	
	public void Start()
	{
		inputEnabled = true;
		for (int i = 0; i < MAX_TOUCHES; i++) {
			fingers[i] = new TrackedFinger();
		}
		for (int i = 0; i < MAX_TOUCHES; i++) {
			if (debugLineRenderer != null) {
				LineRenderer rend = ((Transform)Instantiate(debugLineRenderer))
					.GetComponent<LineRenderer>();
				fingers[i].renderer = rend;
			}
			fingers[i].trailMaxAge = trailMaxAge;
			fingers[i].trailMaxLength = trailMaxLength;
			fingers[i].trailAgeAfterLift = trailAgeAfterLift;
		}
		
		// Outside the editor useMouse is always set, so touch input is read only in the editor
		// with useMouse off.
		if (!Application.isEditor)
			useMouse = true;
		if (Application.isWebPlayer || Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.OSXPlayer) {
			useMouse = true;
		}
	}
	
	public void SetTrail(LineRenderer linePrefab) {
		// Trails are set on finger 0 only.
		fingers[0].SetTrail(linePrefab);
	}
	
	public void SetTrail(Transform trailPrefab) {
		fingers[0].SetTrail(trailPrefab);
	}
	
	public void ForceRelease()
	{
		forcedRelease = true;
	}
	
	public void EnableInput(bool enable)
	{
		inputEnabled = enable;
	}
	
	public void Update() {
		// Disabled input acts like a forced release every frame, so no touches are added.
		bool forceRelease = !inputEnabled;
		if (useMouse) {
			if (InputEx.GetMouseButton(0)) {
				if (!forcedRelease)
				{
					// A held button reports Stationary every frame, and AddTouch turns the first
					// of these into Began.
					fingers[0].AddTouch(InputEx.mousePosition, TouchPhase.Stationary, Time.time);
				}
				else {
					forceRelease = true;
				}
			}
		}
		else {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch t0 = Input.GetTouch(i);
				if (forcedRelease && t0.fingerId == 0) {
					forceRelease = true;
				}
				else if (t0.fingerId < MAX_TOUCHES)
					fingers[t0.fingerId].AddTouch(t0.position, t0.phase, Time.time);
			}
		}
		// forcedRelease stays set only while the forced press is still held; once it is lifted the
		// flag falls back to whether input is disabled.
		forcedRelease = forceRelease;
		for (int i = 0; i < MAX_TOUCHES; i++) {
			if (fingers[i] != null && fingers[i].touchOpen) {
				// An open finger with no input this frame, such as after a mouse button is
				// released, is closed with an Ended frame.
				if (fingers[i].lastUpdatedGameFrame != Time.frameCount) {
					fingers[i].CloseTouch(Time.time);
				}
			}
		}
		
		for (int i = 0; i < MAX_TOUCHES; i++) {
			if (fingers[i].frames.Count > 0) {
				fingers[i].UpdateRenderer ();
				// Reports the time of the oldest frame still drawn.
				UpdateTrailEndTime (i, fingers[i].frames[fingers[i].renderStartFrame].time);
			}
		}
		
		//gesture checking
		
		bool foundGesture = false;
		for (int g = 0; g < gesturesToCheck.Count; g++) {
			if (foundGesture)
				break;
			Gesture check = gesturesToCheck[g];
			bool isMovement = false;
			bool isMulti = false;
			// Drag, TwoDrag and TwoHold are all checked by the Hold logic, with isMovement set for
			// the two drag variants.
			switch (check) {
			case Gesture.TwoTouch:
				break;
			case Gesture.Drag:
			case Gesture.TwoDrag:
			case Gesture.TwoHold:
				check = Gesture.Hold;
				if (gesturesToCheck[g] == Gesture.TwoHold) {
					isMulti = true;
				}
				if (gesturesToCheck[g] == Gesture.Drag) {
					isMovement = true;
				}
				if (gesturesToCheck[g] == Gesture.TwoDrag) {
					isMovement = true;
					isMulti = true;
				}
				break;
			}			
			switch (check) {
			case Gesture.Touch:
				// Each Began past startingFrame fires a touch event and is consumed.
				for (int i = fingers[0].startingFrame; i < fingers[0].frames.Count; i++) {
					var frame = fingers[0].frames[i];
					if (frame.phase == TouchPhase.Began) {
						fingers[0].startingFrame = i+1;
						TapDebugDraw(frame.pos);
						DoTouchEvent(frame.pos, frame.time);
						foundGesture = true;
					}
				}			
				break;
			case Gesture.TwoTouch:
				float twoTouchStartTime = 0;
				int twoTouchStartFrame = 0;
				Vector3 twoTouchStartPos = Vector3.zero;
				// Finds the latest Began on finger 0; if there is none, twoTouchStartTime stays 0.
				for (int i = fingers[0].startingFrame; i < fingers[0].frames.Count; i++) {
					var frame = fingers[0].frames[i];
					if (frame.phase == TouchPhase.Began) {
						twoTouchStartTime = frame.time;
						twoTouchStartFrame = i;
						twoTouchStartPos = frame.pos;
					}
				}
				// foundGesture is set as soon as that Began is within doubleTouchTime of now, even
				// without a matching finger 1 touch, so later gestures are skipped this frame. A
				// finger 1 Began within 0.1 s of it fires one event at the midpoint and consumes
				// both.
				if (Time.time - twoTouchStartTime <= doubleTouchTime) {
					foundGesture = true;
					for (int i = fingers[1].startingFrame; i < fingers[1].frames.Count; i++) {
						var frame = fingers[1].frames[i];
						if (frame.phase == TouchPhase.Began &&
							Mathf.Abs (twoTouchStartTime - frame.time) <= doubleTouchTime) {
							fingers[1].startingFrame = i+1;
							fingers[0].startingFrame = twoTouchStartFrame+1;
							Vector3 lerpPos = (frame.pos + twoTouchStartPos)/2f;
							DoubleTapDebugDraw(lerpPos);
							DoTwoTouchEvent(lerpPos, twoTouchStartTime);
						}
					}
				}
				break;
			case Gesture.Hold:
				float initialTouchTime = 0;
				float lastTouchTime = 0;
				int finalFrame = 0;
				bool pressing = false;
				bool cancel = false;
				Vector3 firstPosition = Vector3.zero;
				Vector3 lastPosition = Vector3.zero;
				Vector3 lastMoveBegin = Vector3.zero;
				float timeLastMoveDetected = 0;
				bool lastMoved = false;
				// Replays finger 0's frames. Began resets the press; moves either cancel a hold
				// beyond holdCancelDistance or start a drag; Canceled cancels; and Ended records
				// finalFrame and cancels presses shorter than holdTime.
				for (int i = fingers[0].startingFrame; i < fingers[0].frames.Count; i++) {
					var frame = fingers[0].frames[i];
					switch (frame.phase) {
					case TouchPhase.Began:
						initialTouchTime = frame.time;
						lastTouchTime = frame.time;
						pressing = true;
						firstPosition = frame.pos;
						lastMoveBegin = frame.pos;
						cancel = false;
						break;
					case TouchPhase.Stationary:
					case TouchPhase.Moved:
						if (pressing) {
							// Once a drag has started, each new position shifts the pair, so
							// lastMoveBegin to lastPosition is always the latest step.
							if (isMovement && lastMoved) {
								if (frame.pos != lastPosition){
									lastMoveBegin = lastPosition;
									lastPosition = frame.pos;
								}
								timeLastMoveDetected = frame.time;
							}
							lastTouchTime = frame.time;
							if ((frame.pos - firstPosition).magnitude > holdCancelDistance) {
								if (!isMovement)
									cancel = true;
								else if (!lastMoved) {
									// The first move past holdCancelDistance starts the drag from
									// the press's first position.
									lastMoved = true;
									lastPosition = firstPosition;
								}
							}
						}
						else if (isMovement) {
							// A move with no preceding Began in the scanned range starts a drag
							// press at that frame.
							initialTouchTime = frame.time;
							pressing = true;
							firstPosition = frame.pos;
							lastMoveBegin = frame.pos;
						}
						break;
					case TouchPhase.Canceled:
						if (pressing)
						{
							cancel = true;
							lastTouchTime = frame.time;
						}
						break;
					case TouchPhase.Ended:
						if (pressing) {
							lastTouchTime = frame.time;
							finalFrame = i;
							// A press from t=1.0 to t=1.15 lasts 0.15 s, under holdTime's 0.2, and
							// is cancelled.
							if (lastTouchTime - initialTouchTime < holdTime)
								cancel = true;
							if (frame.pos != lastPosition) {
								lastMoveBegin = lastPosition;
								lastPosition = frame.pos;
							}
							timeLastMoveDetected = frame.time;
						}
						break;
					}
				}
				// finalFrame != 0 means an Ended was seen. Only a finished press that lasted
				// holdTime is consumed, so shorter ones are scanned again next frame.
				if ((pressing && !isMovement) || 
					(lastMoved && isMovement)) {
					if (finalFrame != 0 && lastTouchTime - initialTouchTime >= holdTime) {
						//ended holding, no longer checking this; fully done.
						fingers[0].startingFrame = finalFrame + 1;
					}
					// Hold and drag events fire every frame while the press stands; finished tells
					// the hold whether an Ended was seen.
					if (pressing && !cancel) {
						if (isMovement) {
							SwipeDebugDraw (lastMoveBegin, lastPosition);
							DoDragEvent(lastMoveBegin, lastPosition, timeLastMoveDetected);
						}
						else
							DoHoldEvent(firstPosition, initialTouchTime, lastTouchTime, 
								finalFrame != 0);
					}
					if (pressing && !cancel) {
						foundGesture = true;
					}
				}
				break;
			case Gesture.QuickSwipe:
				Vector3 swipeStart = Vector3.zero;
				float swipeStartTime = 0;
				bool swipeFinish = false;
				for (int i = fingers[0].startingFrame; i < fingers[0].frames.Count; i++) {
					var frame = fingers[0].frames[i];
					switch (frame.phase) {
					case TouchPhase.Began:
						// A Began arms the swipe and, if it happened within doubleTouchTime of
						// now, sets foundGesture whether or not a swipe fires.
						swipeFinish = true;
						swipeStart = frame.pos;
						swipeStartTime = frame.time;
						if (Time.time - swipeStartTime < doubleTouchTime)
							foundGesture = true;
						break;
					case TouchPhase.Moved:
					case TouchPhase.Stationary:
						if (swipeFinish) {
							float dist = (frame.pos - swipeStart).magnitude;
							float dtime = frame.time - swipeStartTime;
							float speed = (dist/dtime);
							// Speed is pixels per second from the current swipe start: 80 px in
							// 0.1 s gives 800, which is fast enough, and 80 is past the 75 px
							// minimum, so the swipe fires.
							if (speed < 750) {
								//too slow: restart the swipe from here
								swipeStart = frame.pos;
								swipeStartTime = frame.time;
							}
							else if (dist >= 5*15) {
								SwipeDebugDraw (swipeStart, frame.pos);
								DoQuickSwipeEvent(swipeStart, frame.pos, frame.time);
								// The swipe consumes frames up to here and is disarmed until the
								// next Began.
								fingers[0].startingFrame = i+1;
								swipeFinish = false;
							}
						}
						break;
					case TouchPhase.Canceled:
					case TouchPhase.Ended:
						swipeFinish = false;
						break;
					}
				}
				break;
			case Gesture.Swipe:
				break;
			}
		}
	}
	
	/// <summary>
	/// Hook given the time of the oldest drawn trail frame; empty by default.
	/// </summary>
	protected virtual void UpdateTrailEndTime(int trailno, float newEndTime) {
		
	}
	
	/// <summary>
	/// The default hooks only log; subclasses override them to act on gestures.
	/// </summary>
	protected virtual void DoTouchEvent(Vector3 pos, float time)
	{
		Debug.Log ("touch event @ " + pos + ": " + time.ToString(".00"));
	}
	
	protected virtual void DoTwoTouchEvent(Vector3 pos, float time)
	{
		Debug.Log ("two-touch event @ " + pos + ": " + time.ToString(".00"));
	}
	
	protected virtual void DoHoldEvent(Vector3 pos, float startTime, float endTime, bool finished)
	{
		Debug.Log ("hold event @ " + pos + ": " + startTime.ToString(".00") + " - " + endTime.ToString(".00"));
	}
	
	protected virtual void DoDragEvent(Vector3 start, Vector3 end, float time)
	{
		Debug.Log ("drag event @ " + start + " - " + end + ": " + time.ToString(".00"));
	}
	
	protected virtual void DoQuickSwipeEvent(Vector3 start, Vector3 end, float time)
	{
		Debug.Log ("quick swipe event @ " + start + " - " + end + ": " + time.ToString(".00"));
	}
		
	protected virtual void DoTapEvent(Vector3 pos)
	{
		// Hit-tests with no extra margin and logs each target under the point.
		Target.CheckPointAllTargets(pos, 0f, delegate (Target t) {
			Debug.Log("tap: " + t.name);
		});
	}
	protected virtual void DoDoubleTapEvent(Vector3 pos)
	{
		Target.CheckPointAllTargets(pos, 0f, delegate (Target t) {
			Debug.Log("doubletap: " + t.name);
		});
	}
	protected virtual void DoSwipeEvent(Vector3 start, Vector3 end, float time)
	{
		// Targets arrive in order along the swipe.
		Target.CheckSegmentAllTargets(start, end, 0f, delegate (Target t) {
			Debug.Log("swipe: " + t.name);
		});
	}
	
	void TapDebugDraw(Vector3 pos)
	{		
		// Scales tapDistance from a 960-pixel-wide reference, so at 1920 pixels wide a value of 10
		// becomes 20.
		float factor = tapDistance * Screen.width/960f;
		if (tapDebugLineRenderer != null) {
			Transform roSys = (Transform)Instantiate(tapDebugLineRenderer);
			LineRenderer rend = roSys.GetComponent<LineRenderer>();
			rend.SetVertexCount(13);
			// Thirteen points at 30-degree steps; the last repeats the first to close the ring.
			for(int i = 0; i <= 12; i++)
			{
				Vector3 transition = pos + 
					new Vector3(Mathf.Sin (2*i*Mathf.PI/12), Mathf.Cos (2*i*Mathf.PI/12), 0) * factor;
				rend.SetPosition(i, GetScreenPoint(transition, startDistance));
			}
			// The debug shape is removed after 1.5 seconds.
			Destroy (roSys.gameObject, 1.5f);
		}
	}
	
	void DoubleTapDebugDraw(Vector3 pos)
	{
		float factor = tapDistance * Screen.width/960f;
		
		
		if (tapDebugLineRenderer != null) {
			Transform roSys = (Transform)Instantiate(tapDebugLineRenderer);
			LineRenderer rend = roSys.GetComponent<LineRenderer>();
			rend.SetVertexCount(MAX_TOUCH_DESCRIPTIONS);
			// i/12 is integer division, so points 0 to 11 trace a ring at factor and points 12 to
			// 24 a ring at twice factor; the 25 vertices come from MAX_TOUCH_DESCRIPTIONS.
			for(int i = 0; i <= 24; i++)
			{
				Vector3 transition = pos + 
					new Vector3(Mathf.Sin (2*i*Mathf.PI/12), Mathf.Cos (2*i*Mathf.PI/12), 0) * factor*(i/12+1);
				rend.SetPosition(i, GetScreenPoint(transition, startDistance));
			}
			Destroy (roSys.gameObject, 1.5f);
		}
	}
	
	void SwipeDebugDraw(Vector3 start, Vector3 end)
	{
		if (tapDebugLineRenderer != null) {
			Transform roSys = (Transform)Instantiate(tapDebugLineRenderer);
			LineRenderer rend = roSys.GetComponent<LineRenderer>();
			rend.SetVertexCount (2);
			rend.SetPosition (0, 
				GetScreenPoint (start, startDistance));
			rend.SetPosition (1, 
				GetScreenPoint (end, startDistance));
			Destroy (roSys.gameObject, 1.5f);
		}
	}
	
	internal static Vector3 GetScreenPoint(Vector3 mousedownLoc, float startDistance)
	{
		Camera cam = Camera.main;
		// Without a main camera the result is the origin.
		if (cam == null)
			return Vector3.zero;
		// Depth scales inversely with field of view: startDistance 5 gives 3.75 units at 60
		// degrees and exactly 5 at 45 degrees.
		mousedownLoc.z = startDistance * 45 / cam.fieldOfView;
		return cam.ScreenToWorldPoint(mousedownLoc);
	}
}
