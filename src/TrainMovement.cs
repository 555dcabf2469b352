/*
 * Moves a train toward target after a reachTime delay, carrying the helicopter as a child, and
 * steps through areas: when the static enemyCount reaches the current area's entry in
 * allTargetList, CheckTargets pauses the train, tweens the helicopter to that area's position and
 * rotation, and later activates the next area's enemies and resumes movement.
 */
using UnityEngine;

public class TrainMovement : MonoBehaviour 
{
	public Transform target;
	public float speed;
	public float reachTime;
	public GameObject Helicopter;
	public GameObject jeep;
	public static int enemyCount;
	public int[] allTargetList;
	public Transform[] allPositionsList;
	public GameObject[] allEnemies;
	public int currentArea;

	public float smoothPosition;
	public float smoothRotation;
	// Use this for initialization
	void Start ()
	{
		// With speed 0, Update holds the train in place until ActivateTrain runs.
		speed = 0;
		Invoke ("ActivateTrain", reachTime);
		enemyCount = 0;
		currentArea =1;
	}
	void ActivateTrain(){
		GameManager.sendAlert = true;
		speed = 10;
		Helicopter.transform.parent = gameObject.transform;
		if(Helicopter.GetComponent<iTween>()!=null){
			Helicopter.GetComponent<iTween>().enabled = false;
		}
	}

	void ActivateArea(){
		allEnemies[currentArea].SetActive(true);
		gameObject.GetComponent<TrainMovement>().enabled =true;
		currentArea +=1;
		GameManager.sendAlert = true;
	}
	public void CheckTargets(){

		// currentArea starts at 1, so area n reads allTargetList[n-1] and allPositionsList[n-1];
		// in area 1 with a target of 5, the fifth counted enemy triggers the move and resets
		// enemyCount.
		if(enemyCount >=allTargetList[currentArea-1]  && currentArea <allEnemies.Length){
			// ActivateArea runs 3 seconds before the position tween ends: with smoothPosition 8 it
			// fires after 5 seconds.
			Invoke ("ActivateArea", smoothPosition-3);
			gameObject.GetComponent<TrainMovement>().enabled =false;
			iTween.MoveTo(Helicopter.gameObject, iTween.Hash("x", allPositionsList[currentArea-1].transform.position.x, "y",  allPositionsList[currentArea-1].transform.position.y,"z",allPositionsList[currentArea-1].transform.position.z ,"time",smoothPosition,"delay",0,"easetype","linear"));
			iTween.RotateTo(Helicopter.gameObject, iTween.Hash("x", allPositionsList[currentArea-1].transform.eulerAngles.x, "y",  allPositionsList[currentArea-1].transform.eulerAngles.y,"z",allPositionsList[currentArea-1].transform.eulerAngles.z ,"time",smoothRotation,"delay",0,"easetype","linear"));
			print("++++++++current area is  "+currentArea);
			enemyCount = 0;
		}
		if(currentArea ==2){
			jeep.SetActive(true);
		}
		print ("current target is "+allTargetList[currentArea-1]);
		print ("ememy count is "+enemyCount);
	}
	// Update is called once per frame
	void Update () 
	{
		float step =  speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);


		float distance = Vector3.Distance (target.position, transform.position);
		// A distance of 0 means the train sits on target; speed 10 becomes -10, and the check
		// passes only once because speed is no longer positive.
		if (distance <= 0 && speed > 0) {
			speed -= 20f;
		}
	}
}
