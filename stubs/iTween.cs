// Stand-in for iTween, the tweening library the game calls (not its code): MoveTo and RotateTo add an
// iTween component that moves the position or turns the rotation to "x", "y", "z" over "time"
// seconds after "delay", eased "linear" or "easeOutExpo", then removes itself. Disabling the
// component stops the tween.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	bool rotate, isLocal, begun;
	float time, delay, elapsed;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch (target, args, false);
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		Launch (target, args, true);
	}

	static void Launch (GameObject target, Hashtable args, bool rotate) {
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.rotate = rotate;
		tween.time = Number (args, "time", 1);
		tween.delay = Number (args, "delay", 0);
		tween.isLocal = args.ContainsKey ("islocal") && (bool)args ["islocal"];
	}

	static float Number (Hashtable args, string key, float fallback) {
		return args.ContainsKey (key) ? System.Convert.ToSingle (args [key]) : fallback;
	}

	Vector3 Current {
		get {
			if (rotate)
				return isLocal ? transform.localEulerAngles : transform.eulerAngles;
			return isLocal ? transform.localPosition : transform.position;
		}
		set {
			if (rotate && isLocal)
				transform.localEulerAngles = value;
			else if (rotate)
				transform.eulerAngles = value;
			else if (isLocal)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!begun) {
			begun = true;
			from = Current;
			to = new Vector3 (Number (args, "x", from.x), Number (args, "y", from.y), Number (args, "z", from.z));
			// Angles turn the short way round.
			if (rotate)
				to = from + new Vector3 (Mathf.DeltaAngle (from.x, to.x), Mathf.DeltaAngle (from.y, to.y), Mathf.DeltaAngle (from.z, to.z));
		}
		float t = time > 0 ? Mathf.Clamp01 ((elapsed - delay) / time) : 1;
		if (t >= 1) {
			Current = to;
			Destroy (this);
			return;
		}
		float eased = (args ["easetype"] as string) == "linear" ? t : 1 - Mathf.Pow (2, -10 * t);
		Current = Vector3.Lerp (from, to, eased);
	}
}
