/*
 * Enemy tank that fires once at start, then, after GameManager.sendAlert turns true, runs a
 * repeating cycle of three shots with camera shakes and random pauses, hurting the player once per
 * cycle.
 */
using UnityEngine;
using System.Collections;

public class ShipTank : MonoBehaviour {
	private bool isAlert;
	private bool isActive;
	int randomShootTime;
	void Start () {

		isAlert=false;
		GetComponentInChildren<EnemyShoot>().Shoot();



	}



	void  Update (){
		// isAlert latches, so the cycle is started only once.
		if(GameManager.sendAlert && isAlert ==false){
			isAlert =true;
			StartCoroutine("CheckAnimations");

		}

	}
	IEnumerator CheckAnimations(){
		yield return new WaitForSeconds(1);




		GetComponentInChildren<EnemyShoot>().Shoot();
		Invoke("ShakeScreen", .5F);
		// The integer Range gives waits of 4 to 7 seconds.
		randomShootTime = Random.Range (4,8);
		yield return new WaitForSeconds(randomShootTime);
		GetComponentInChildren<EnemyShoot>().Shoot();
		Invoke("ShakeScreen", .5F);
		randomShootTime = Random.Range (4,8);
		HUD._instance.HurtPlayer(1);				
		yield return new WaitForSeconds(randomShootTime);
		GetComponentInChildren<EnemyShoot>().Shoot();
		Invoke("ShakeScreen", .5F);
		randomShootTime = Random.Range (4,8);
		yield return new WaitForSeconds(randomShootTime);
		
		
		
		// Restarting the coroutine by name begins the next cycle.
		StopCoroutine("CheckAnimations");
		StartCoroutine("CheckAnimations");
		
		
		
	}

	/// <summary>
	/// Runs half a second after each shot and sets the main camera's CameraShakeNew values.
	/// </summary>
	void ShakeScreen()
	{
		Camera.main.GetComponent<CameraShakeNew>().shakeDuration = 1;
		Camera.main.GetComponent<CameraShakeNew>().shakeAmount = 0.05f;
		Camera.main.GetComponent<CameraShakeNew>().decreaseFactor = 2;
	}
}
