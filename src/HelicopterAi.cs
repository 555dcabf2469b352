using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy helicopter: from the first alert it attacks every 3 seconds while active. Hit_Helicopter's
/// BlastObject clears isActive.
/// </summary>
public class HelicopterAi : MonoBehaviour {

	public bool isActive;
	bool isAlert;

	void Start () {
		isActive = true;
		isAlert = false;
	}

	void Update () {
		if (GameManager.sendAlert && !isAlert) {
			isAlert = true;
			StartCoroutine ("Attack");
		}
	}

	IEnumerator Attack () {
		yield return new WaitForSeconds (3);
		if (isActive) {
			GetComponentInChildren<EnemyShoot> ().Shoot ();
			HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
			StartCoroutine ("Attack");
		}
	}
}
