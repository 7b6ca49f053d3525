// Stand-in for the Unity engine (UnityEngine), which can't run here: the members the scripts call,
// and a small host part (Engine) that runs a scene's frames as the engine does. No rendering, sound or device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None, HideAndDontSave = 61 }
	public enum ColorSpace { Gamma, Linear }
	public enum AnisotropicFiltering { Disable, ForceEnable }
	public enum ShadowProjection { CloseFit, StableFit }
	public enum KeyCode { Escape, A }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			// Only the object's own components are copied, field by field; children are not cloned
			// and references to the source are not redirected to the copy, unlike Unity.
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(clone);
			}
			return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.localRotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			// Destruction happens immediately here; Unity waits until the end of the current
			// frame.
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				GameObject.scene.Remove(g);
				foreach (Transform child in g.transform.children.ToList())
					Destroy(child.gameObject);
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					// Only OnDestroy is sent; Unity sends OnDisable first to an enabled behaviour
					// on an active object.
					if (c is MonoBehaviour b)
						Engine.Call(b, "OnDestroy");
				}
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b)
					Engine.Call(b, "OnDestroy");
			}
		}

		public static void DestroyImmediate(Object obj) { Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			AddComponent(typeof(Transform));
			scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag: no OnEnable or OnDisable is sent, as Unity would send.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T GetComponentInChildren<T>()
		{
			// Inactive children are searched too, unlike Unity's default, which skips them.
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>())
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			// Awake waits for the next Frame; Unity calls it during AddComponent on an active
			// object.
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) { return scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }

		public void SendMessage(string methodName, object value = null)
		{
			// With no receiver nothing happens; Unity's default logs an error.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				// Turning a behaviour on sends no OnEnable, as Unity would.
				if (was && !value && this is MonoBehaviour b)
					Engine.Call(b, "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentTransform; } }
		public Vector3 position
		{
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}
		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAngles); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform)
				parentTransform.children.Remove(this);
			parentTransform = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// Disabled cameras qualify here; Unity's main is the first enabled one tagged
				// MainCamera.
				return GameObject.scene.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		/// <summary>
		/// Returns the point unchanged; no projection is done.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public class Collider : Component { }

	public class Animation : Behaviour
	{
		public readonly List<string> played = new List<string>();
		public void CrossFade(string animation, float fadeLength) { played.Add(animation); }
	}

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
	}

	public class Sprite : Object { }
	public class Texture : Object { }
	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class GUISkin : Object { }

	public class Shader : Object
	{
		public bool isSupported = true;
		/// <summary>
		/// Always returns a shader, where Unity returns null for an unknown name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader { get; set; }
		Material() { }
		public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {z})"); }
	}

	/// <summary>Kept as the euler angles it stands for: no renderer here does rotation maths.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
		public override string ToString() { return eulerAngles.ToString(); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() { return FormattableString.Invariant($"({x}, {y}, {width}, {height})"); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key); }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this run only; Unity saves prefs to disk.
		/// </summary>
		static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>The level a script asked for; the host loads it and clears this.</summary>
		public static string levelAsked { get; set; }
		public static bool quitAsked { get; private set; }
		/// <summary>
		/// Only records the name for the host to load; LoadLevelAsync returns nothing instead of an
		/// AsyncOperation.
		/// </summary>
		public static void LoadLevel(string name) { levelAsked = name; }
		public static void LoadLevelAsync(string name) { levelAsked = name; }
		/// <summary>
		/// Only sets quitAsked, where Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { quitAsked = true; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 800;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
		public static float shadowDistance { get; set; }
		public static float lodBias { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static int antiAliasing { get; set; }
		public static ShadowProjection shadowProjection { get; set; }
		public static int shadowCascades { get; set; }
		public static ColorSpace activeColorSpace { get; set; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects { get; set; } = true;
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; }
		/// <summary>What this frame's OnGUI drew.</summary>
		public static readonly List<string> drawn = new List<string>();
		/// <summary>
		/// Never reports a click, so such a button's action can't fire; Unity returns true when
		/// clicked.
		/// </summary>
		public static bool Button(Rect position, Texture image)
		{
			drawn.Add("Button " + position + " " + image);
			return false;
		}
	}

	/// <summary>The engine's part: runs the scene's behaviours frame by frame, as the host asks.</summary>
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float resumeAt; }
		static readonly List<Routine> routines = new List<Routine>();

		/// <summary>The scene's live objects.</summary>
		public static List<GameObject> objects { get { return GameObject.scene.ToList(); } }

		/// <summary>Holds a key down for the next frame.</summary>
		public static void Hold(KeyCode key) { Input.held.Add(key); }

		/// <summary>One frame: Awake and Start for new behaviours, then Update, coroutines, LateUpdate and OnGUI.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			// Time moves by a fixed 0.02 seconds a frame by default, not by measured time as in
			// Unity.
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Live(b => !b.awoken))
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Live(b => !b.started && b.enabled))
			{
				b.started = true;
				if (Call(b, "Start") is IEnumerator steps)
					Step(new Routine { owner = b, steps = steps });
			}
			foreach (MonoBehaviour b in Live(b => b.started && b.enabled))
				Call(b, "Update");
			foreach (Routine r in routines.ToList())
				if (!r.owner.gameObject.activeInHierarchy || r.owner.destroyed)
					routines.Remove(r);
				else if (Time.time >= r.resumeAt)
					Step(r);
			foreach (MonoBehaviour b in Live(b => b.started && b.enabled))
				Call(b, "LateUpdate");
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live(b => b.started && b.enabled))
				Call(b, "OnGUI");
			Input.held.Clear();
		}

		/// <summary>Unloads the scene: every object destroyed, every coroutine stopped.</summary>
		public static void Unload()
		{
			foreach (GameObject g in GameObject.scene.ToList())
				Object.Destroy(g);
			routines.Clear();
		}

		static IEnumerable<MonoBehaviour> Live(Func<MonoBehaviour, bool> which)
		{
			foreach (MonoBehaviour b in GameObject.scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
				if (!b.destroyed && b.gameObject.activeInHierarchy && which(b))
					yield return b;
		}

		static void Step(Routine r)
		{
			routines.Remove(r);
			try
			{
				if (!r.steps.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Debug.Log(e);
				return;
			}
			r.resumeAt = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		/// <summary>Calls a message such as Update on a behaviour, if it has one; an exception is logged, as the engine does.</summary>
		internal static object Call(MonoBehaviour b, string message, object value = null)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
				if (m == null)
					continue;
				try
				{
					return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
				}
				catch (TargetInvocationException e)
				{
					Debug.Log(e.InnerException);
					return null;
				}
			}
			return null;
		}
	}
}
