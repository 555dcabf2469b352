/*
 * Controls an enemy that patrols between target1 and target2 and, once GameManager.sendAlert is
 * raised, runs to runningTarget, turns its local yaw to yRot and fires bursts from cover. After
 * each burst it walks the waypoint list of its current area, is tweened with iTween onto that
 * area's tween object and shoots again, so it moves from area to area between bursts. Update is
 * the state machine, reading the walking, running, reached and changing flags, while walk advances
 * the waypoints. The coroutines time the idles and the bursts, and HurtAndShootAgain restarts a
 * burst after a hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyHiding : MonoBehaviour
{



	public Transform Myself;
	public Transform target1, target2;
	public Transform runningTarget;
	public float speed;
	public float rotationSpeed;
	public float yRot;

	/// <summary>
	/// Shared by the patrol and the run: each moving branch in Update overwrites it with the gap
	/// measured before that frame's move, and the arrival tests read it.
	/// </summary>
	private float distance;
	bool isAlert;
	bool isReached;
	/// <summary>
	/// Current area, reset to 1 in Start; it picks which waypoint list and tween object walk uses.
	/// </summary>
	public int area;
	/// <summary>
	/// Index into the current area's waypoint list; walk advances it and resets it to 0 on leaving
	/// an area.
	/// </summary>
	public int currentWayPoint = 0;
	/// <summary>
	/// Waypoint being walked to; null makes Update pick the entry at currentWayPoint before its
	/// next walk call.
	/// </summary>
	private Transform targetWayPoint;
	public Transform[] wayPointList;
	public GameObject area1TweenObj;
	public Transform[] wayPointListArea2;
	public GameObject area2TweenObj;
	public Transform[] wayPointListArea3;
	public GameObject area3TweenObj;
	/// <summary>
	/// Leaving area 3 requires this above 2, and area wraps to 1 once it reaches this count.
	/// </summary>
	public int totalAreas;
	bool isRunning;
	/// <summary>
	/// Set when a burst ends; while set, Update hands movement to walk until the end of the current
	/// area's list.
	/// </summary>
	bool isChanging;

	bool isWalkingLeft, isWalkingRight;

	float shootStartTime;

	// Use this for initialization
	void Start ()
	{
		if (Myself == null) {
			Myself = gameObject.transform;
		}
		isWalkingLeft = false;
		isWalkingRight = true;
		isAlert = false;
		// Delay before each burst's first shot; HurtAndShootAgain sets the same value.
		shootStartTime = 2.5f;
		isRunning = false;
		isReached = false;

		area = 1;
	}

	void Update ()
	{

		// MoveTowards lands exactly on target1, so the exact-zero test below succeeds on the frame
		// after arrival, since distance is measured before the move.
		if (isWalkingLeft == true) {
			distance = Vector3.Distance (transform.position, target1.position);
			float step = (speed * Time.deltaTime);
			transform.position = Vector3.MoveTowards (transform.position, target1.position, step);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (target1.eulerAngles.x, target1.eulerAngles.y, target1.eulerAngles.z), Time.deltaTime * rotationSpeed);
		}
		if (distance == 0 && isWalkingLeft == true) {
			isWalkingLeft = false;
			// The coroutine idles at target1 and then sets isWalkingRight, reversing the patrol.
			StartCoroutine ("idleAnimationsLeft");
		}
		if (isWalkingRight == true) {
			distance = Vector3.Distance (transform.position, target2.position);
			float step = (speed * Time.deltaTime);
			transform.position = Vector3.MoveTowards (transform.position, target2.position, step);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (target2.eulerAngles.x, target2.eulerAngles.y, target2.eulerAngles.z), Time.deltaTime * rotationSpeed);
		}
		if (distance == 0 && isWalkingRight == true) {
			StartCoroutine ("idleAnimationsRight");
			isWalkingRight = false;
		}

		// While idle at cover, local yaw eases toward yRot at three times rotationSpeed; clearing
		// isReached when a burst ends stops this so walk can steer.
		if (isWalkingLeft == false && isWalkingRight == false && isReached==true) {
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * rotationSpeed*3);
		}

		// Runs at three times the patrol speed, facing the direction of travel rather than taking
		// on the target's rotation.
		if (isRunning == true && isReached == false) {
			distance = Vector3.Distance (transform.position, runningTarget.position);
			float step = (speed * 3 * Time.deltaTime);
			transform.position = Vector3.MoveTowards (transform.position, runningTarget.position, step);

			Vector3 position = runningTarget.position - transform.position;
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.LookRotation (position), Time.deltaTime * rotationSpeed*3);
		}
		// No branch recomputes distance after arrival, so this block repeats each frame until the
		// yaw check clears isRunning. StartShooting is started here without being stopped first.
		if (distance == 0 && isRunning == true) {
			isReached = true;
			Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
			GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
			// The shooting cycle starts only once local yaw is within a degree of yRot, on either
			// side.
			if (Mathf.DeltaAngle (yRot, transform.localEulerAngles.y) <= 1) {
				if (Mathf.DeltaAngle (yRot, transform.localEulerAngles.y) >= -1) {
					isRunning = false;
					StartCoroutine ("StartShooting");

				}
			}

		}
		// This latch runs after the movement branches, so the run toward runningTarget begins on
		// the next frame. Stopping both idle coroutines keeps a pending idle from switching the
		// patrol back on.
		if (GameManager.sendAlert == true && isAlert == false) {
			isAlert = true;
			isWalkingLeft = false;
			isWalkingRight = false;
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler (transform.localEulerAngles.x, yRot, transform.localEulerAngles.z), Time.deltaTime * speed);

			StopCoroutine ("idleAnimationsLeft");
			StopCoroutine ("idleAnimationsRight");
			isRunning = true;
			Myself.GetComponent<Animator> ().SetTrigger ("run");
			GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
		}

		// Only the current area's branch walks. The isChanging guards in the second and third
		// tests stop a second walk in the same frame after walk has finished an area and cleared
		// the flag. With an empty list for the current area, nothing moves and isChanging stays
		// set.
		if(isChanging==true)
		{
			if (currentWayPoint < wayPointList.Length&&area==1) {
				if (targetWayPoint == null)
					targetWayPoint = wayPointList [currentWayPoint];
				walk ();
			}

			if (currentWayPoint < wayPointListArea2.Length&&area==2&&isChanging==true) {
				if (targetWayPoint == null)
					targetWayPoint = wayPointListArea2 [currentWayPoint];
				walk ();
			}

			if (currentWayPoint < wayPointListArea3.Length&&area==3&&isChanging==true) {
				if (targetWayPoint == null)
					targetWayPoint = wayPointListArea3 [currentWayPoint];
				walk ();
			}
		}
	}

	/// <summary>
	/// RotateTowards turns forward by at most rotationSpeed × deltaTime radians, and MoveTowards
	/// moves at most three times speed × deltaTime, landing exactly on the waypoint so the equality
	/// test can hold. Each arrival either picks the next waypoint or, at the end of the list,
	/// advances area, snaps to that area's tween object and starts a burst.
	/// </summary>
	void walk ()
	{

		transform.forward = Vector3.RotateTowards (transform.forward, targetWayPoint.position - transform.position, (rotationSpeed) * Time.deltaTime, 0.1f);
		transform.position = Vector3.MoveTowards (transform.position, targetWayPoint.position, (speed) * Time.deltaTime*3);

		// Example with three waypoints in area 1: the first two arrivals raise the index to 1 and
		// 2 and pick the next entry. The third raises it to 3, equal to the length, which ends the
		// area.
		if (transform.position == targetWayPoint.position) {
			currentWayPoint++;
			if (currentWayPoint < wayPointList.Length&&area==1&&isChanging==true) {
				
				targetWayPoint = wayPointList [currentWayPoint];
			}
			// Ending area 1 moves and turns the enemy onto area1TweenObj over 1 s with easeOutExpo
			// and starts a burst. Clearing isChanging keeps the area-2 tests below, which now see
			// area 2, from firing in this same call, and setting isReached lets Update's yaw
			// correction run again.
			if (currentWayPoint == wayPointList.Length&&area==1&&isChanging==true) {
				print ("now in area " + area);
				area++;
				print ("changed to  area " + area);
				currentWayPoint = 0;
				targetWayPoint = null;
				iTween.MoveTo(gameObject,iTween.Hash("x",area1TweenObj.transform.position.x,"y",area1TweenObj.transform.position.y,"z", area1TweenObj.transform.position.z,"time",1,"delay",0,"easetype","easeOutExpo"));

				iTween.RotateTo(gameObject,iTween.Hash("x",area1TweenObj.transform.eulerAngles.x,"y",area1TweenObj.transform.eulerAngles.y,"z",area1TweenObj.transform.eulerAngles.z,"time", 1, "delay",0,"easetype","easeOutExpo"));

				isReached = true;
				Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
				GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
				isChanging = false;

				StopCoroutine ("StartShooting");
				StartCoroutine ("StartShooting");
				print ("reached and shooting");
			}

			if (currentWayPoint < wayPointListArea2.Length&&area==2&&isChanging==true) {
				targetWayPoint = wayPointListArea2 [currentWayPoint];

			}
			// Ending area 2 always advances to area 3, with no totalAreas test, and otherwise
			// mirrors the area-1 branch except that isReached is left unchanged.
			if (currentWayPoint == wayPointListArea2.Length&&area==2&&isChanging==true) {
				print ("now in area " + area);
				area++;
				print ("changed to  area " + area);
				currentWayPoint = 0;
				targetWayPoint = null;
				iTween.MoveTo(gameObject,iTween.Hash("x",area2TweenObj.transform.position.x,"y",area2TweenObj.transform.position.y,"z",area2TweenObj.transform.position.z,"time",1,"delay",0,"easetype","easeOutExpo"));

				iTween.RotateTo(gameObject,iTween.Hash("x",area2TweenObj.transform.eulerAngles.x,"y",area2TweenObj.transform.eulerAngles.y,"z",area2TweenObj.transform.eulerAngles.z,"time",1,"delay",0,"easetype","easeOutExpo"));

				Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
				GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
				isChanging = false;

				StopCoroutine ("StartShooting");
				StartCoroutine ("StartShooting");
			}


			if (currentWayPoint < wayPointListArea3.Length&&area==3&&isChanging==true) {
				targetWayPoint = wayPointListArea3 [currentWayPoint];

			}
			// Example: with totalAreas 3, area goes from 3 to 4, which is at least 3, so it wraps
			// to 1 and the next walk uses wayPointList.
			if (currentWayPoint == wayPointListArea3.Length&&area==3 && totalAreas>2 &&isChanging==true) {
				print ("now in area " + area);
				area++;
				if (area >= totalAreas) {
					area = 1;
				}

				print ("changed to  area " + area);
				currentWayPoint = 0;
				targetWayPoint = null;
				iTween.MoveTo (gameObject, iTween.Hash ("x", area3TweenObj.transform.position.x, "y", area3TweenObj.transform.position.y, "z", area3TweenObj.transform.position.z, "time", 1, "delay", 0, "easetype", "easeOutExpo"));

				iTween.RotateTo (gameObject, iTween.Hash ("x", area3TweenObj.transform.eulerAngles.x, "y", area3TweenObj.transform.eulerAngles.y, "z", area3TweenObj.transform.eulerAngles.z, "time", 1, "delay", 0, "easetype", "easeOutExpo"));
			
				Myself.GetComponent<Animator> ().SetTrigger ("shootIdle");
				GetComponent<BodyRotateSegmentEnemy> ().enabled = true;
				isChanging = false;

				StopCoroutine ("StartShooting");
				StartCoroutine ("StartShooting");
				print ("reached and shooting");

			}

		}

	}

	/// <summary>
	/// Idles at target1 for 5 s, then resumes the patrol toward target2; the alert stops it by name
	/// before it can set the flag.
	/// </summary>
	IEnumerator idleAnimationsLeft ()
	{
		yield return new WaitForSeconds (0f);
		Myself.GetComponent<Animator> ().SetTrigger ("idle");
		yield return new WaitForSeconds (5);
		isWalkingRight = true;
		Myself.GetComponent<Animator> ().SetTrigger ("walk");
	}

	/// <summary>
	/// Same as idleAnimationsLeft but at target2, sending the enemy back toward target1.
	/// </summary>
	IEnumerator idleAnimationsRight ()
	{
		yield return new WaitForSeconds (0f);
		Myself.GetComponent<Animator> ().SetTrigger ("idle");
		yield return new WaitForSeconds (5);
		isWalkingLeft = true;
		Myself.GetComponent<Animator> ().SetTrigger ("walk");
	}

	/// <summary>
	/// One burst: wait shootStartTime, six shots 0.2 s apart, hurt the player, a hide shot, 5 s in
	/// cover, seven more shots, hurt again, reload. That is 10.1 s with the 2.5 s start. Each shot
	/// plays the enemyFire1 object's AudioSource only when the soundKey preference is 0. The burst
	/// does not restart itself; walk starts the next one at the end of the next area.
	/// </summary>
	IEnumerator StartShooting ()
	{
		yield return new WaitForSeconds (shootStartTime);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}

		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("hide");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (5);

		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			GameObject.Find ("enemyFire1").GetComponent<AudioSource> ().Play ();
		}
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator> ().SetTrigger ("reload");
		StopCoroutine ("StartShooting");
		// Leaving cover: isChanging hands movement to walk, and clearing isReached stops the yaw
		// correction toward yRot.
		isChanging = true;
		Myself.GetComponent<Animator> ().SetTrigger ("run");
		isReached = false;
	}

	public void HurtAndShootAgain()
	{
		shootStartTime = 2.5f;
		// The cycle restarts only at cover, neither on the first run nor while changing areas.
		if (isRunning == false && isChanging == false) {
			Myself.GetComponent<Animator> ().SetTrigger ("hurt");
			StopCoroutine ("StartShooting");
			// Unity cannot start a coroutine on an inactive GameObject, so the restart is skipped
			// while it is inactive.
			if (gameObject.activeInHierarchy) {
				StartCoroutine ("StartShooting");
			}
			 
		}
	}
}
