// Stand-in for the Unity engine (UnityEngine.dll). The engine is not rebuilt: this holds only what the game's
// scripts call, working as Unity runs them (objects, components, messages, coroutines, frames, levels, input,
// WWW, PlayerPrefs, Resources), and Engine, the few calls with which a host drives frames, keys and levels.
// Nothing is drawn or heard: textures, clips and animations are names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class HideInInspector : Attribute {}

	public struct Vector2 { public float x, y; public Vector2(float x, float y) { this.x = x; this.y = y; } }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion { public static Quaternion identity; }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	/// <summary>
	/// This stub has only eight keys, while Unity's KeyCode has many more, so Enum.Parse of any
	/// other key name fails here.
	/// </summary>
	public enum KeyCode { Alpha1, Alpha2, Alpha7, Alpha8, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum WrapMode { Default, Once, Loop }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Mathf { public static float Abs(float f) { return Math.Abs(f); } }

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	/// <summary>
	/// This stub uses a fixed 800 by 480 screen, while Unity reports the real display size.
	/// </summary>
	public static class Screen { public static int width = 800, height = 480; }

	/// <summary>
	/// These are plain writable fields in this stub; in Unity, time and deltaTime are read-only and
	/// advanced by the engine.
	/// </summary>
	public static class Time { public static float time, deltaTime, timeScale = 1f; }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		/// <summary>
		/// True only for keys given to Engine.Press since the last frame ended, not for a real
		/// device as in Unity.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	/// <summary>
	/// This stub keeps ints only and in memory, so nothing survives the process; Unity saves
	/// PlayerPrefs to disk and also stores floats and strings.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// the setting PERSISTENT_DATA_PATH names the folder; by default "PersistentData" in the working folder
		public static string persistentDataPath
		{
			get { return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.GetFullPath("PersistentData"); }
		}
		public static string loadedLevelName;
		internal static string pendingLevel;
		public static void LoadLevel(string name) { pendingLevel = name; }
		/// <summary>
		/// In this stub the call is only logged; Unity calls a JavaScript function of the hosting
		/// web page.
		/// </summary>
		public static void ExternalCall(string function, params object[] args)
		{
			Debug.Log("ExternalCall " + function + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Resources
	{
		// the TextAssets of the project's Resources folder, copied beside the binary
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public class Object
	{
		private string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// This stub destroys at once, while Unity delays the destruction until the current update
		/// loop ends.
		/// </summary>
		public static void Destroy(Object obj) { DestroyImmediate(obj); }

		public static void Destroy(Object obj, float delay) { Engine.After(delay, () => DestroyImmediate(obj)); }

		public static void DestroyImmediate(Object obj)
		{
			GameObject g = obj as GameObject;
			if (g == null)
			{
				Component c = (Component)obj;
				Engine.Disable(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in g.transform.children.ToArray())
				DestroyImmediate(child.gameObject);
			foreach (Component c in g.components.ToArray())
				DestroyImmediate(c);
			g.destroyed = true;
			g.transform.parent = null;
			Engine.objects.Remove(g);
		}

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).persistent = true; }

		// the components of the active objects, in the order they were made
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		// a copy of a placeholder "prefab": the object and its components, active at the given place
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awake = clone.started = false;
				copy.components.Add(clone);
			}
			Engine.Wake(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool persistent;
		private bool isActive = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value)
					return;
				if (!value)
					foreach (Component c in components.ToArray())
						Engine.Disable(c);
				isActive = value;
				if (value)
					Engine.Wake(this, true);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (type != typeof(Transform))
				Engine.Wake(this);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public GUITexture guiTexture { get { return (GUITexture)GetComponent(typeof(GUITexture)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }

		// calls the method on every script of the object; one that returns IEnumerator starts as a coroutine
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				Engine.Send(b, methodName, value);
		}

		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject g in Engine.Live().Where(g => g.name == names[0]))
			{
				GameObject found = g;
				foreach (string name in names.Skip(1))
				{
					found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(c => c.name == name && c.active);
					if (found == null)
						break;
				}
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, started;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// In this stub, localPosition is the same as position and children do not follow their
		/// parent, while in Unity localPosition is relative to the parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		/// <summary>
		/// This stub does nothing here, while Unity rotates the transform to face the target.
		/// </summary>
		public void LookAt(Vector3 target) {}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				if (!value)
					Engine.Disable(this);
				isEnabled = value;
				if (value && awake && gameObject.active)
					Engine.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.Step(co);
			if (!co.done)
				Engine.coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in Engine.coroutines.Where(co => co.owner == this))
				co.done = true;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Texture2D : Object {}
	public class AudioClip : Object {}
	public class TextAsset : Object { public string text; }
	public class Material : Object { public Color color = new Color(1, 1, 1, 1); }

	public class Camera : Behaviour
	{
		public static Camera mainCamera { get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
	}

	public class GUIText : Behaviour { public string text; }

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		// the rectangle is centred on the object's position and as large as its scale, both in screen fractions
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			return Math.Abs(screenPosition.x / Screen.width - p.x) <= s.x / 2 && Math.Abs(screenPosition.y / Screen.height - p.y) <= s.y / 2;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioClip lastOneShot;
		public bool isPlaying;
		/// <summary>
		/// This stub only sets flags: isPlaying stays true until Pause, whereas in Unity it turns
		/// false when the clip ends, and PlayOneShot only records the clip.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
	}

	public class AnimationState
	{
		public string name;
		public float weight;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState>();
		public bool isPlaying;

		// a placeholder animation of that name is made the first time it is asked for
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = states.FirstOrDefault(s => s.name == name);
				if (state == null)
					states.Add(state = new AnimationState { name = name });
				return state;
			}
		}

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void Rewind(string name) {}
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int value) { AddField(fieldName, value.ToString()); }
	}

	// a real HTTP POST; HttpClient honours the http_proxy setting
	public class WWW
	{
		private static HttpClient client = new HttpClient();
		private Task<string> request;

		public WWW(string url, WWWForm form)
		{
			request = Post(url, form);
		}

		private static async Task<string> Post(string url, WWWForm form)
		{
			HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsStringAsync();
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
	}

	public class AndroidJavaObject
	{
		protected string className;
		public AndroidJavaObject(string className) { this.className = className; }
	}

	// Android's Java classes are not here: the calls are logged
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}
		/// <summary>
		/// This stub gives default(T), which is null for reference types, instead of reading the
		/// Java field.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void SetStatic(string fieldName, object value) { Debug.Log(className + "." + fieldName + " = " + value); }
		public void CallStatic(string methodName, params object[] args) { Debug.Log(className + "." + methodName + "()"); }
	}

	// What a host calls to do the engine's part: build levels, run frames, press keys.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		private static Queue<Action> answers = new Queue<Action>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static bool loading;
		private static int frame;
		private static float fixedTime;
		public static Action<string> BuildLevel;

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.active).ToArray(); }

		private static IEnumerable<MonoBehaviour> Scripts()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awake && b.enabled).ToArray();
		}

		// a plug-in's answer, handed to the scripts at the start of the next frame
		public static void Later(Action answer) { answers.Enqueue(answer); }

		internal static void After(float seconds, Action action) { timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action)); }

		public static void Press(KeyCode key) { Input.down.Add(key); }

		// a new object's scripts get Awake and OnEnable at once, or after the level that makes them is built
		internal static void Wake(GameObject g, bool enable = false)
		{
			if (loading || !g.active)
				return;
			foreach (Component c in g.components.ToArray())
			{
				if (c.destroyed || !g.active)
					return;
				bool wasAwake = c.awake;
				c.awake = true;
				if (!wasAwake)
					Send(c, "Awake");
				if ((!wasAwake || enable) && c is Behaviour && ((Behaviour)c).enabled && !c.destroyed)
					Send(c, "OnEnable");
			}
		}

		internal static void Disable(Component c)
		{
			if (c.awake && !c.destroyed && c.gameObject.active && c is Behaviour && ((Behaviour)c).enabled)
				Send(c, "OnDisable");
		}

		// calls a message as Unity does: public or private, with or without its parameter
		internal static void Send(Component c, string name, object arg = null)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null)
				return;
			object result = null;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(c.GetType().Name + "." + name + ": " + e.InnerException);
			}
			if (result is IEnumerator && c is MonoBehaviour)
				((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
		}

		internal static void Step(Coroutine co)
		{
			co.frame = frame;
			try
			{
				co.done = co.done || !co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(co.owner.GetType().Name + " coroutine: " + e);
				co.done = true;
			}
			if (co.done)
				return;
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds)
				co.resumeAt = Time.time + ((WaitForSeconds)co.wait).seconds;
		}

		private static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForSeconds)
				return Time.time >= co.resumeAt;
			if (co.wait is WWW)
				return ((WWW)co.wait).isDone;
			if (co.wait is Coroutine)
				return ((Coroutine)co.wait).done;
			return frame > co.frame;
		}

		// one frame of dt seconds (scaled by Time.timeScale): Start, FixedUpdate, Update, coroutines, level load
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			while (answers.Count > 0)
				answers.Dequeue()();
			foreach (KeyValuePair<float, Action> timer in timers.Where(t => t.Key <= Time.time).ToArray())
			{
				timers.Remove(timer);
				timer.Value();
			}
			foreach (MonoBehaviour b in Scripts().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
				foreach (MonoBehaviour b in Scripts())
					Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in Scripts().Where(b => b.started && !b.destroyed))
				Send(b, "Update");
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.owner && co.owner.gameObject.active && Ready(co))
					Step(co);
				if (co.done || !co.owner)
					coroutines.Remove(co);
			}
			Input.down.Clear();
			if (Application.pendingLevel != null)
				Load(Application.pendingLevel);
		}

		// unloads all but the DontDestroyOnLoad objects, builds the level, wakes it, then OnLevelWasLoaded
		private static void Load(string level)
		{
			Application.pendingLevel = null;
			foreach (GameObject g in objects.Where(g => !g.persistent && g.transform.parent == null).ToArray())
				Object.DestroyImmediate(g);
			loading = true;
			try
			{
				BuildLevel(level);
			}
			finally
			{
				loading = false;
			}
			Application.loadedLevelName = level;
			foreach (GameObject g in objects.ToArray())
				Wake(g);
			foreach (MonoBehaviour b in Scripts())
				Send(b, "OnLevelWasLoaded", 0);
		}

		// back to a machine with nothing loaded, for a new game in the same process
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray())
				Object.DestroyImmediate(g);
			coroutines.Clear();
			timers.Clear();
			answers.Clear();
			PlayerPrefs.prefs.Clear();
			Input.down.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.pendingLevel = Application.loadedLevelName = null;
		}
	}
}
