// Stands in for the Unity 4 engine (UnityEngine): cameras (with a real projection), physics raycasts against collider bounds, and the rendering data holders (renderers, materials, textures, lights, gizmos).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Cameras project through the whole screen size. Physics tests rays against the axis-aligned
	/// world bounds of colliders kept in a static list. Renderers, materials, textures, lights and
	/// particle systems only keep the values set on them, and nothing is drawn or simulated.
	/// </summary>
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
	public enum CubemapFace { PositiveX = 0, NegativeX = 1, PositiveY = 2, NegativeY = 3, PositiveZ = 4, NegativeZ = 5 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public int cullingMask = -1;
		/// <summary>An orthographic camera (the UI's) sees orthographicSize world units up from its centre, at any distance.</summary>
		public bool orthographic;
		public float orthographicSize = 5f;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		/// <summary>
		/// In this stub the pixel size is always the whole screen, since there is no viewport rect;
		/// in Unity it is the size of the camera's own pixel rect.
		/// </summary>
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		internal static readonly List<Camera> all = new List<Camera>();
		public Camera() { all.Add(this); }
		internal override void Destroying() { all.RemoveAll(x => ReferenceEquals(x, this)); }
		float aspect { get { return (float)pixelWidth / pixelHeight; } }

		/// <summary>The first enabled, active camera tagged "MainCamera", else the first enabled, active camera.</summary>
		public static Camera main {
			// Unity returns null when no enabled camera is tagged "MainCamera"; this stub falls
			// back to the first enabled camera, so it gives null only when there is none at all.
			get {
				Camera first = null;
				foreach (Camera c in allCameras) {
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}
		/// <summary>The enabled cameras of active objects.</summary>
		public static Camera[] allCameras {
			get {
				var list = new List<Camera>();
				foreach (Camera c in all) if (c.isOn) list.Add(c);
				return list.ToArray();
			}
		}

		/// <summary>Half-extents of the view at distance z.</summary>
		Vector2 Half(float z)
		{
			if (orthographic) return new Vector2(orthographicSize * aspect, orthographicSize);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}
		/// <summary>Screen pixels plus z = distance in front of the camera, to world space.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector2 half = Half(p.z);
			Vector3 local = new Vector3((p.x / pixelWidth * 2f - 1f) * half.x, (p.y / pixelHeight * 2f - 1f) * half.y, p.z);
			return transform.position + transform.rotation * local;
		}
		/// <summary>World space to screen pixels; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 half = Half(local.z);
			if (half.x == 0f || half.y == 0f) return new Vector3(pixelWidth / 2f, pixelHeight / 2f, local.z);
			return new Vector3((local.x / half.x + 1f) * 0.5f * pixelWidth, (local.y / half.y + 1f) * 0.5f * pixelHeight, local.z);
		}
		/// <summary>From the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
			Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>Raycasts test the world bounds of the enabled colliders of active objects and give the nearest hit.</summary>
	public sealed class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		Physics() { }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (RaycastHit h in Hits(ray, distance, layerMask))
				if (!any || h.distance < hitInfo.distance) { hitInfo = h; any = true; }
			return any;
		}
		static List<RaycastHit> Hits(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Collider.all.ToArray()) {
				if (!c.enabled || c.destroyed || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				// The hit lies on the collider's axis-aligned bounds box, and its normal is the
				// reversed ray direction; Unity hits the collider's real shape and gives that
				// surface's normal.
				if (c.bounds.IntersectRay(ray, out d) && d <= distance)
					hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction });
			}
			return hits;
		}
	}

	/// <summary>Its bounds are the world bounds it is hit by: settable (a stand-in extension), else computed (BoxCollider) or empty.</summary>
	public class Collider : Component
	{
		internal static readonly List<Collider> all = new List<Collider>();
		public bool enabled = true, isTrigger;
		/// <summary>Set bounds, kept relative to the object's position so that they move (and clone) with it.</summary>
		Vector3 setOffset, setSize;
		bool hasSet;
		public Collider() { all.Add(this); }
		internal override void Destroying() { all.RemoveAll(x => ReferenceEquals(x, this)); }
		public Bounds bounds {
			get { return hasSet ? new Bounds(transform.position + setOffset, setSize) : WorldBounds(); }
			set { setOffset = value.center - transform.position; setSize = value.size; hasSet = true; }
		}
		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
		/// <summary>The world box around a local box of the object's transform.</summary>
		internal Bounds Around(Vector3 center, Vector3 size)
		{
			Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
			return b;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Bounds WorldBounds() { return Around(center, size); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		[NonSerialized] bool ownsMaterial;
		public Material sharedMaterial { get { return shared; } set { shared = value; ownsMaterial = false; } }
		/// <summary>As Unity: the first read makes this renderer its own copy of the shared material.</summary>
		public Material material {
			get {
				if (!ownsMaterial && shared != null) { shared = new Material(shared); shared.name += " (Instance)"; }
				ownsMaterial = true;
				return shared;
			}
			set { shared = value; ownsMaterial = true; }
		}
	}
	public class MeshRenderer : Renderer { }
	public sealed class Mesh : Object { }

	public sealed class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;
		public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(0, count)); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}
	public sealed class TrailRenderer : Renderer
	{
		public float time = 5f;
	}


	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();
		static readonly Dictionary<string, Texture> globalTextures = new Dictionary<string, Texture>();
		public static int globalMaximumLOD { get; set; }
		Shader() { }
		/// <summary>Every name finds a shader (there are no shader files); the same name gives the same shader.</summary>
		public static Shader Find(string name)
		{
			Shader s;
			// Unity's Shader.Find returns null for a name with no shader behind it; here a new
			// Shader is made and cached under that name instead.
			if (!byName.TryGetValue(name, out s)) { s = new Shader { name = name }; byName[name] = s; }
			return s;
		}
		public static void SetGlobalTexture(string propertyName, Texture tex) { globalTextures[propertyName] = tex; }
		internal static void ResetState() { byName.Clear(); globalTextures.Clear(); globalMaximumLOD = 0; }
		static Shader() { globalMaximumLOD = int.MaxValue; }
	}

	/// <summary>Keeps the properties set on it.</summary>
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;
		int queue = -1;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; queue = source.queue;
			CopyPropertiesFromMaterial(source);
		}
		void CopyPropertiesFromMaterial(Material m)
		{
			colors = new Dictionary<string, Color>(m.colors); floats = new Dictionary<string, float>(m.floats);
			textures = new Dictionary<string, Texture>(m.textures);
			offsets = new Dictionary<string, Vector2>(m.offsets);
		}
		internal override Object CloneObject() { Material m = (Material)base.CloneObject(); m.CopyPropertiesFromMaterial(this); return m; }
		/// <summary>
		/// With no value set, this stub gives 2000 whatever the shader is; Unity gives the shader's
		/// own queue.
		/// </summary>
		public int renderQueue { get { return queue >= 0 ? queue : 2000; } set { queue = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string p, Color c) { colors[p] = c; }
		public Color GetColor(string p) { Color c; return colors.TryGetValue(p, out c) ? c : Color.white; }
		public void SetFloat(string p, float f) { floats[p] = f; }
		public void SetTexture(string p, Texture t) { textures[p] = t; }
		public Texture GetTexture(string p) { Texture t; return textures.TryGetValue(p, out t) ? t : null; }
		public void SetTextureOffset(string p, Vector2 o) { offsets[p] = o; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	/// <summary>Pixel arrays per mip level, kept as set; Apply(true) rebuilds the smaller levels by averaging.</summary>
	public sealed class Texture2D : Texture
	{
		Color[][] levels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width; h = height; this.format = format;
			levels = Pixels.Levels(width, height, mipmap);
		}
		internal override Object CloneObject() { Texture2D t = (Texture2D)base.CloneObject(); t.levels = Pixels.Copy(levels); return t; }
		public int mipmapCount { get { return levels.Length; } }
		public Color[] GetPixels(int miplevel = 0) { return (Color[])levels[miplevel].Clone(); }
		public void SetPixels(Color[] colors, int miplevel = 0) { Pixels.Set(levels[miplevel], colors); }
		/// <summary>
		/// makeNoLongerReadable is ignored here, so GetPixels keeps working afterwards; in Unity,
		/// passing true makes later pixel reads fail.
		/// </summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { if (updateMipmaps) Pixels.Mipmaps(levels, w, h); }
	}

	public sealed class Cubemap : Texture
	{
		readonly Color[][][] faces = new Color[6][][];
		public TextureFormat format { get; private set; }
		public Cubemap(int size, TextureFormat format, bool mipmap)
		{
			w = h = size; this.format = format;
			for (int f = 0; f < 6; f++) faces[f] = Pixels.Levels(size, size, mipmap);
		}
		public Color[] GetPixels(CubemapFace face, int miplevel = 0) { return (Color[])faces[(int)face][miplevel].Clone(); }
		public void SetPixels(Color[] colors, CubemapFace face, int miplevel = 0) { Pixels.Set(faces[(int)face][miplevel], colors); }
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { if (updateMipmaps) foreach (Color[][] f in faces) Pixels.Mipmaps(f, w, h); }
	}

	static class Pixels
	{
		internal static Color[][] Levels(int w, int h, bool mipmap)
		{
			var list = new List<Color[]>();
			do { list.Add(new Color[Math.Max(1, w) * Math.Max(1, h)]); w /= 2; h /= 2; } while (mipmap && (w > 0 || h > 0));
			return list.ToArray();
		}
		internal static Color[][] Copy(Color[][] levels)
		{
			var c = new Color[levels.Length][];
			for (int i = 0; i < c.Length; i++) c[i] = (Color[])levels[i].Clone();
			return c;
		}
		internal static void Set(Color[] level, Color[] colors)
		{
			if (colors == null || colors.Length != level.Length) throw new ArgumentException("SetPixels: " + (colors == null ? 0 : colors.Length) + " pixels given, " + level.Length + " expected");
			Array.Copy(colors, level, level.Length);
		}
		/// <summary>Each level from the one above, by 2x2 averages.</summary>
		internal static void Mipmaps(Color[][] levels, int w, int h)
		{
			for (int l = 1; l < levels.Length; l++) {
				int pw = Math.Max(1, w), ph = Math.Max(1, h);
				w = Math.Max(1, w / 2); h = Math.Max(1, h / 2);
				for (int y = 0; y < h; y++)
					for (int x = 0; x < w; x++) {
						int x0 = Math.Min(2 * x, pw - 1), x1 = Math.Min(2 * x + 1, pw - 1), y0 = Math.Min(2 * y, ph - 1), y1 = Math.Min(2 * y + 1, ph - 1);
						Color[] p = levels[l - 1];
						levels[l][y * w + x] = (p[y0 * pw + x0] + p[y0 * pw + x1] + p[y1 * pw + x0] + p[y1 * pw + x1]) * 0.25f;
					}
			}
		}
	}

	public sealed class Flare : Object { }
	public sealed class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1f, shadowStrength = 1f;
		public Flare flare;
	}


	/// <summary>Play/Stop keep their state; no particles are simulated.</summary>
	public sealed class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play(bool withChildren = true) { Each(withChildren, p => p.playing = true); }
		public void Stop(bool withChildren = true) { Each(withChildren, p => p.playing = false); }
		public void Clear(bool withChildren = true) { }
		void Each(bool withChildren, Action<ParticleSystem> a)
		{
			if (!withChildren) { a(this); return; }
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
		}
	}

	public sealed class RenderSettings
	{
		RenderSettings() { }
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
	}

	/// <summary>Draws nothing (there is no editor).</summary>
	public sealed class Gizmos
	{
		Gizmos() { }
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public sealed class GUILayoutOption { }
	/// <summary>There is no immediate-mode GUI: nothing is drawn and no button is ever clicked.</summary>
	public class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
	}
}
