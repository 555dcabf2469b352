using UnityEngine;

/// <summary>
/// The player's bullet: hits what lies ahead of it within range, then is gone.
/// </summary>
public class AS_Bullet : MonoBehaviour {

	public float range = 1000;

	void Start () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, transform.forward, out hit, range)) {
			if (hit.collider.GetComponent<AS_BulletHiter> ()) {
				hit.collider.GetComponent<AS_BulletHiter> ().OnHit (hit, this);
			}
		}
		Destroy (gameObject);
	}
}
