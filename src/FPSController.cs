using UnityEngine;

/// <summary>
/// Turns, moves and jumps the player for FPSInputController. The camera pivot's own turn stays with
/// RotationController.
/// </summary>
public class FPSController : MonoBehaviour {

	public float sensitivity = 1;
	public float speed = 5;
	public float jumpSpeed = 5;
	public float gravity = 20;
	bool isJumping;
	float jumpVelocity;
	float groundHeight;

	public void Aim (Vector2 direction) {
		transform.Rotate (0, direction.x * sensitivity, 0);
	}

	/// <summary>
	/// x strafes and z goes forward, along the player's facing.
	/// </summary>
	public void Move (Vector3 direction) {
		transform.position += transform.rotation * direction * speed * Time.deltaTime;
	}

	public void Jump (bool jump) {
		if (jump && !isJumping) {
			isJumping = true;
			jumpVelocity = jumpSpeed;
			groundHeight = transform.localPosition.y;
		}
	}

	void Update () {
		if (!isJumping) {
			return;
		}
		// Local height, since the player rides a vehicle.
		jumpVelocity -= gravity * Time.deltaTime;
		Vector3 position = transform.localPosition;
		position.y += jumpVelocity * Time.deltaTime;
		if (position.y <= groundHeight) {
			position.y = groundHeight;
			isJumping = false;
		}
		transform.localPosition = position;
	}
}
