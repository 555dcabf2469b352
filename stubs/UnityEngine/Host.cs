// Stand-in for the Unity engine (not Unity's code). Host is the host's part, for the example and the
// tests only: it runs frames, registers and loads scenes, keeps prefabs out of the scene, feeds the
// input and resets the world. The game's scripts never call it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double at;
		}

		public static float frameTime = 1f / 64;
		public static bool echo;
		public static bool quit;
		public static List<string> log = new List<string> ();
		public static HashSet<string> buttons = new HashSet<string> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();

		internal static double now, unscaledNow;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static string sceneToLoad;
		static bool inFrame;

		/// <summary>
		/// Empties the world: objects, scenes, time, input and PlayerPrefs.
		/// </summary>
		public static void Reset ()
		{
			objects.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			doomed.Clear ();
			scenes.Clear ();
			log.Clear ();
			buttons.Clear ();
			axes.Clear ();
			GUI.labels.Clear ();
			GUI.textures.Clear ();
			PlayerPrefs.prefs.Clear ();
			now = unscaledNow = 0;
			Time.frameCount = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			UnityEngine.Screen.width = 1280;
			UnityEngine.Screen.height = 800;
			Application.loadedLevelName = "";
			Input.Reset ();
			Random.generator = new System.Random (1);
			sceneToLoad = null;
			quit = false;
		}

		public static void AddScene (string name, Action build)
		{
			scenes [name] = build;
		}

		/// <summary>
		/// Keeps an object out of the scene, as Unity keeps a prefab asset.
		/// </summary>
		public static GameObject Prefab (GameObject go)
		{
			objects.Remove (go);
			go.prefab = true;
			foreach (Transform child in go.transform.children)
				Prefab (child.gameObject);
			return go;
		}

		public static void Screen (int width, int height)
		{
			UnityEngine.Screen.width = width;
			UnityEngine.Screen.height = height;
		}

		/// <summary>
		/// The pointer for the next frame; pressing and releasing the left button follow from held.
		/// </summary>
		public static void Pointer (Vector2 position, bool held)
		{
			Input.pointer = position;
			Input.down = held && !Input.held;
			Input.up = !held && Input.held;
			Input.held = held;
		}

		/// <summary>
		/// The touches of the next frame.
		/// </summary>
		public static void Touches (params Touch[] touches)
		{
			Input.touchList = touches;
		}

		public static void Run (float seconds)
		{
			// Steps whole frames until the time reaches seconds. For example, 2 s at 1/64 s is 128
			// frames.
			for (float t = 0; t < seconds; t += frameTime)
				Frame ();
		}

		/// <summary>
		/// One frame: Awake and OnEnable for what came alive, Start, FixedUpdate, Update,
		/// coroutines, Invoke, LateUpdate, OnGUI, then destruction and a requested scene load.
		/// </summary>
		public static void Frame ()
		{
			inFrame = true;
			Time.frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			now += Time.deltaTime;
			unscaledNow += frameTime;
			// Awake runs only here and after a scene load, so a component added or instantiated
			// during a frame wakes at the next frame. Unity calls Awake at creation on an active
			// object.
			Wake ();
			foreach (Behaviour b in Live ())
				if (b.awoken && !b.started && b.isActiveAndEnabled) {
					b.started = true;
					Send (b, "Start");
				}
			// FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
			// frame to keep a fixed step.
			Phase ("FixedUpdate");
			Phase ("Update");
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.Ready () && c.owner && c.owner.gameObject.activeInHierarchy)
					c.Step ();
			foreach (Invocation i in invokes.ToArray ())
				if (now >= i.at) {
					invokes.Remove (i);
					if (i.target)
						Send (i.target, i.method);
				}
			Phase ("LateUpdate");
			GUI.labels.Clear ();
			GUI.textures.Clear ();
			Phase ("OnGUI");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray ())
				if (now >= d.Value) {
					doomed.Remove (d);
					Kill (d.Key);
				}
			inFrame = false;
			if (sceneToLoad != null)
				Load ();
			Input.EndFrame ();
		}

		static List<Behaviour> Live ()
		{
			List<Behaviour> live = new List<Behaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b)
						live.Add (b);
			return live;
		}

		static void Phase (string message)
		{
			foreach (Behaviour b in Live ())
				if (b.started && b.isActiveAndEnabled)
					Send (b, message);
		}

		/// <summary>
		/// Awake, then OnEnable, for each behaviour whose object is active and that has not woken.
		/// </summary>
		internal static void Wake ()
		{
			foreach (Behaviour b in Live ())
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					Send (b, "Awake");
					if (b.enabled)
						Send (b, "OnEnable");
				}
		}

		internal static MethodInfo Method (Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = Array.Find (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
			methods [key] = found;
			return found;
		}

		internal static void Send (Component target, string message)
		{
			MethodInfo method = Method (target.GetType (), message);
			if (method != null)
				Call (target, method, null);
		}

		internal static void Call (Component target, MethodInfo method, object value)
		{
			ParameterInfo[] parameters = method.GetParameters ();
			object[] args = parameters.Length == 0 ? null : new object[] { value ?? (parameters [0].ParameterType.IsValueType ? Activator.CreateInstance (parameters [0].ParameterType) : null) };
			try {
				method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj)
				doomed.Add (new KeyValuePair<Object, double> (obj, now + t));
		}

		static void Kill (Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray ())
					Kill (child.gameObject);
				foreach (Component c in go.components)
					c.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove (go.transform);
				objects.Remove (go);
				Halt (go);
			} else {
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Stops the coroutines of an object and its children, as deactivating does.
		/// </summary>
		internal static void Halt (GameObject go)
		{
			foreach (Coroutine c in coroutines.ToArray ())
				for (Transform t = c.owner.transform; t != null; t = t.parent)
					if (t == go.transform)
						c.Stop ();
		}

		internal static GameObject Clone (GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform))
					for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
						foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							field.SetValue (c, Remap (field.GetValue (c), map));
			return copy;
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (source.name + (source.transform.parent == null ? "(Clone)" : ""));
			go.tag = source.tag;
			go.active = source.active;
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) {
					Component k = c.Copy ();
					k.gameObject = go;
					if (k is Behaviour b)
						b.awoken = b.started = false;
					go.components.Add (k);
					map [c] = k;
				}
			foreach (Transform child in source.transform.children) {
				Transform t = Copy (child.gameObject, map).transform;
				t.parentTransform = go.transform;
				go.transform.children.Add (t);
			}
			return go;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.ContainsKey (o))
				return map [o];
			if (value is Object[] array) {
				array = (Object[])array.Clone ();
				for (int i = 0; i < array.Length; i++)
					if (array [i] is Object e && map.ContainsKey (e))
						array [i] = map [e];
				return array;
			}
			return value;
		}

		internal static void LoadScene (string name)
		{
			sceneToLoad = name;
			// A load requested during a frame waits for the frame's end, after destruction. A load
			// requested outside a frame happens immediately.
			if (!inFrame)
				Load ();
		}

		/// <summary>
		/// Destroys what isn't kept, builds the scene, wakes it, then sends OnLevelWasLoaded.
		/// </summary>
		static void Load ()
		{
			string name = sceneToLoad;
			sceneToLoad = null;
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parent == null && !go.keep)
					Kill (go);
			Application.loadedLevelName = name;
			scenes [name] ();
			Wake ();
			foreach (Behaviour b in Live ())
				if (b.gameObject.activeInHierarchy)
					Send (b, "OnLevelWasLoaded");
		}

		internal static void Log (object message)
		{
			log.Add ("" + message);
			if (echo)
				Console.WriteLine (message);
		}
	}
}
