/*
 * Once GameManager.sendAlert is seen, fires the child EnemyShoot in repeating rounds, playing a
 * shared sound when the soundKey preference is 0, and half a second after each shot shakes the
 * main camera and hurts the player by 8.
 */
using UnityEngine;
using System.Collections;

public class EnemyTank : MonoBehaviour {

	private bool isAlert;
	public bool isActive;

	private int randomShootTime;
	// Use this for initialization
	void Start () {
	
		isAlert = false;
		isActive = true;
		// Integer Random.Range excludes its upper bound, so delays are 4 to 7 seconds; this first
		// value is replaced before any wait uses it.
		randomShootTime = Random.Range (4, 8);
	}

	IEnumerator CheckAnimations()
	{
		// isActive is read only when a round starts, so clearing it ends shooting after the
		// current round.
		if(isActive)
		{
			yield return new WaitForSeconds (1);
			GetComponentInChildren<EnemyShoot>().Shoot();
			if(PlayerPrefs.GetInt("soundKey")==0)
			{
				GameObject.Find("tankShoot").GetComponent<AudioSource>().Play();
			}
			
			Invoke("ShakeScreen", 0.5f);
			
			randomShootTime = Random.Range (4, 8);
			
			yield return new WaitForSeconds (randomShootTime);
			GetComponentInChildren<EnemyShoot>().Shoot();
			if(PlayerPrefs.GetInt("soundKey")==0)
			{
				GameObject.Find("tankShoot").GetComponent<AudioSource>().Play();
			}
			
			Invoke("ShakeScreen", 0.5f);
			
			randomShootTime = Random.Range (4, 8);
			
			yield return new WaitForSeconds (randomShootTime);
			GetComponentInChildren<EnemyShoot>().Shoot();
			if(PlayerPrefs.GetInt("soundKey")==0)
			{
				GameObject.Find("tankShoot").GetComponent<AudioSource>().Play();
			}
			
			Invoke("ShakeScreen", 0.5f);
			
			randomShootTime = Random.Range (4, 8);
			
			yield return new WaitForSeconds (randomShootTime);
			
			StopCoroutine("CheckAnimations");
			StartCoroutine("CheckAnimations");
		}
	}
	
	void ShakeScreen()
	{
		Camera.main.GetComponent<CameraShakeNew>().shakeDuration = 1;
		Camera.main.GetComponent<CameraShakeNew>().shakeAmount = 0.05f;
		Camera.main.GetComponent<CameraShakeNew>().decreaseFactor = 2;
		
		HUD._instance.HurtPlayer(8);
	}

	// Update is called once per frame
	void Update () 
	{
		if(GameManager.sendAlert && !isAlert)
		{
			isAlert = true;
			StartCoroutine("CheckAnimations");
		}
	}
}
