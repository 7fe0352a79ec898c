// Stands in for the Unity 4 engine (UnityEngine): Object (null rule, Instantiate, Destroy, Find*), ScriptableObject, Resources, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Objects register by id in the shared EngineLoop registry and compare equal to null once
	/// destroyed. Finding, cloning and destroying all go through that registry. Instantiate goes
	/// through Cloner, which rebuilds a GameObject tree, remaps references inside it and copies
	/// component fields by reflection rather than by Unity's serializer.
	/// </summary>
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objName = "";
		/// <summary>Set once the object is destroyed: from then on it equals null.</summary>
		internal bool destroyed;
		internal bool keepOnLoad;
		public HideFlags hideFlags;

		public Object() { EngineLoop.objects[id] = this; }

		public virtual string name { get { return objName; } set { objName = value ?? ""; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }

		/// <summary>Destroyed at the end of the frame (or t seconds of game time later).</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.NegativeInfinity));
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// In this stub allowDestroyingAssets is ignored and any live object is destroyed at once,
		/// assets included; Unity refuses to destroy an asset unless that argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (!IsNull(obj)) obj.DestroyNow(); }
		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
			else target.keepOnLoad = true;
		}

		/// <summary>Marks the object destroyed and lets it go; GameObject and Component override it to send their messages.</summary>
		internal virtual void DestroyNow()
		{
			destroyed = true;
			EngineLoop.objects.Remove(id);
		}
		/// <summary>A shallow copy; Instantiate uses it for objects that are not in a hierarchy.</summary>
		internal virtual Object CloneObject()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++nextId;
			EngineLoop.objects[o.id] = o;
			return o;
		}

		/// <summary>Live objects only: not destroyed, not assets; GameObjects and Components only when active in the hierarchy.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineLoop.objects.Values) if (type.IsInstanceOfType(o) && IsFound(o)) return o;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (Object o in EngineLoop.objects.Values) if (type.IsInstanceOfType(o) && IsFound(o)) list.Add(o);
			return TypedArray(list, type);
		}
		static bool IsFound(Object o)
		{
			if (o.destroyed) return false;
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (o is ScriptableObject || o is Component || o is GameObject) return go == null ? o is ScriptableObject : go.activeInHierarchy;
			return true;
		}
		/// <summary>An array of the asked element type (as Unity returns), so callers may cast it to T[].</summary>
		internal static Object[] TypedArray(List<Object> list, Type type)
		{
			if (!typeof(Object).IsAssignableFrom(type)) type = typeof(Object);
			Object[] a = (Object[])Array.CreateInstance(type, list.Count);
			for (int i = 0; i < a.Length; i++) a[i] = list[i];
			return a;
		}
	}

	/// <summary>Instantiate: copies a GameObject tree with its components' fields, remapping references inside the copy.</summary>
	static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object copy = original.CloneObject();
				copy.name = original.name + "(Clone)";
				copy.destroyed = false;
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			Transform st = src.transform, rt = root.transform;
			if (position.HasValue) { rt.localPosition = position.Value; rt.localRotation = rotation; }
			else { rt.localPosition = st.position; rt.localRotation = st.rotation; }
			rt.localScale = st.localScale;
			root.Activate(true);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag; go.layer = src.layer; go.hideFlags = src.hideFlags;
			go.SetActiveQuiet(src.activeSelf);
			map[src] = go;
			Transform t = go.transform;
			map[src.transform] = t;
			if (parent != null) t.AttachQuiet(parent);
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				map[c] = go.CreateComponent(c.GetType());
			}
			foreach (Transform child in src.transform.children) CopyTree(child.gameObject, t, map);
			return go;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
		/// <summary>The instance fields Unity would carry over: all but [NonSerialized], delegates and the stand-in's own bookkeeping.</summary>
		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && f.DeclaringType.Assembly == typeof(Object).Assembly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					list.Add(f);
				}
			}
			fieldCache[type] = list;
			return list;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledSelf = ((Behaviour)from).enabledSelf;
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, 0));
		}

		/// <summary>Objects are remapped into the copy; arrays, lists and [Serializable] classes of the game are copied deep; anything else is shared.</summary>
		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type type = v.GetType();
			if (type.IsValueType || v is string || depth > 7) return v;
			if (type.IsArray) {
				Array src = (Array)v;
				if (src.Rank != 1) return src.Clone();
				Array a = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < a.Length; i++) a.SetValue(Copy(src.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList src = (IList)v, l = (IList)Activator.CreateInstance(type);
				foreach (object e in src) l.Add(Copy(e, map, depth + 1));
				return l;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !type.FullName.StartsWith("System.")) {
				object c = RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in Fields(type)) f.SetValue(c, Copy(f.GetValue(v), map, depth + 1));
				return c;
			}
			return v;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Send(o, "Awake");
			Messages.Send(o, "OnEnable");
			return o;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		internal override void DestroyNow()
		{
			if (destroyed) return;
			Messages.Send(this, "OnDisable");
			Messages.Send(this, "OnDestroy");
			base.DestroyNow();
		}
	}

	/// <summary>A reference to engine data that is not an Object (AnimationState); compared by reference.</summary>
	public class TrackedReference
	{
		public static bool operator ==(TrackedReference a, TrackedReference b) { return ReferenceEquals(a, b); }
		public static bool operator !=(TrackedReference a, TrackedReference b) { return !ReferenceEquals(a, b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		public static implicit operator bool(TrackedReference r) { return (object)r != null; }
	}

	/// <summary>What Resources.Load gives: the assets the host registered with EngineLoop.RegisterResource.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path)
		{
			Object o;
			return path != null && assets.TryGetValue(path, out o) && o != null ? o : null;
		}
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			if (o == null || type.IsInstanceOfType(o)) return o;
			GameObject go = o as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}
		internal static Object[] LoadAll(string path)
		{
			var list = new List<Object>();
			foreach (var pair in assets) if (pair.Key.StartsWith(path ?? "") && pair.Value != null) list.Add(pair.Value);
			return list.ToArray();
		}
		/// <summary>Every object of the type, inactive ones and assets included.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var list = new List<Object>();
			foreach (Object o in EngineLoop.objects.Values) if (type.IsInstanceOfType(o) && !o.destroyed) list.Add(o);
			return Object.TypedArray(list, type);
		}
		/// <summary>
		/// This stub unloads nothing and returns an operation that is already done; Unity frees the
		/// unreferenced assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.Done(); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	/// <summary>Unity accepts it on classes too (the game puts one on a class).</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
	public sealed class SerializeField : Attribute { }
	/// <summary>Unity 4 puts no target limit on it (the game puts one on an enum).</summary>
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }
}
