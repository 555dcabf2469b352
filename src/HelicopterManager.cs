/*
 * Flies the object along one of five waypoint routes, picked by `area`, turning toward and
 * stepping to one waypoint each frame. Update chooses the list that matches `area`, fills
 * `targetWayPoint` if it is empty, and calls walk. When the last waypoint of the current route is
 * reached, walk clears GameManager.sendAlert and activates `totalAreas[area-1]`. It then advances
 * both `area` and GameManager's currentArea, resets the index, disables this component, and tweens
 * for 5 seconds to that area's tween object. Movement resumes only if this component is enabled
 * again.
 */
using UnityEngine;

public class HelicopterManager : MonoBehaviour {
	/// <summary>
	/// Units per second, since walk moves at most speed*Time.deltaTime per frame: at 4 and 0.02 s,
	/// that is 0.08 units.
	/// </summary>
	public float speed = 4f;
	//targets or waypoints
	public Transform[] wayPointList;
    public GameObject area1TweenObj;

    public Transform[] wayPointListArea2;
    public GameObject area2TweenObj;

    public Transform[] wayPointListArea3;
    public GameObject area3TweenObj;

    public Transform[] wayPointListArea4;
    public GameObject area4TweenObj;

    public Transform[] wayPointListArea5;
    public GameObject area5TweenObj;

    /// <summary>
    /// One-based route selector: 1 uses wayPointList, 2 to 5 use wayPointListArea2 to 5, and it
    /// also indexes totalAreas as area-1.
    /// </summary>
    public int area;

    public GameObject[] totalAreas;

	/// <summary>
	/// Index into the current route's list, reset to 0 each time a route finishes.
	/// </summary>
	public int currentWayPoint = 0;

	/// <summary>
	/// Stays null until Update fills it on the first frame, and walk then replaces it as each
	/// waypoint is passed.
	/// </summary>
	Transform targetWayPoint;

	public static HelicopterManager _instance;

	/// <summary>
	/// Set to false in Start and to true only when route 1 finishes.
	/// </summary>
	public bool reachedInArea;


	/// <summary>
	/// Largest turn per second in radians passed to RotateTowards: at 10 and 0.02 s, the heading
	/// turns at most 0.2 rad per frame.
	/// </summary>
	public float rotationSpeed = 10f;


	private Vector3 targetRotation;


	void Start(){

		reachedInArea = false;
		_instance=this;
	
	}

	// Update is called once per frame
	void Update ()
    {
		// Only the block whose area matches can run, and none runs once `area` passes 5 or the
		// index reaches the list length.
		if(currentWayPoint < wayPointList.Length && area == 1)
        {
			if(targetWayPoint == null)
            {
				targetWayPoint = wayPointList[currentWayPoint];
			}
			walk ();
		}

        if (currentWayPoint < wayPointListArea2.Length && area == 2)
        {
            if (targetWayPoint == null)
            {
                targetWayPoint = wayPointListArea2[currentWayPoint];
            }
            walk();
        }
        if (currentWayPoint < wayPointListArea3.Length && area == 3)
        {
            if (targetWayPoint == null)
            {
                targetWayPoint = wayPointListArea3[currentWayPoint];
            }
            walk();
        }
        if (currentWayPoint < wayPointListArea4.Length && area == 4)
        {
            if (targetWayPoint == null)
            {
                targetWayPoint = wayPointListArea4[currentWayPoint];
            }
            walk();
        }

        if (currentWayPoint < wayPointListArea5.Length && area == 5)
        {
            if (targetWayPoint == null)
            {
                targetWayPoint = wayPointListArea5[currentWayPoint];
            }
            walk();
        }
    }

	
	void walk(){
		transform.forward = Vector3.RotateTowards(transform.forward,targetWayPoint.position - transform.position,rotationSpeed*Time.deltaTime,0.1f);
		transform.position = Vector3.MoveTowards(transform.position, targetWayPoint.position, speed*Time.deltaTime);
        // MoveTowards lands exactly on the target once it is within one step, so this equality
        // check is met on the frame of arrival.
        if (transform.position == targetWayPoint.position)
        {
			currentWayPoint++;
			if(currentWayPoint < wayPointList.Length && area == 1){
				targetWayPoint = wayPointList[currentWayPoint];
			}

            // Route 1 is finished; this fires right after the index is incremented past its last
            // entry.
            if(currentWayPoint == wayPointList.Length && area == 1)
            {
			
				GameManager.sendAlert = false;
				// With area 1 this activates totalAreas[0], so totalAreas must hold at least as
				// many entries as the areas reached.
				totalAreas[area-1].SetActive(true);
				area++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				// Stops Update so the tweens below own the transform while they run.
				this.gameObject.GetComponent<HelicopterManager> ().enabled = false;
				reachedInArea = true;
                // Both tweens last 5 seconds with easeOutExpo, ending at area1TweenObj's position
                // and Euler angles.
                iTween.MoveTo(this.gameObject, iTween.Hash("x", area1TweenObj.transform.position.x, "y", area1TweenObj.transform.position.y, "z", area1TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                iTween.RotateTo(this.gameObject, iTween.Hash("x", area1TweenObj.transform.eulerAngles.x, "y", area1TweenObj.transform.eulerAngles.y, "z", area1TweenObj.transform.eulerAngles.z, "time", 5, "delay", 0, "easetype", "easeOutExpo"));
            }


			//For Area 2
			if(currentWayPoint < wayPointListArea2.Length && area == 2){
				// Because area was just incremented above, this runs in the same call and preloads
				// the first area 2 waypoint. If wayPointListArea2 is empty, the next check
				// finishes area 2 at once instead.
				targetWayPoint = wayPointListArea2[currentWayPoint];
			}
			if(currentWayPoint == wayPointListArea2.Length && area == 2){
				
				GameManager.sendAlert = false;
				totalAreas[area-1].SetActive(true);
				area++;

				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				this.gameObject.GetComponent<HelicopterManager> ().enabled = false;
                print("reached succefully in area 2");
                iTween.MoveTo(this.gameObject, iTween.Hash("x", area2TweenObj.transform.position.x, "y", area2TweenObj.transform.position.y, "z", area2TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                iTween.RotateTo(this.gameObject, iTween.Hash("x", area2TweenObj.transform.eulerAngles.x, "y", area2TweenObj.transform.eulerAngles.y, "z", area2TweenObj.transform.eulerAngles.z, "time", 5, "delay", 0, "easetype", "easeOutExpo"));
            }


			//Area3
			if(currentWayPoint < wayPointListArea3.Length && area == 3){
				targetWayPoint = wayPointListArea3[currentWayPoint];
                print("in area 3 now");
			}
			// Unlike areas 1 and 2, finishing here also requires totalAreas to have more than two
			// entries; otherwise the helicopter stays on its last waypoint.
			if(currentWayPoint == wayPointListArea3.Length && area == 3 && totalAreas.Length > 2){
				
				GameManager.sendAlert = false;
				totalAreas[area-1].SetActive(true);
				area++;

				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				this.gameObject.GetComponent<HelicopterManager> ().enabled = false;
                iTween.MoveTo(this.gameObject, iTween.Hash("x", area3TweenObj.transform.position.x, "y", area3TweenObj.transform.position.y, "z", area3TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                iTween.RotateTo(this.gameObject, iTween.Hash("x", area3TweenObj.transform.eulerAngles.x, "y", area3TweenObj.transform.eulerAngles.y, "z", area3TweenObj.transform.eulerAngles.z, "time", 5, "delay", 0, "easetype", "easeOutExpo"));
            }
			
			//Area4
			if(currentWayPoint < wayPointListArea4.Length && area == 4){
				targetWayPoint = wayPointListArea4[currentWayPoint];
                print("in area 4 now");
            }

			if(currentWayPoint == wayPointListArea4.Length && area == 4 && totalAreas.Length > 3){
				
				GameManager.sendAlert = false;
				totalAreas[area-1].SetActive(true);
				area++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				this.gameObject.GetComponent<HelicopterManager> ().enabled = false;
                iTween.MoveTo(this.gameObject, iTween.Hash("x", area4TweenObj.transform.position.x, "y", area4TweenObj.transform.position.y, "z", area4TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                iTween.RotateTo(this.gameObject, iTween.Hash("x", area4TweenObj.transform.eulerAngles.x, "y", area4TweenObj.transform.eulerAngles.y, "z", area4TweenObj.transform.eulerAngles.z, "time", 5, "delay", 0, "easetype", "easeOutExpo"));
            }
			
			//Area5

			if(currentWayPoint < wayPointListArea5.Length && area == 5){
				targetWayPoint = wayPointListArea5[currentWayPoint];
                print("in area 5 now");
            }

			// Finishing route 5 sets area to 6, which matches no block in Update or walk, so
			// waypoint flight ends.
			if(currentWayPoint == wayPointListArea5.Length && area == 5 && totalAreas.Length > 4){
				
				GameManager.sendAlert = false;
				totalAreas[area-1].SetActive(true);
				area++;
				GameManager._instance.currentArea++;
				currentWayPoint = 0;
				this.gameObject.GetComponent<HelicopterManager> ().enabled = false;
                iTween.MoveTo(this.gameObject, iTween.Hash("x", area5TweenObj.transform.position.x, "y", area5TweenObj.transform.position.y, "z", area5TweenObj.transform.position.z, "time", 5, "delay", 0, "easetype", "easeOutExpo", "islocal", true));
                iTween.RotateTo(this.gameObject, iTween.Hash("x", area5TweenObj.transform.eulerAngles.x, "y", area5TweenObj.transform.eulerAngles.y, "z", area5TweenObj.transform.eulerAngles.z, "time", 5, "delay", 0, "easetype", "easeOutExpo"));
            }
        }

		


	}




}
