/*
 * Runs a machine gunner that, when GameManager.sendAlert is raised, turns its local yaw to yRot
 * and begins looping bursts at once. If isRunning is set, Update moves it to target1 from the
 * first frame regardless of the alert, and on arrival restarts the burst once yaw is within a
 * degree of yRot. StartShooting fires through a child EnemyShoot, plays a sound through FireSound,
 * damages the player through HUD and then starts itself again. HurtAndShootAgain restarts it after
 * a hit unless the gunner is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyMachineGun : MonoBehaviour {
	#region public variables
	public Transform Myself;
	public Transform target1;
	public int speed;
	private float distance;
	bool isAlert;
	/// <summary>
	/// While true, Update walks the gunner to target1 whether or not the alert has come; arrival
	/// with the right yaw clears it.
	/// </summary>
	public bool isRunning;
	bool isReached;
	public float yRot;
	/// <summary>
	/// Wait before each burst's first shot: 2 s from Start and again from HurtAndShootAgain.
	/// </summary>
	float shootStartTime;

	#endregion

	#region local methods
	// Use this for initialization
	void Start () {
		shootStartTime = 2;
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
			// The turn toward yRot goes on below while the gunner is not running.
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * speed);
			StopCoroutine ("StartShooting");
			StartCoroutine ("StartShooting");
			GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
		}
		// Keeps turning toward yRot every frame after the alert while not running; with speed 4 at
		// a 0.02 s frame each step blends 8% of the remaining angle.
		if (isAlert == true && isRunning == false) {
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * speed);
		}

		// distance is taken before the move, so the exact-zero test below succeeds the frame after
		// MoveTowards lands on target1.
		if (isRunning == true && isReached == false) {
			distance = Vector3.Distance (transform.position, target1.position);
			float step = (speed * Time.deltaTime);
			transform.position = Vector3.MoveTowards (transform.position, target1.position, step);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (target1.eulerAngles.x, target1.eulerAngles.y, target1.eulerAngles.z), Time.deltaTime * speed);
		}
		if (distance == 0 && isRunning == true) {
			isReached = true;
			Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
			GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
			// Shooting starts once local yaw is within a degree of yRot, and replaces any cycle
			// the alert started on the way.
			if (Mathf.Abs (Mathf.DeltaAngle (yRot, transform.localEulerAngles.y)) <= 1) {
				isRunning = false;
				StopCoroutine ("StartShooting");
				StartCoroutine ("StartShooting");

			}

			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * speed);

		}
	}

	public void HurtAndShootAgain()
	{
		shootStartTime = 2;
		// A hit while running does not restart the burst; the arrival branch in Update restarts it
		// instead.
		if (isRunning == false) {
			StopCoroutine ("StartShooting");
			StartCoroutine ("StartShooting");
		}
	}

	/// <summary>
	/// Plays the enemyFire2 object's AudioSource only when the soundKey preference is 0.
	/// </summary>
	void FireSound()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire2").GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// One burst: shootIdle, wait shootStartTime, then thirteen shots 0.2 s apart, with the player
	/// hurt after the sixth and the thirteenth, then 4 s of reload. That is 8.6 s in all with the 2
	/// s start. The restart at the end uses the same name, so a StopCoroutine("StartShooting") in
	/// Update or HurtAndShootAgain ends the chain before starting it again.
	/// </summary>
	IEnumerator StartShooting()
	{
		Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
		yield return new WaitForSeconds (shootStartTime);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		FireSound();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		FireSound();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		FireSound();
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("reload");
		yield return new WaitForSeconds (4);
		StartCoroutine ("StartShooting");
	}

	#endregion
}
