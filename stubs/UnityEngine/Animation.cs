// Stands in for the Unity 4 engine (UnityEngine): legacy Animation (states whose time runs with the frames, animation events) and audio.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationEvent
	{
		public float time, floatParameter;
		public string functionName, stringParameter;
		public int intParameter;
	}

	/// <summary>Has no curves: its length is set by whoever makes it (a stand-in extension).</summary>
	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length { get; set; }
		public WrapMode wrapMode;
		public void AddEvent(AnimationEvent e) { eventList.Add(e); eventList.Sort((a, b) => a.time.CompareTo(b.time)); }
		public AnimationEvent[] events { get { return eventList.ToArray(); } set { eventList.Clear(); foreach (AnimationEvent e in value) AddEvent(e); } }
		internal override Object CloneObject()
		{
			AnimationClip c = (AnimationClip)base.CloneObject();
			c.eventList = new List<AnimationEvent>(eventList);
			return c;
		}
	}

	/// <summary>A clip's playing state: while enabled, time advances by deltaTime * speed each frame.</summary>
	public sealed class AnimationState : TrackedReference
	{
		readonly Animation owner;
		readonly AnimationClip clipField;
		float t;
		internal bool fresh;
		readonly List<Transform> mixing = new List<Transform>();
		public bool enabled;
		public float speed = 1f, weight;
		public int layer;
		public WrapMode wrapMode;
		public string name { get; set; }
		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner; clipField = clip; this.name = name;
			wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : owner.wrapMode;
		}
		public AnimationClip clip { get { return clipField; } }
		public float length { get { return clipField.length; } }
		public float time { get { return t; } set { t = value; } }
		public float normalizedTime { get { return length > 0f ? t / length : 0f; } set { if (length > 0f) t = value * length; } }
		public void AddMixingTransform(Transform mix, bool recursive = true) { mixing.Add(mix); }

		internal void Advance(float dt)
		{
			float prev = t, len = length, next = t + dt * speed;
			bool forward = speed >= 0f, first = fresh;
			fresh = false;
			WrapMode mode = wrapMode == WrapMode.Default ? WrapMode.Once : wrapMode;
			if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && len > 0f) {
				if (mode == WrapMode.Loop) {
					float wrapped = Mathf.Repeat(next, len);
					if (forward && next >= len) { Fire(prev, len, first); Fire(0f, wrapped, true); }
					else if (!forward && next < 0f) { Fire(prev, 0f, first); Fire(len, wrapped, true); }
					else Fire(prev, next, first);
					t = wrapped;
				} else t = next;
			} else if (mode == WrapMode.ClampForever) {
				t = Mathf.Clamp(next, 0f, len);
				Fire(prev, t, first);
			} else {
				bool ended = forward ? next >= len : next <= 0f;
				Fire(prev, ended ? (forward ? len : 0f) : next, first);
				if (ended) { enabled = false; t = 0f; }
				else t = next;
			}
		}
		/// <summary>Sends the clip's events whose time lies between from (included when first) and to.</summary>
		void Fire(float from, float to, bool first)
		{
			foreach (AnimationEvent e in clipField.eventList.ToArray()) {
				bool hit = from <= to ? (e.time > from || first && e.time == from) && e.time <= to
					: (e.time < from || first && e.time == from) && e.time >= to;
				if (hit) owner.Fire(e);
			}
		}
	}

	/// <summary>Legacy animation. Clips come from AddClip or the settable clips list (a stand-in extension; each plays
	/// under its clip's name); `clip` is the default one, played automatically when the component turns on.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public List<AnimationClip> clips = new List<AnimationClip>();
		[SerializeField] List<string> clipNames = new List<string>();
		[NonSerialized] List<AnimationState> states = new List<AnimationState>();
		[NonSerialized] List<AnimationState> queued = new List<AnimationState>();

		public Animation() { EngineLoop.animations.Add(this); }
		internal override void Destroying() { EngineLoop.animations.RemoveAll(a => ReferenceEquals(a, this)); }
		internal override void Turned(bool on) { if (on && playAutomatically && clip != null && !isPlaying) Play(); }

		List<AnimationState> States()
		{
			for (int i = 0; i < clips.Count; i++) {
				if (clips[i] == null) continue;
				string n = i < clipNames.Count && clipNames[i] != null ? clipNames[i] : clips[i].name;
				if (Find(n) == null) states.Add(new AnimationState(this, clips[i], n));
			}
			if (clip != null && Find(clip.name) == null) states.Add(new AnimationState(this, clip, clip.name));
			return states;
		}
		AnimationState Find(string n) { foreach (AnimationState s in states) if (s.name == n) return s; return null; }

		public AnimationState this[string name] { get { States(); return Find(name); } }
		public void AddClip(AnimationClip clip, string newName)
		{
			States();
			states.RemoveAll(s => s.name == newName);
			while (clipNames.Count < clips.Count) clipNames.Add(null);
			clips.Add(clip); clipNames.Add(newName);
		}
		public bool isPlaying { get { foreach (AnimationState s in States()) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		/// <summary>Stops the others (of the layer, or all); a state already playing is not rewound.</summary>
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			if (!s.enabled) { s.enabled = true; s.fresh = true; }
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
		/// <summary>Plays the state once the others of its layer have ended (at once with PlayNow or when none plays).</summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = this[animation];
			if (s == null) return null;
			if (queue == QueueMode.PlayNow || !LayerPlaying(s.layer)) Play(animation, mode);
			else queued.Add(s);
			return s;
		}
		bool LayerPlaying(int layer) { foreach (AnimationState s in States()) if (s.enabled && s.layer == layer) return true; return false; }
		public void Stop() { foreach (AnimationState s in States()) { s.enabled = false; s.time = 0f; } queued.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return States().ToArray().GetEnumerator(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in States().ToArray()) if (s.enabled) s.Advance(dt);
			while (queued.Count > 0 && !LayerPlaying(queued[0].layer)) {
				AnimationState s = queued[0];
				queued.RemoveAt(0);
				Play(s.name);
			}
		}
		/// <summary>Calls the event's function on the scripts of this object, with the parameter its method takes.</summary>
		internal void Fire(AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in gameObject.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || !Messages.Has(b, e.functionName)) continue;
				received = true;
				Type p = Messages.ParamType(b, e.functionName);
				object arg = p == null ? null : p == typeof(string) ? e.stringParameter : p == typeof(int) ? e.intParameter
					: p == typeof(float) ? e.floatParameter : p == typeof(AnimationEvent) ? e : null;
				Messages.Send(b, e.functionName, arg, p != null);
			}
			if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
		}
	}

	/// <summary>Has no samples: its length is set by whoever makes it (a stand-in extension).</summary>
	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	/// <summary>Plays nothing: it keeps its settings, counts as playing for the clip's length, and records PlayOneShot clips in oneShotsPlayed.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		/// <summary>The clips given to PlayOneShot, in order (not Unity API).</summary>
		public readonly List<AudioClip> oneShotsPlayed = new List<AudioClip>();
		[NonSerialized] float startedAt = float.NaN;
		public bool isPlaying {
			get {
				if (float.IsNaN(startedAt) || clip == null) return false;
				return loop || Time.time - startedAt < clip.length / Math.Max(Math.Abs(pitch), 0.01f);
			}
		}
		internal override void Turned(bool on) { if (on && playOnAwake && clip != null) Play(); }
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = float.NaN; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { oneShotsPlayed.Add(clip); }
		/// <summary>As Unity: a temporary "One shot audio" object that plays the clip and goes away after it.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip; s.volume = volume;
			s.Play();
			Object.Destroy(go, clip != null ? clip.length : 0f);
		}
	}
	public sealed class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
	}
}
