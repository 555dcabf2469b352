/*
 * Walks the object through wayPointList in order while isRunRandomly is set, turning toward each
 * point as it goes. After the last point it stops, rewinds to index 0 and starts the child Enemy's
 * CurrentSecondTypeAnimations coroutine, so movement resumes once isRunRandomly is set again.
 */
using UnityEngine;

public class EnemyWayPoints : MonoBehaviour
{
    public bool isRunRandomly;
    public int speed;
    public Transform[] wayPointList;
    Transform targetWayPoint;
    public int currentWayPoint;
    public float rotationSpeed = 10;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (currentWayPoint < wayPointList.Length)
        {
            if (targetWayPoint == null)
            {
                targetWayPoint = wayPointList[currentWayPoint];
            }
            RunRandomly();
        }
	}
    void RunRandomly()
    {
        if (isRunRandomly)
        {
        //Look At target
        transform.forward = Vector3.RotateTowards(transform.forward, targetWayPoint.position- transform.position, rotationSpeed * Time.deltaTime, 0.0f);

            transform.position = Vector3.MoveTowards(transform.position, targetWayPoint.position, speed * Time.deltaTime);
            // Exact equality works because MoveTowards lands exactly on the target once it is
            // within one step.
            if (transform.position == targetWayPoint.position)
            {
                currentWayPoint += 1;
                if (currentWayPoint < wayPointList.Length && isRunRandomly)
                {
                    targetWayPoint = wayPointList[currentWayPoint];
                }
                // With three points, reaching index 2 makes currentWayPoint 3, equal to the
                // length, which ends the run.
                if (currentWayPoint == wayPointList.Length && isRunRandomly)
                {
                    isRunRandomly = false;
                    currentWayPoint = 0;
                    targetWayPoint = null;
                    GetComponentInChildren<Enemy>().StartCoroutine("CurrentSecondTypeAnimations");
                }
            }
        }
    }
}
