// Stand-in for the Unity engine (not Unity's code): objects, components, behaviours and transforms,
// with the engine's behaviour where the game's scripts rely on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object o ? this == o : other == null && IsNull (this);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public override string ToString ()
		{
			// Only the name is returned here; Unity also appends the object's type in parentheses.
			return name;
		}

		public static void Destroy (Object obj)
		{
			Host.Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t)
		{
			Host.Destroy (obj, t);
		}

		/// <summary>
		/// Clones a GameObject with its children and components; given a component, returns the
		/// clone's one.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = Host.Clone (source);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Wake ();
			if (original is GameObject)
				return copy as T;
			return copy.components [source.components.IndexOf ((Component)(Object)original)] as T;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T found)
							return found;
			return null;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// The root of a child object is kept here, unlike Unity, which warns and keeps nothing
			// when the target is not a root object.
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true, keep, prefab;
		/// <summary>
		/// Any string can be set here, unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return !destroyed && !prefab && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Turning the object on only sets the flag in this stub; Unity also sends OnEnable,
			// and Awake where it has not yet run, to the object's behaviours.
			active = value;
			if (!value)
				Host.Halt (this);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (required.type) == null)
					AddComponent (required.type);
			// The new component gets no Awake or OnEnable call here, unlike Unity, which runs them
			// at once when the object is active.
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T t)
					found.Add (t);
			return found.ToArray ();
		}

		/// <summary>
		/// Depth first over this object and its children, active objects only.
		/// </summary>
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T t)
					found.Add (t);
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, found);
		}

		public T GetComponentInChildren<T> ()
		{
			T[] found = GetComponentsInChildren<T> ();
			return found.Length > 0 ? found [0] : default (T);
		}

		public void SendMessage (string methodName)
		{
			SendMessage (methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, object value)
		{
			SendMessage (methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		/// <summary>
		/// Calls the method on every MonoBehaviour of this object, private ones and base classes'
		/// included.
		/// </summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray ()) {
					MethodInfo method = c is MonoBehaviour ? Host.Method (c.GetType (), methodName) : null;
					if (method != null) {
						received = true;
						Host.Call (c, method, value);
					}
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name)
		{
			// Names are compared whole, so a path of the form parent name, slash, child name finds
			// nothing here, unlike Unity.
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.name == name)
					return go;
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy && go.tag == tag)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}

		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
		public void SendMessage (string methodName) { gameObject.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { gameObject.SendMessage (methodName, value); }
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { gameObject.SendMessage (methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled {
			get { return isEnabled; }
			set {
				// Disabling sends no OnDisable in this stub, unlike Unity. OnEnable is sent only
				// when the behaviour goes from off to on, after Awake, on an active object.
				bool wake = value && !isEnabled && awoken && gameObject.activeInHierarchy;
				isEnabled = value;
				if (wake)
					Host.Send (this, "OnEnable");
			}
		}

		public bool isActiveAndEnabled { get { return !destroyed && isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Host.Method (GetType (), methodName).Invoke (this, null), methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return StartCoroutine (routine, null);
		}

		Coroutine StartCoroutine (IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.Log ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = this, name = methodName, routine = routine };
			Host.coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in Host.coroutines.ToArray ())
				if (c.owner == this && c.name == methodName)
					c.Stop ();
		}

		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in Host.coroutines.ToArray ())
				if (c.owner == this)
					c.Stop ();
		}

		public void Invoke (string methodName, float time)
		{
			Host.invokes.Add (new Host.Invocation { target = this, method = methodName, at = Host.now + time });
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A running coroutine: null, 0 or a wait of 0 resumes it on the next frame; WaitForSeconds
	/// counts scaled time.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal double resumeAt;
		internal Coroutine inner;
		internal bool done;

		internal bool Ready ()
		{
			return !done && Time.frameCount >= resumeFrame && Host.now >= resumeAt && (inner == null || inner.done);
		}

		internal void Step ()
		{
			if (!routine.MoveNext ()) {
				Stop ();
				return;
			}
			resumeFrame = Time.frameCount + 1;
			resumeAt = routine.Current is WaitForSeconds wait ? Host.now + wait.seconds : 0;
			inner = routine.Current as Coroutine;
		}

		internal void Stop ()
		{
			done = true;
			Host.coroutines.Remove (this);
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world pose.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 position {
			// Parents' scale plays no part here, unlike Unity, where localPosition is also
			// multiplied by each parent's localScale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set {
				if (value.sqrMagnitude > 0)
					rotation = Quaternion.LookRotation (value);
			}
		}

		public void LookAt (Vector3 worldPosition)
		{
			forward = worldPosition - position;
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}

	public sealed class HideInInspector : Attribute
	{
	}
}
