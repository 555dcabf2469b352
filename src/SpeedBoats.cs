/*
 * Moves the object round wayPointList in a loop, each frame turning toward the current waypoint
 * and stepping at most speed times deltaTime, then moving on to the next waypoint and wrapping to
 * the first after the last.
 */
using UnityEngine;

public class SpeedBoats : MonoBehaviour {
	public Transform[] wayPointList;
	public int currentWayPoint =0;
	private Transform targetWayPoint;
	private Vector3 targetPosition;
	public float speed = 4.0f;
	public float rotationSpeed =10.0f;
	// Use this for initialization
	void Start () {

	}

	
	// Update is called once per frame
	void Update () {
		
		// The first target is picked on the first Update, from currentWayPoint.
		if (targetWayPoint == null){
			targetWayPoint = wayPointList [currentWayPoint];

		}
		walk ();
		

		
	}
	void walk(){
		
		targetPosition = targetWayPoint.position;
		
		
		transform.forward = Vector3.RotateTowards(transform.forward, targetWayPoint.position-transform.position, rotationSpeed*Time.deltaTime, .1f);
		
		
		transform.position = Vector3.MoveTowards(transform.position, targetWayPoint.position, speed*Time.deltaTime);
		
		// MoveTowards lands exactly on the target once it is within one step, so this equality can
		// hold.
		if (transform.position == targetWayPoint.position) {
			
			currentWayPoint++;
			
			if(currentWayPoint>=wayPointList.Length){
				
				currentWayPoint =0;
			}
			if(currentWayPoint<wayPointList.Length){
				
				targetWayPoint = wayPointList [currentWayPoint];
				
			}
			
		}
	}
}
