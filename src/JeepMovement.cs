using UnityEngine;

public class JeepMovement : MonoBehaviour {
	public Transform target;
	public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime keeps the speed in units per second, whatever the frame rate is.
		float step = speed * Time.deltaTime; // calculate distance to move
		// MoveTowards never overshoots, so the jeep stops exactly on the target.
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);
	}
}
