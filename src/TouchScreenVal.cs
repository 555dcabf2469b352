using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One touch area of the screen, in touch coordinates. The bool arguments let the left mouse button
/// count as a touch.
/// </summary>
[System.Serializable]
public class TouchScreenVal {

	public Rect AreaTouch;
	public Texture2D Texture;
	Vector2 startPosition;
	Vector2 lastMouse;
	int fingerId;
	bool isTouching;

	Touch[] Touches (bool mouse) {
		List<Touch> touches = new List<Touch> (Input.touches);
		if (mouse && (Input.GetMouseButton (0) || Input.GetMouseButtonUp (0))) {
			Touch touch = new Touch ();
			touch.fingerId = -1;
			touch.position = Input.mousePosition;
			touch.deltaPosition = Input.GetMouseButtonDown (0) ? Vector2.zero : touch.position - lastMouse;
			touch.phase = Input.GetMouseButtonDown (0) ? TouchPhase.Began : Input.GetMouseButtonUp (0) ? TouchPhase.Ended : TouchPhase.Moved;
			touches.Add (touch);
		}
		if (mouse) {
			lastMouse = Input.mousePosition;
		}
		return touches.ToArray ();
	}

	/// <summary>
	/// A touch, or the mouse, goes down inside the area on this frame.
	/// </summary>
	public bool OnTouchPress () {
		foreach (Touch touch in Touches (true)) {
			if (touch.phase == TouchPhase.Began && AreaTouch.Contains (touch.position)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// For a touch that began inside the area, its offset from where it began over half the area's
	/// size, each axis from -1 to 1.
	/// </summary>
	public Vector2 OnTouchDirection (bool mouse) {
		foreach (Touch touch in Touches (mouse)) {
			if (touch.phase == TouchPhase.Began && AreaTouch.Contains (touch.position)) {
				isTouching = true;
				fingerId = touch.fingerId;
				startPosition = touch.position;
			}
			if (isTouching && touch.fingerId == fingerId) {
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					isTouching = false;
					return Vector2.zero;
				}
				Vector2 offset = touch.position - startPosition;
				return new Vector2 (Mathf.Clamp (offset.x / (AreaTouch.width / 2), -1, 1), Mathf.Clamp (offset.y / (AreaTouch.height / 2), -1, 1));
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// The first touch's movement since the last frame while inside the area; a drag of 20 becomes 1.
	/// </summary>
	public Vector2 OnDragDirection (bool mouse) {
		Touch[] touches = Touches (mouse);
		if (touches.Length > 0 && touches [0].phase == TouchPhase.Moved && AreaTouch.Contains (touches [0].position)) {
			return touches [0].deltaPosition / 20;
		}
		return Vector2.zero;
	}

	/// <summary>
	/// The same, for whichever of several touches is inside the area.
	/// </summary>
	public Vector2 OnDragDirectionMultiTouch (bool mouse) {
		foreach (Touch touch in Touches (mouse)) {
			if (touch.phase == TouchPhase.Moved && AreaTouch.Contains (touch.position)) {
				return touch.deltaPosition / 20;
			}
		}
		return Vector2.zero;
	}

	/// <summary>
	/// GUI draws from the top left.
	/// </summary>
	public void Draw () {
		if (Texture) {
			GUI.DrawTexture (new Rect (AreaTouch.x, Screen.height - AreaTouch.y - AreaTouch.height, AreaTouch.width, AreaTouch.height), Texture);
		}
	}
}
