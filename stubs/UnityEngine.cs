// Stand-in for the Unity 4 engine (namespace UnityEngine): a plain scene of GameObjects, prefabs,
// a frame loop, messages and the math the scripts use. It simulates no physics, draws nothing and
// plays no sound: components keep the values set on them. The host (example or test) drives it
// through the Engine class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>The engine's own part, run by the host: scene, scenes to load, resources, frames, input.</summary>
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static string clickedButton;
		public static bool quitCalled;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(float time, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static List<(MonoBehaviour behaviour, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Empties the scene, the timers, the input and the saved prefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			invokes.Clear(); routines.Clear(); keysDown.Clear();
			clickedButton = null; quitCalled = false; Application.loadedLevelName = null;
			Time.time = 0; Time.deltaTime = 0.02f; Time.timeScale = 1;
			Input.acceleration = new Vector3(0, 0, 0);
			PlayerPrefs.values.Clear();
		}

		/// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject o in go.Tree()) objects.Remove(o);
			return go;
		}

		/// <summary>One frame: Start, FixedUpdate, Invoke, Update, coroutines, LateUpdate, OnGUI.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> fresh;
			while ((fresh = Behaviours(false)).Count > 0)
				foreach (MonoBehaviour mb in fresh)
					if (!mb.started && Live(mb)) { mb.started = true; Call(mb, "Start", null); }
			Each("FixedUpdate");
			foreach (var inv in invokes.FindAll(i => i.time <= Time.time + 0.001f))
			{
				invokes.Remove(inv);
				if (!inv.behaviour.destroyed) Call(inv.behaviour, inv.method, null);
			}
			Each("Update");
			foreach (var r in routines.ToArray())
				if (r.behaviour.destroyed || !r.routine.MoveNext()) routines.Remove(r);
			Each("LateUpdate");
			Each("OnGUI");
			keysDown.Clear();
			clickedButton = null;
		}

		/// <summary>Runs frames until the given seconds of game time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 0.0001f) Frame();
		}

		static List<MonoBehaviour> Behaviours(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.enabled && mb.started == started) list.Add(mb);
			return list;
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Behaviours(true)) if (Live(mb)) Call(mb, method, null);
		}

		// A script run earlier in the same pass may have destroyed or turned off this one.
		static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void Call(MonoBehaviour mb, string name, object[] args)
		{
			string key = mb.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object tests false here as in Unity. However, == is not overridden, so a
		/// destroyed object still compares unequal to null, while Unity makes it compare equal.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, src.transform.position, src.transform.rotation);
		}

		/// <summary>Clones the object with its children and components into the scene, named X(Clone).
		/// References inside the copied hierarchy point at the copies, as in the engine.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = src.Clone(map);
			foreach (Object o in map.Values) if (o is Component c) Remap(c, map);
			copy.name = src.name + "(Clone)";
			copy.transform.parentTransform = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.objects.AddRange(copy.Tree());
			return map[original];
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
					else if (v is Object[] arr)
					{
						var copy = (Object[])arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out Object e)) copy[i] = e;
						f.SetValue(c, copy);
					}
				}
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				// Destruction takes effect at once here, while Unity delays it until after the
				// current Update loop.
				foreach (GameObject o in go.Tree())
				{
					o.destroyed = true;
					Engine.objects.Remove(o);
					foreach (Component c in o.components) c.destroyed = true;
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		internal Object CloneRaw() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool keepOnLoad;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			foreach (Type t in types) AddComponent(t);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject go in Tree())
				if (go.activeInHierarchy && go.GetComponent<T>() is T c) return c;
			return null;
		}

		/// <summary>Calls the named method on every script of this object, as the engine and NGUI deliver events.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message no script answers is dropped silently here, while Unity's SendMessage logs
			// an error by default when nothing receives it.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) Engine.Call(mb, methodName, new[] { value });
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		internal List<GameObject> Tree()
		{
			var list = new List<GameObject> { this };
			foreach (Transform t in transform.children) list.AddRange(t.gameObject.Tree());
			return list;
		}

		internal GameObject Clone(Dictionary<Object, Object> map)
		{
			var go = (GameObject)CloneRaw();
			go.keepOnLoad = false;
			go.components = new List<Component>();
			map[this] = go;
			foreach (Component c in components)
			{
				var copy = (Component)c.CloneRaw();
				copy.gameObject = go;
				if (copy is MonoBehaviour mb) mb.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			go.transform.children = new List<Transform>();
			foreach (Transform child in transform.children)
			{
				GameObject cg = child.gameObject.Clone(map);
				cg.transform.parentTransform = go.transform;
				go.transform.children.Add(cg.transform);
			}
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((Time.time + time, this, methodName));
		}

		/// <summary>Runs the routine up to its first yield now, then resumes it once each frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// The value a routine yields is ignored, so every routine resumes on the next frame,
			// while Unity waits as the yielded instruction asks. This version also returns
			// nothing, where Unity returns a Coroutine.
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Reparents and keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 pos = position; Quaternion rot = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos; rotation = rot;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		/// <summary>Turns the forward axis toward the target, keeping the world up.</summary>
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude == 0) return;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-(float)Math.Atan2(d.y, flat) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class Renderer : Component { public bool enabled = true; }
	public class Camera : Behaviour
	{
		/// <summary>The first camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.camera) return go.camera;
				return null;
			}
		}
	}
	public class Rigidbody : Component { public Vector3 velocity; public Vector3 centerOfMass; public bool isKinematic; }
	public class Collider : Component { }
	public class WheelCollider : Collider { public float motorTorque; public float brakeTorque; public float steerAngle; public float rpm; }
	public class GUIText : Behaviour { public string text; }
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only raises the flag, which stays up until Stop; in Unity isPlaying turns false
		/// once the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>What the engine hands to OnCollisionEnter: the object hit.</summary>
	public class Collision
	{
		public Transform transform;
		public Collision(Transform hit) { transform = hit; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		/// <summary>Straight-line blend of a toward b; t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Rotation about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double h = degrees * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>Euler angles in degrees, each kept in 0..360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double m12 = 2 * (y * z - x * w), m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
				double m00 = 1 - 2 * (y * y + z * z), m20 = 2 * (x * z - y * w);
				double ex = Math.Asin(Math.Max(-1, Math.Min(1, -m12))), ey, ez;
				if (Math.Abs(m12) < 0.9999) { ey = Math.Atan2(m02, m22); ez = Math.Atan2(m10, m11); }
				else { ey = Math.Atan2(-m20, m00); ez = 0; }
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set { this = Euler(value); }
		}

		static float Wrap(double radians)
		{
			float d = (float)(radians * Mathf.Rad2Deg) % 360;
			if (d < 0) d += 360;
			return d >= 359.9999f ? 0 : d + 0f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }

		/// <summary>Lerp that goes the short way round 360 degrees.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) delta -= 360;
			return a + delta * Clamp(t, 0, 1);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 acceleration;
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// The sizes are fixed here, while Unity reports the real screen or window.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
	}

	public class GUILayoutOption { }

	/// <summary>Draws nothing; Button is true for the button the host clicked this frame.</summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void FlexibleSpace() { }
		public static bool Button(string text, params GUILayoutOption[] options) { return text == Engine.clickedButton; }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName;

		/// <summary>Clears the scene but for the objects kept on load, then builds the named scene.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.transform.parentTransform == null && !go.keepOnLoad) Object.Destroy(go);
			// Builds the new scene at once and throws KeyNotFoundException for an unregistered
			// name. Unity finishes the load on a later frame and logs an error for a scene it
			// cannot load.
			Engine.scenes[name]();
		}

		public static void Quit() { Engine.quitCalled = true; }
	}

	/// <summary>
	/// Load throws KeyNotFoundException for a path with nothing registered, where Unity's
	/// Resources.Load returns null.
	/// </summary>
	public static class Resources
	{
		/// <summary>The blank placeholder the host registered for the path.</summary>
		public static Object Load(string path) { return Engine.resources[path]; }
		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Saved preferences, kept in memory.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		/// <summary>
		/// Nothing is written anywhere, so the values last only for the process, unlike Unity,
		/// which stores them persistently.
		/// </summary>
		public static void Save() { }
	}

	/// <summary>The games service: each report is recorded and answered as done.</summary>
	public static class Social
	{
		public static List<string> reports = new List<string>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reports.Add(achievementID + ":" + progress);
			callback(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reports.Add(board + ":" + score);
			callback(true);
		}
	}

	/// <summary>
	/// Both attributes do nothing here; in Unity they add a script to the Component menu or run it
	/// in the editor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
