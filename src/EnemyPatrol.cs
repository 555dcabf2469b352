/*
 * Moves an enemy back and forth between two marker transforms, pausing with an idle animation at
 * each end, and switches it to repeated shooting bursts once the shared GameManager.sendAlert flag
 * is seen. Update drives walking and turning from the two walking flags, while coroutines handle
 * the timed pauses and the fire sequence; the flags and the distance field are shared between
 * them. A leg ends inside Update, which hands over to an idle coroutine that re-enables the
 * opposite leg five seconds later. HurtAndShootAgain is public and plays a hurt reaction before
 * restarting the burst.
 */
using UnityEngine;
using System.Collections;

public class EnemyPatrol : MonoBehaviour {

	/// <summary>
	/// Object whose Animator receives every trigger; Start falls back to this object's own
	/// transform when it is left unset.
	/// </summary>
	public Transform Myself;
	public Transform target1;
	public Transform target2;
	public int speed;
	public int rotationSpeed;
	/// <summary>
	/// Local Y angle the enemy eases toward whenever both walking flags are false, which covers the
	/// end-of-leg pauses and the alert state.
	/// </summary>
	public float yRot;
	/// <summary>
	/// Distance to the current leg's marker, written by whichever walking block ran this frame and
	/// read by both arrival checks.
	/// </summary>
	private float distance;
	private bool isAlert;

	private bool isWalkingLeft;
	private bool isWalkingRight;
	
	/// <summary>
	/// Delay in seconds before the first shot of each burst.
	/// </summary>
	private float shootStartTime;

	void Start () 
	{
		if(Myself == null)
		{
			Myself = gameObject.transform;
		}

		isWalkingLeft = false;
		// Patrol begins on the leg toward target2.
		isWalkingRight = true;
		isAlert = false;
		shootStartTime = 2;
	}

	void Update () 
	{
		//walk left
		if(isWalkingLeft)
		{
			distance = Vector3.Distance (transform.position, target1.position);
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target1.position, step);
			// Rotation eases toward the marker's own orientation rather than along the path;
			// Quaternion.Lerp clamps its factor, so a deltaTime times rotationSpeed of 1 or more
			// snaps in one frame.
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler(target1.eulerAngles.x, target1.eulerAngles.y, target1.eulerAngles.z),Time.deltaTime * rotationSpeed);
		}

		//walk left idle animations
		if(distance <= 1 && isWalkingLeft)
		{
			// Clearing the flag keeps this branch from starting a second pause on later frames
			// while the enemy still sits within one unit of the marker.
			isWalkingLeft = false;
			StartCoroutine("idleAnimationsLeft");
		}

		//walk right
		if(isWalkingRight)
		{
			distance = Vector3.Distance (transform.position, target2.position);
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, target2.position, step);
			transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler(target2.eulerAngles.x, target2.eulerAngles.y, target2.eulerAngles.z),Time.deltaTime * rotationSpeed);
		}
		//walk right idle animations
		if(distance <= 1 && isWalkingRight)
		{
			StartCoroutine("idleAnimationsRight");
			isWalkingRight = false;
		}

		// Both flags are false during a pause and after an alert, so this keeps turning the enemy
		// toward yRot every frame in those states.
		if(!isWalkingLeft && !isWalkingRight)
		{
			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler(transform.localEulerAngles.x, yRot, transform.localEulerAngles.z),Time.deltaTime * rotationSpeed);	
		} 
		//shoot man open fire behaviour
		if(GameManager.sendAlert && !isAlert)
		{
			// isAlert makes this block run once; the single Lerp below only nudges the rotation,
			// and the yRot block above carries the turn on later frames.
			isAlert = true;
			isWalkingLeft = false;
			isWalkingRight = false;

			transform.localRotation = Quaternion.Lerp (transform.localRotation, Quaternion.Euler(transform.localEulerAngles.x, yRot, transform.localEulerAngles.z),Time.deltaTime * speed);	

			Myself.GetComponent<Animator>().SetTrigger("shootIdle");

			// Stopping the idle coroutines keeps them from setting a walking flag back to true
			// five seconds later; StartShooting is stopped first so only one burst runs.
			StopCoroutine("idleAnimationsLeft");
			StopCoroutine("idleAnimationsRight");
			StopCoroutine("StartShooting");
			StartCoroutine("StartShooting");
			GetComponent<BodyRotateSegmentEnemy>().enabled =true;
		}
	}

	//individual behaviour
	IEnumerator idleAnimationsLeft()
	{
		// The zero-second wait defers the idle trigger to a later frame rather than firing it
		// inside Update.
		yield return new WaitForSeconds(0);
		Myself.GetComponent<Animator>().SetTrigger("idle");

		yield return new WaitForSeconds (5);
		// Re-enables the opposite leg; the next Update walks toward target2 and recomputes
		// distance before any arrival check.
		isWalkingRight = true;
		Myself.GetComponent<Animator>().SetTrigger("walk");

	}

	//individual behaviour
	IEnumerator idleAnimationsRight()
	{
		yield return new WaitForSeconds(0);
		Myself.GetComponent<Animator>().SetTrigger("idle");
		
		yield return new WaitForSeconds (5);
		isWalkingLeft = true;
		Myself.GetComponent<Animator>().SetTrigger("walk");
		
	}

	/// <summary>
	/// Waits shootStartTime, fires 14 shots 0.2 seconds apart, hurts the player through the HUD
	/// after the 6th and 11th shots, then plays reload and starts itself again. With the default
	/// delay one cycle lasts 2 + 14 × 0.2 = 4.8 seconds.
	/// </summary>
	IEnumerator StartShooting()
	{
		yield return new WaitForSeconds(shootStartTime);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();

		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		// Damage is applied here whether or not EnemyShoot's range check let a projectile out.
		HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();

		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();

		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();

		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(GameManager.PlayerHurtValueForEnemies);

		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("shoot");
		GetComponentInChildren<EnemyShoot>().Shoot();
		
		yield return new WaitForSeconds (0.2f);
		Myself.GetComponent<Animator>().SetTrigger("reload");

		// Starting a fresh run by name keeps the cycle repeating; StopCoroutine with the same
		// name, as in Update and HurtAndShootAgain, is what interrupts it.
		StopCoroutine("StartShooting");
		StartCoroutine("StartShooting");
		
	}

	/// <summary>
	/// Restarts the burst from its 2-second delay, abandoning any burst in progress, and starts
	/// shooting even if no alert has been seen.
	/// </summary>
	public void HurtAndShootAgain()
	{
		shootStartTime = 2;
		Myself.GetComponent<Animator>().SetTrigger("hurt");
				StopCoroutine("StartShooting");
		StartCoroutine("StartShooting");
	}
}
