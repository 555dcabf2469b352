using UnityEngine;

public class Gun : MonoBehaviour {

	public AS_Bullet Bullet;

	/// <summary>
	/// The bullet leaves from the main camera, so it goes where the player looks.
	/// </summary>
	public void Shoot () {
		Instantiate (Bullet, Camera.main.transform.position, Camera.main.transform.rotation);
	}
}
