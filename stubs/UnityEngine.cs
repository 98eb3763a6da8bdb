// Stand-in for the Unity engine (UnityEngine), which can't be had here: a plain in-memory scene with
// only the members the game calls. Nothing is rendered or played; Engine is the host's frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Unity copies a component's serialized fields into independent objects; here
		/// MemberwiseClone leaves referenced objects, such as lists, shared between the original
		/// and the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original, clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			clone.components = source.components.Select(c => c.Clone(clone)).ToList();
			clone.transform.position = position;
			return clone;
		}
		/// <summary>
		/// Unity destroys at the end of the frame and also accepts a GameObject; here only a
		/// component is taken, and it leaves its object at once.
		/// </summary>
		public static void Destroy(Object component) {
			((Component)component).gameObject.components.Remove((Component)component);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public bool activeSelf = true;
		public string tag = "Untagged";
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Transform transform { get { return (Transform)components[0]; } }
		public void SetActive(bool value) { activeSelf = value; }
		static IEnumerable<GameObject> Active { get { return Engine.objects.Where(o => o.activeSelf).ToList(); } }
		/// <summary>
		/// Unity's Find also matches a path with slashes; here only an exact name on an active
		/// object matches.
		/// </summary>
		public static GameObject Find(string name) { return Active.FirstOrDefault(o => o.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Active.FirstOrDefault(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active.Where(o => o.tag == tag).ToArray(); }
		static Type TypeNamed(string name) {
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
		}
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Component AddComponent(string type) { return AddComponent(TypeNamed(type)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return GetComponent(TypeNamed(type)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		/// <summary>
		/// With no matching method nothing happens here, where Unity's default SendMessage logs an
		/// error.
		/// </summary>
		public void SendMessage(string method, object value = null) {
			foreach (Component c in components.ToList()) c.Call(method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
		internal Component Clone(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.started = false;
			return c;
		}
		internal void Call(string method, object value = null) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		public Vector3 position, localEulerAngles;
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}
	public struct Quaternion { public static Quaternion identity; }

	// The host's part of the engine: the scene's objects and one frame at a time.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		public static void Clear() {
			objects.Clear();
			Time.time = 0;
			Application.levelAsked = -1;
			GUI.drawn.Clear();
		}
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame();
			List<GameObject> scene = objects.ToList();
			Run(scene, "Start", c => !c.started && (c.started = true));
			if (Input.GetMouseButtonDown(0) && Physics.Raycast(new Ray { origin = Input.mousePosition }, out RaycastHit hit))
				hit.collider.gameObject.SendMessage("OnMouseDown");
			Run(scene, "Update", c => c.started);
			Run(scene, "LateUpdate", c => c.started);
			GUI.drawn.Clear();
			// OnGUI runs once per frame here; Unity calls it several times a frame, once per GUI
			// event.
			Run(scene, "OnGUI", c => c.started);
		}
		static void Run(List<GameObject> scene, string method, Func<Component, bool> when) {
			foreach (GameObject o in scene)
				foreach (Component c in o.components.ToList())
					if (o.activeSelf && o.components.Contains(c) && when(c)) c.Call(method);
		}
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public enum KeyCode { None, Escape }
	// The host presses the mouse at a screen point (y from the bottom) or a key, for the next frame.
	public static class Input {
		public static Vector3 mousePosition;
		static bool mouseDown, pressPending;
		static KeyCode key, keyPending;
		public static void Press(float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			pressPending = true;
		}
		public static void PressKey(KeyCode k) { keyPending = k; }
		internal static void NextFrame() {
			mouseDown = pressPending;
			key = keyPending;
			pressPending = false;
			keyPending = KeyCode.None;
		}
		/// <summary>
		/// The button number is ignored, so a press counts for every button number.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
	}

	// Keeps what the last frame drew: label texts, texture names and button skin names, each with its rect (y from the top).
	public static class GUI {
		public static GUISkin skin;
		public static int depth;
		public static List<KeyValuePair<string, Rect>> drawn = new List<KeyValuePair<string, Rect>>();
		static void Draw(string what, Rect r) { drawn.Add(new KeyValuePair<string, Rect>(what, r)); }
		public static void Label(Rect r, string text) { Draw(text, r); }
		public static void DrawTexture(Rect r, Texture t) { Draw(t.name, r); }
		public static void DrawTextureWithTexCoords(Rect r, Texture t, Rect texCoords) { Draw(t.name, r); }
		/// <summary>
		/// Unity's GUI.Button returns true when the mouse is released over it; here it is true on
		/// the frame of the press.
		/// </summary>
		public static bool Button(Rect r, string text) {
			Draw(skin.name, r);
			return Input.GetMouseButtonDown(0) && r.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
		}
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }
	public class Collider : Component { }
	// Its object's position plus or minus size/2, in screen pixels.
	public class BoxCollider : Collider { public Vector3 size; }
	public class Camera : Behaviour {
		public Ray ScreenPointToRay(Vector3 point) { return new Ray { origin = point }; }
	}
	public static class Physics {
		/// <summary>
		/// Unity casts the ray through the 3D scene; here only the ray's origin is tested against
		/// the x and y extent of each active box, and the first match wins.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit {
				collider = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider>()).FirstOrDefault(b => b != null
					&& Math.Abs(ray.origin.x - b.transform.position.x) <= b.size.x / 2 && Math.Abs(ray.origin.y - b.transform.position.y) <= b.size.y / 2)
			};
			return hit.collider != null;
		}
	}

	public static class Resources {
		public static Object Load(string path, Type type) {
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories)
				.FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/') == path);
			if (file == null) return null;
			Object obj = type == typeof(AudioClip) ? new AudioClip() : type == typeof(GUISkin) ? new GUISkin(new Texture2D(file)) : new Texture2D(file);
			obj.name = Path.GetFileNameWithoutExtension(file);
			return obj;
		}
	}
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture {
		// Width and height are the big-endian numbers at bytes 16 and 20 of a PNG.
		public Texture2D(string png) {
			byte[] b = File.ReadAllBytes(png);
			width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
		}
	}
	public class GUIStyleState { public Texture2D background; }
	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal, active;
		public GUIStyle(Texture2D background) { normal = active = new GUIStyleState { background = background }; }
	}
	public class GUISkin : Object {
		public GUIStyle label, button;
		public GUISkin(Texture2D background) { label = new GUIStyle(background); button = new GUIStyle(background); }
	}
	public class AudioClip : Object { }
	public class GUITexture : Behaviour { public Texture texture; }

	public class AudioSource : Behaviour {
		AudioClip playing;
		public bool loop, playOnAwake, isPlaying;
		public List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip { get { return playing; } set { playing = value; Stop(); } }
		public void Play() { isPlaying = true; played.Add(playing); }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		public void Stop() { isPlaying = false; }
	}

	// Saved to a file in the working directory, read back on first use.
	public static class PlayerPrefs {
		const string FileName = "playerprefs.txt";
		static Dictionary<string, string> values;
		static Dictionary<string, string> Values {
			get {
				if (values == null)
					values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static float GetFloat(string key, float defaultValue = 0) { return float.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString()); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + "\t" + p.Value)); }
	}

	public enum RuntimePlatform { WindowsPlayer, Android }
	public static class Application {
		public static int loadedLevel;
		// The level asked for by LoadLevel, for the host to load; -1 while none is.
		public static int levelAsked = -1;
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static bool isEditor;
		/// <summary>
		/// Only records the level; unlike Unity, nothing is loaded.
		/// </summary>
		public static void LoadLevel(int level) { levelAsked = level; }
	}
	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public static class Screen {
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
	}
	/// <summary>
	/// Empty here, while Unity vibrates the device.
	/// </summary>
	public static class Handheld { public static void Vibrate() { } }
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
}
