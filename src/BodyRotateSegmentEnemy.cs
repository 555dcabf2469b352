using UnityEngine;

/// <summary>
/// Disabled in the scene; the enemy scripts enable it on alert. Turns the upper body to the player
/// after each frame's movement, as CursorRotationSegment turns its segment.
/// </summary>
public class BodyRotateSegmentEnemy : MonoBehaviour {

	public Transform rotateSegment;
	public Transform target;

	void LateUpdate () {
		rotateSegment.LookAt (target.position);
	}
}
