// Stands in for the Unity 4 engine (UnityEngine): GameObject, Component, Transform, Behaviour, MonoBehaviour and script messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool activeSelfField = true;
		/// <summary>Set by EngineLoop.MakePrefab on a root: its tree is an asset, outside the scene.</summary>
		internal bool assetRoot;
		internal bool dying;
		Transform tf;
		/// <summary>
		/// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// This stub stores any number as the layer, unlike Unity, which refuses a layer outside 0
		/// to 31 and logs an error.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool unused)
		{
			this.name = name;
			tf = (Transform)CreateComponent(typeof(Transform));
		}

		public Transform transform { get { return tf; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		internal bool isAsset { get { return tf.root.gameObject.assetRoot; } }
		internal bool ActiveChain { get { return activeSelfField && (tf.parent == null || tf.parent.gameObject.ActiveChain); } }
		public bool activeInHierarchy { get { return !destroyed && !dying && ActiveChain && !isAsset; } }

		/// <summary>Turning a tree on wakes its scripts (Awake, OnEnable); turning it off sends OnDisable and stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (activeSelfField == value || destroyed) return;
			activeSelfField = value;
			RefreshTree();
		}
		internal void SetActiveQuiet(bool value) { activeSelfField = value; }
		internal void RefreshTree()
		{
			foreach (GameObject go in Subtree())
				foreach (Component c in go.components.ToArray()) c.Refresh();
		}
		internal void Activate(bool unused) { RefreshTree(); }

		/// <summary>This object and all below it, parents first.</summary>
		internal List<GameObject> Subtree()
		{
			var list = new List<GameObject>();
			AddTree(list);
			return list;
		}
		void AddTree(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform c in tf.children) c.gameObject.AddTree(list);
		}

		internal Component CreateComponent(Type type)
		{
			Component.constructingOwner = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { Component.constructingOwner = null; }
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) EngineLoop.behaviours.Add((MonoBehaviour)c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			// Only the first type named by a RequireComponent is added here; Unity also adds the
			// second and third types that the attribute can name.
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = CreateComponent(componentType);
			c.Refresh();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>The first match on this object or below, among active objects (Unity 4).</summary>
		internal Component GetComponentInChildren(Type type)
		{
			foreach (GameObject go in Subtree())
				if (go.ActiveChain) foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>() { return Collect<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(includeInactive); }
		T[] Collect<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (GameObject go in Subtree())
				if (includeInactive || go.ActiveChain)
					foreach (Component c in go.components) if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>OnDisable for the whole tree, then OnDestroy, then the objects are gone.</summary>
		internal override void DestroyNow()
		{
			if (destroyed) return;
			List<GameObject> tree = Subtree();
			foreach (GameObject go in tree) go.dying = true;
			foreach (GameObject go in tree) foreach (Component c in go.components.ToArray()) c.Refresh();
			foreach (GameObject go in tree) foreach (Component c in go.components.ToArray()) if (!(c is Transform)) c.DestroyNow();
			Transform p = tf.parent;
			if (p != null) p.children.Remove(tf);
			foreach (GameObject go in tree) {
				go.tf.DestroyTransform();
				go.BaseDestroy();
			}
		}
		void BaseDestroy() { base.DestroyNow(); }
	}

	public class Component : Object
	{
		[ThreadStatic] internal static GameObject constructingOwner;
		GameObject owner;
		/// <summary>Set while the component is being destroyed: it no longer counts as enabled.</summary>
		[NonSerialized] internal bool dying;

		public Component() { owner = constructingOwner; }

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner != null ? owner.transform : null; } }
		public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Animation animation { get { return owner.animation; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
		public Light light { get { return owner.light; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		/// <summary>Brings the component's messages in line with its object's state (see Behaviour, MonoBehaviour).</summary>
		internal virtual void Refresh() { }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform) { Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead."); return; }
			dying = true;
			Refresh();
			Destroying();
			if (owner != null) owner.components.Remove(this);
			if (this is MonoBehaviour) EngineLoop.Forget((MonoBehaviour)this);
			base.DestroyNow();
		}
		/// <summary>Called once, after OnDisable, while the component is destroyed (MonoBehaviour sends OnDestroy).</summary>
		internal virtual void Destroying() { }
		internal void DestroyTransform() { base.DestroyNow(); }
	}

	public class Behaviour : Component
	{
		internal bool enabledSelf = true;
		/// <summary>True between the OnEnable and the OnDisable that the stand-in sent.</summary>
		[NonSerialized] internal bool isOn;

		public bool enabled {
			get { return enabledSelf; }
			set { if (enabledSelf == value) return; enabledSelf = value; Refresh(); }
		}
		internal override void Refresh()
		{
			bool want = !dying && !destroyed && enabledSelf && gameObject != null && gameObject.activeInHierarchy;
			if (want == isOn) return;
			isOn = want;
			Turned(want);
		}
		/// <summary>Called when the behaviour becomes (or stops being) enabled and active.</summary>
		internal virtual void Turned(bool on) { }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		internal override void Refresh()
		{
			if (destroyed || gameObject == null) return;
			bool active = !dying && gameObject.activeInHierarchy;
			if (active && !awoken) {
				awoken = true;
				Messages.Send(this, "Awake");
				if (destroyed || dying) return;
			}
			if (awoken) base.Refresh();
			if (!active) EngineLoop.StopCoroutines(this, null);
		}
		internal override void Destroying() { if (awoken) Messages.Send(this, "OnDestroy"); }
		internal override void Turned(bool on) { Messages.Send(this, on ? "OnEnable" : "OnDisable"); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.Send(this, methodName, value, value != null) as IEnumerator;
			if (routine == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, methodName); }
	}

	/// <summary>Script messages, found by name on the script's class and its bases, whatever their access, as Unity does.</summary>
	static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		/// <summary>The methods of that name: the one without parameters first, then one with a single parameter.</summary>
		static MethodInfo[] Find(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (cache.TryGetValue(key, out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && none == null) none = m;
					else if (n == 1 && one == null) one = m;
				}
			}
			found = new[] { none, one };
			cache[key] = found;
			return found;
		}
		/// <summary>The parameter type of the one-parameter method of that name, when there is no parameterless one.</summary>
		internal static Type ParamType(object target, string name)
		{
			MethodInfo[] m = Find(target.GetType(), name);
			return m[1] != null ? m[1].GetParameters()[0].ParameterType : null;
		}
		internal static bool Has(object target, string name) { MethodInfo[] m = Find(target.GetType(), name); return m[0] != null || m[1] != null; }

		/// <summary>Calls the message if the class has it; an exception is logged as Unity logs it, and null returned.
		/// A Start that returns IEnumerator runs as a coroutine.</summary>
		internal static object Send(object target, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo[] ms = Find(target.GetType(), name);
			MethodInfo m = hasArg ? ms[1] ?? ms[0] : ms[0] ?? ms[1];
			if (m == null) return null;
			object[] args = null;
			if (m.GetParameters().Length == 1) {
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			catch (ArgumentException e) { Debug.LogException(e); return null; }
			if (name == "Start" && result is IEnumerator && target is MonoBehaviour) {
				EngineLoop.StartCoroutine((MonoBehaviour)target, (IEnumerator)result, null);
				return null;
			}
			return result;
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		protected Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position {
			get { return par == null ? lp : par.TransformPoint(lp); }
			set { lp = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		/// <summary>
		/// This is internal in this stub, while Unity offers lossyScale as a public read-only
		/// property.
		/// </summary>
		internal Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = lr * Vector3.Scale(ls, p) + lp;
			return par == null ? w : par.TransformPoint(w);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (par != null) p = par.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, worldUp); }

		/// <summary>Like Unity 4's parent setter, the world position, rotation and scale are kept.</summary>
		public Transform parent {
			get { return par; }
			set {
				if ((object)value != null && value.destroyed) value = null;
				if (ReferenceEquals(value, par)) return;
				for (Transform t = value; t != null; t = t.par)
					if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a transform a child of itself"); return; }
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				Detach();
				if (value != null) AttachQuiet(value);
				position = wp; rotation = wr;
				localScale = par == null ? ws : new Vector3(Div(ws.x, par.lossyScale.x), Div(ws.y, par.lossyScale.y), Div(ws.z, par.lossyScale.z));
				gameObject.RefreshTree();
			}
		}
		void Detach() { if (par != null) { par.children.Remove(this); par = null; } }
		internal void AttachQuiet(Transform p) { par = p; p.children.Add(this); }
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>Enumerates the children as they were when the loop began.</summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
