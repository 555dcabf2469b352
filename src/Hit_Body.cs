/*
 * Applies body-shot damage to the DamageManager on RootObject. Start sets the gun-specific values
 * at 0.3 s and the health-bar step at 0.5 s, so the step uses the divisor chosen for the current
 * gun. Each hit plays the hurt animation, lowers hp by the gun's factor, and shrinks the health
 * bar by the step. It zeroes the bar rect once its width is not positive.
 */
using UnityEngine;

public class Hit_Body : AS_BulletHiter {

	int healthDecreaseFactor;
	float healthBarDecreaseValue;
	float healthBarDecreaseValueWidth;

	public static bool beforedie = false;

	void Start () {

		// Runs after the 0.3 s gun switch so the divisor is already set; before that it is still
		// zero.
		Invoke ("AssignHealthBarValue", 0.5f);
		Invoke ("SwitchCurrentGunPower", 0.3f);
	}

	void AssignHealthBarValue()
	{
		if(RootObject.GetComponent<DamageManager>())
		{
			// A bar 200 wide with divisor 10 (gun 0) shrinks by 20 per hit and empties after ten
			// hits.
			healthBarDecreaseValue=RootObject.GetComponent<DamageManager>().healthBar.pixelInset.width/healthBarDecreaseValueWidth;
		}
	}

	void SwitchCurrentGunPower()
	{
		switch(GameManager._instance.allPlayerGuns.GetComponent<CurrentGunHandling>().selectedGun)
		{
			case 0:
						healthDecreaseFactor=1;
						healthBarDecreaseValueWidth=10;
						break;
				
			case 1:
						healthDecreaseFactor=2;
						healthBarDecreaseValueWidth=5;
				print("current gun case 2");
				break;

			case 2:
						healthDecreaseFactor=3;
						healthBarDecreaseValueWidth=3.4f;
						break;
				
			case 3:
						healthDecreaseFactor=3;
						healthBarDecreaseValueWidth=3.4f;
						break;
			case 4:
						healthDecreaseFactor=3;
						healthBarDecreaseValueWidth=3.4f;
				break;

			case 6:
						healthDecreaseFactor=5;
						healthBarDecreaseValueWidth=2;
						break;
				
			case 7:
						healthDecreaseFactor=5;
						healthBarDecreaseValueWidth=2;
						break;
			case 8:
						healthDecreaseFactor=5;
						healthBarDecreaseValueWidth=2;
						break;
			default:
						healthDecreaseFactor=5;
						healthBarDecreaseValueWidth=2;
						break;
		}
	}

	public override void OnHit(RaycastHit hit,AS_Bullet bullet) {

	
		RootObject.GetComponent<DamageManager> ().HurtAnimation ();

		RootObject.GetComponent<DamageManager>().hp=RootObject.GetComponent<DamageManager>().hp-healthDecreaseFactor;

		RootObject.GetComponent<DamageManager>().healthBar.pixelInset=new Rect(
			RootObject.GetComponent<DamageManager>().healthBar.pixelInset.x,
			RootObject.GetComponent<DamageManager>().healthBar.pixelInset.y,
			RootObject.GetComponent<DamageManager>().healthBar.pixelInset.width-healthBarDecreaseValue,
			RootObject.GetComponent<DamageManager>().healthBar.pixelInset.height);

		if(RootObject.GetComponent<DamageManager>().healthBar.pixelInset.width<=0)
		{
			// Resets the whole rect so the bar never shows a negative width.
			RootObject.GetComponent<DamageManager>().healthBar.pixelInset=new Rect(0,0,0,0);
		}
				
		AddAudio(hit.point);

		base.OnHit(hit, bullet);
	}

}
