/*
 * Drives a shotgun enemy. Start caches the CharacterController and launches a coroutine that loops
 * a fixed fire, reload and idle pattern. On each shot it sets the Animator's animCount integer and
 * damages the player through HUD. Update moves and turns the enemy toward target while isRunning
 * is set, and refreshes the ground check each frame.
 */
using UnityEngine;
using System.Collections;

public class EnemyShotGun : MonoBehaviour {
	float fallvelocity;
	Vector3 moveDirection = Vector3.zero;
	public Transform Myself;

	public float  GravityMult  = 1;                // Gravity
	public float  Slip         = 10;               // Slip
	public float  rotationSpeed= 10;               // Rotation speed

	public float  DistanceToGround = 0.1f;          // Check if the collider is in this distance to the ground

	CharacterController characterController;
	public bool isRunning;
	public bool isRunRandomly;
	public Transform target;
	public int speed;
	float distance;
	int time;
	public string currentTargetPos;
	// Use this for initialization
	void Start () {
		if(Myself == null)
		{
			Myself = gameObject.transform;
		}
		characterController = GetComponent<CharacterController>();
		StartCoroutine("CheckAnimation");
	}
	
	/// <summary>
	/// The animCount values 0 to 4 set by these helpers are read by the Animator on Myself.
	/// </summary>
	void ShootAnimationCount()
	{
		Myself.GetComponent<Animator>().SetInteger("animCount",0);
	}
	void hurtAnimationCount()
	{
		Myself.GetComponent<Animator>().SetInteger("animCount",1);
	}
	void ReloadAnimation()
	{
		Myself.GetComponent<Animator>().SetInteger("animCount",2);
	}
	void Idle()
	{
		Myself.GetComponent<Animator>().SetInteger("animCount",3);
	}
	void RunAnimation()
	{
		Myself.GetComponent<Animator>().SetInteger("animCount",4);
	}
	/// <summary>
	/// One cycle fires four shots of 5 damage each, 20 in all, over 0.1+1+1+2+2+1+1 = 8.1 seconds,
	/// then starts a new run of itself by name so the pattern repeats.
	/// </summary>
	IEnumerator CheckAnimation()
	{
		yield return new WaitForSeconds(0.1f);
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(5);
		ShootAnimationCount();
		yield return new WaitForSeconds(1);
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(5);
		ShootAnimationCount();
		yield return new WaitForSeconds(1);
		ReloadAnimation();
		yield return new WaitForSeconds(2);
		Idle();
		yield return new WaitForSeconds(2);
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(5);
		ShootAnimationCount();
		yield return new WaitForSeconds(1);
		GetComponentInChildren<EnemyShoot>().Shoot();
		HUD._instance.HurtPlayer(5);
		ShootAnimationCount();
		yield return new WaitForSeconds(1);
		StartCoroutine("CheckAnimation");
	}
	public Transform[] wayPointList;
	Transform targetWayPoint;
	public int currentWayPoint;
	bool isGrounded;
	// Update is called once per frame
	void Update () {
		 isGrounded = GroundChecking();
		if(isRunning)
		{
			// MoveTowards never overshoots target: with speed 5 and a 0.02 s frame the enemy
			// advances at most 0.1 units, and the same speed also scales the rotation blend.
			float step = speed*Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target.position, step);
			transform.rotation = Quaternion.Lerp (transform.rotation,Quaternion.Euler(target.eulerAngles.x, target.eulerAngles.y, target.eulerAngles.z),Time.deltaTime*speed);
		}	
		// Assigns targetWayPoint only while it is unset and the index is in range; currentWayPoint
		// is not advanced here.
		if(currentWayPoint<wayPointList.Length && targetWayPoint == null)
			targetWayPoint = wayPointList[currentWayPoint];
	}

	// Check if the enemy is on the ground
	public bool  GroundChecking () 
	{
		if (GetComponent<Collider>()) {
			if(characterController.isGrounded){
				return true;
			}else{
				RaycastHit hit;
				// Used when the controller reports not grounded: a downward ray from the
				// collider's bounds center, of length DistanceToGround plus 0.1 (0.2 with the
				// default).
				if (Physics.Raycast(GetComponent<Collider>().bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f)) {
					return true;
				}
			}
		}
		
		return false;
	}
}
