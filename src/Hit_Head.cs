/*
 * A head hit kills the target at once and empties its health bar. It spawns a skull here, adds one
 * head shot and 150 reward, and sets isheadhit for two seconds.
 */
using UnityEngine;

public class Hit_Head : AS_BulletHiter {


	GUIText HeadShotTxt;
	public static bool isheadhit=false;

	public GameObject headSkull;



	public override void OnHit(RaycastHit hit,AS_Bullet bullet) {

		print("die here");
		 RootObject.GetComponent<DamageManager> ().Dead (0);
		 RootObject.GetComponent<DamageManager>().healthBar.pixelInset=new Rect(0,0,0,0);


		Instantiate (headSkull, transform.position, transform.rotation);
		isheadhit=true;

		Invoke ("headtext", 2);
		AddAudio(hit.point);

		base.OnHit(hit, bullet);

		GameManager.headShot++;
		GameManager.levelReward += 150;
	}

	public void headtext()
	{
		isheadhit=false;
	}


}
