/*
 * Drives an enemy that, once GameManager.sendAlert is raised, runs to a target Transform, turns
 * its local yaw to yRot and then loops a timed shooting routine. Update latches the alert, moves
 * and turns the body each frame, and on arrival starts StartShooting by name. The coroutine fires
 * through a child EnemyShoot, damages the player through HUD and starts itself again, while
 * HurtAndShootAgain restarts it after a hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyHideShoot : MonoBehaviour {

	public Transform Myself;
	public Transform target;
	public int speed;
	private float distance;
	bool isAlert;
	public bool isRunning;
	bool isReached;
	public float yRot;
	public float yRot2;
	float shootStartTime;

	// Use this for initialization
	void Start () {
		if (Myself == null) {
			Myself = gameObject.transform;
		}
		isReached = false;
		isAlert = false;
	}
	// Update is called once per frame
	void Update () {
		if (GameManager.sendAlert == true && isAlert == false) {
			isAlert = true;
			isRunning = true;
			Myself.GetComponent<Animator> ().SetTrigger ("run");
		}
		if (isRunning == true && isReached == false) {
			distance = Vector3.Distance (transform.position, target.position);
			// Example: speed 5 at a 0.02 s frame gives a 0.1-unit step, and the rotation blends a
			// tenth of the way to the target's rotation.
			float step = (speed * Time.deltaTime);
			transform.position = Vector3.MoveTowards (transform.position, target.position, step);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (target.eulerAngles.x, target.eulerAngles.y, target.eulerAngles.z), Time.deltaTime * speed);
		}
		// Once isReached is set, distance is no longer recomputed, so this block repeats each
		// frame until the yaw check clears isRunning.
		if (distance <= 1 && isRunning == true) {
			isReached = true;
			Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
			GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
			// Accepts a facing within a degree of yRot, on either side.
			if (Mathf.DeltaAngle (yRot, transform.localEulerAngles.y) <= 1) {
				if (Mathf.DeltaAngle (yRot, transform.localEulerAngles.y) >= -1) {
					isRunning = false;
					StopCoroutine ("StartShooting");
					StartCoroutine ("StartShooting");

				}
			}

			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * speed);

		}
	}

	public void HurtAndShootAgain()
	{
		// Before any hit shootStartTime is 0, the field default, so the first cycle fires at once;
		// after a hit each cycle opens with a 2 s wait. This restart happens whether or not the
		// enemy is still running.
		shootStartTime = 2f;
		Myself.GetComponent<Animator> ().SetTrigger ("hurt");
		StopCoroutine ("StartShooting");
		StartCoroutine ("StartShooting");
	}

	/// <summary>
	/// One cycle takes shootStartTime + 16 s: three shots a second apart, 8 s hidden, three more
	/// shots, 2 s reload, hurting the player three times, and then a fresh start under the same
	/// name.
	/// </summary>
	IEnumerator StartShooting()
	{
		yield return new WaitForSeconds (shootStartTime);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (1);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (1);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);

		yield return new WaitForSeconds (1);
		Myself.GetComponent<Animator> ().SetTrigger ("hide");
		yield return new WaitForSeconds (8);

		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (1);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (1);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (1);
		Myself.GetComponent<Animator> ().SetTrigger ("reload");
		yield return new WaitForSeconds (2);
		StopCoroutine ("StartShooting");
		StartCoroutine ("StartShooting");
	}
}
