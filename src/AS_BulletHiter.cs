using UnityEngine;

/// <summary>
/// Base of everything the player's bullet can hit. RootObject is the object the hit counts against.
/// </summary>
public class AS_BulletHiter : MonoBehaviour {

	public GameObject RootObject;
	// A prefab carrying AS_SoundOnHit.
	public GameObject SoundHit;

	public void AddAudio (Vector3 point) {
		if (SoundHit) {
			Instantiate (SoundHit, point, Quaternion.identity);
		}
	}

	public virtual void OnHit (RaycastHit hit, AS_Bullet bullet) {
	}
}
