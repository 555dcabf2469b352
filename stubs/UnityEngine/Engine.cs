// Stand-in for the Unity engine (not Unity's code): time, input, prefs, physics queries, and plain
// holders (camera, animator, audio, renderers, GUI) that keep what they were last told.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Host.now; } }
		/// <summary>
		/// In this stub fixedTime equals time. In Unity it advances in fixed steps.
		/// </summary>
		public static float fixedTime { get { return (float)Host.now; } }
		public static float unscaledTime { get { return (float)Host.unscaledNow; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string loadedLevelName { get; internal set; } = "";

		public static void Quit ()
		{
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.Log (message);
		}
	}

	/// <summary>
	/// A missing key reads 0 or "".
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs are held in memory only and emptied by Host.Reset. Unity keeps PlayerPrefs on disk
		/// between runs.
		/// </summary>
		internal static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key) { object v; return prefs.TryGetValue (key, out v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { object v; return prefs.TryGetValue (key, out v) && v is float f ? f : 0; }
		public static string GetString (string key) { object v; return prefs.TryGetValue (key, out v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static void SetFloat (string key, float value) { prefs [key] = value; }
		public static void SetString (string key, string value) { prefs [key] = value; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>
	/// Reads what the host fed for this frame (Host.Pointer, Host.Touches, Host.buttons, Host.axes).
	/// </summary>
	public static class Input
	{
		internal static Vector3 pointer;
		internal static bool down, up, held;
		internal static Touch[] touchList = new Touch[0];

		public static bool multiTouchEnabled { get; set; }
		public static Vector3 mousePosition { get { return pointer; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone (); } }
		public static int touchCount { get { return touchList.Length; } }

		public static Touch GetTouch (int index) { return touchList [index]; }
		/// <summary>
		/// The host feeds only button 0, so any other button always reads false here, unlike Unity.
		/// </summary>
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetButton (string buttonName) { return Host.buttons.Contains (buttonName); }
		public static float GetAxis (string axisName) { float v; return Host.axes.TryGetValue (axisName, out v) ? v : 0; }

		internal static void EndFrame ()
		{
			down = up = false;
			touchList = new Touch[0];
		}

		internal static void Reset ()
		{
			EndFrame ();
			held = false;
			pointer = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds (transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		/// <summary>
		/// Here size ignores the object's scale, both in bounds and in Intersect, and bounds does
		/// not turn the box. Unity scales a BoxCollider with its transform, and its bounds enclose
		/// the rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds (transform.position + transform.rotation * center, size); } }

		/// <summary>
		/// Distance along a unit ray to the box, turned with its object; false for a ray that
		/// starts inside.
		/// </summary>
		internal bool Intersect (Vector3 origin, Vector3 direction, out float distance)
		{
			Quaternion inverse = Quaternion.Inverse (transform.rotation);
			Vector3 o = inverse * (origin - transform.position) - center, d = inverse * direction;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			float near = 0, far = float.MaxValue;
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				inside &= oo [i] > -half [i] && oo [i] < half [i];
				if (System.Math.Abs (dd [i]) < 1e-9f) {
					if (oo [i] < -half [i] || oo [i] > half [i]) {
						distance = 0;
						return false;
					}
					continue;
				}
				float a = (-half [i] - oo [i]) / dd [i], b = (half [i] - oo [i]) / dd [i];
				near = System.Math.Max (near, System.Math.Min (a, b));
				far = System.Math.Min (far, System.Math.Max (a, b));
			}
			distance = near;
			return !inside && near <= far;
		}
	}

	public class CharacterController : Collider
	{
		public bool isGrounded;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>
	/// Collisions and triggers are reported by the host (the example or a test) sending
	/// OnCollisionEnter or OnTriggerEnter.
	/// </summary>
	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest box of an active collider along the ray.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			Vector3 d = direction.normalized;
			// Only BoxColliders are tested. Unity's Raycast also hits CharacterControllers and
			// other collider types.
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) {
						float distance;
						if (c is BoxCollider box && box.enabled && box.Intersect (origin, d, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance)) {
							found = true;
							hitInfo = new RaycastHit { point = origin + d * distance, distance = distance, collider = box };
						}
					}
			return found;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1), offset;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>
		/// What lies under the point (the direction is not followed).
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction)
		{
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is BoxCollider2D box && box.enabled) {
							Vector2 center = (Vector2)go.transform.position + box.offset;
							if (new Rect (center.x - box.size.x / 2, center.y - box.size.y / 2, box.size.x, box.size.y).Contains (origin))
								return new RaycastHit2D { collider = box };
						}
			return new RaycastHit2D ();
		}
	}

	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public enum RigidbodyInterpolation
	{
		None,
		Interpolate,
		Extrapolate
	}

	/// <summary>
	/// Holds what it is given; there is no simulation.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool useGravity = true, freezeRotation;
		public RigidbodyInterpolation interpolation;
		public Vector3 velocity, force;
		public float explosionForce;

		public void AddForce (Vector3 f)
		{
			AddForce (f, ForceMode.Force);
		}

		public void AddForce (Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.VelocityChange)
				velocity += f;
			else
				force += f;
		}

		/// <summary>
		/// Only the force amount is summed, and position, radius and upward modifier are ignored.
		/// Unity weakens the push with distance and applies none outside the radius.
		/// </summary>
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			this.explosionForce += explosionForce;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, orthographicSize = 5;
		public bool orthographic;

		/// <summary>
		/// The enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go ? go.GetComponent<Camera> () : null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		float HalfHeight (float depth)
		{
			return orthographic ? orthographicSize : (float)System.Math.Tan (fieldOfView * Mathf.Deg2Rad / 2) * depth;
		}

		public Vector3 WorldToViewportPoint (Vector3 position)
		{
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			float h = HalfHeight (p.z);
			return new Vector3 (p.x / (h * aspect) / 2 + 0.5f, p.y / h / 2 + 0.5f, p.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float h = HalfHeight (position.z);
			Vector3 p = new Vector3 ((position.x / Screen.width - 0.5f) * 2 * h * aspect, (position.y / Screen.height - 0.5f) * 2 * h, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string> ();
		public Dictionary<string, int> integers = new Dictionary<string, int> ();
		public int plays;

		/// <summary>
		/// Triggers and integers are only recorded and no state machine runs, unlike Unity's
		/// Animator.
		/// </summary>
		public void SetTrigger (string name) { triggers.Add (name); }
		public void SetInteger (string name, int value) { integers [name] = value; }
		public void Play (int stateNameHash) { plays++; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public int plays;
		public AudioClip lastClip;

		public void Play () { plays++; }

		public void PlayOneShot (AudioClip clip)
		{
			plays++;
			lastClip = clip;
		}
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material[] materials = new Material[0];
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;

		/// <summary>
		/// The inset placed at the object's position in viewport coordinates.
		/// </summary>
		public Rect GetScreenRect ()
		{
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	/// <summary>
	/// Keeps what the last frame's OnGUI drew.
	/// </summary>
	public static class GUI
	{
		public static List<string> labels = new List<string> ();
		public static List<KeyValuePair<Rect, Texture>> textures = new List<KeyValuePair<Rect, Texture>> ();

		/// <summary>
		/// Only the text is kept. The position and style are dropped, so nothing is laid out.
		/// </summary>
		public static void Label (Rect position, string text, GUIStyle style)
		{
			labels.Add (text);
		}

		public static void DrawTexture (Rect position, Texture image)
		{
			textures.Add (new KeyValuePair<Rect, Texture> (position, image));
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Loads the scene registered under name at the end of this frame.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			// Called outside a frame, as from the host's Main, Host loads the scene at once.
			Host.LoadScene (sceneName);
		}
	}
}
