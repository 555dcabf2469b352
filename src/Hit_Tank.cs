/*
 * Tracks an enemy tank's hit points and health bar, and wrecks the tank when they run out. Damage
 * per hit comes from the player's selected gun, read 0.1 s after Start, and the bar step is worked
 * out from it at 0.5 s. OnHit and DamageTank both subtract health and shrink the bar, and they
 * call BlastObject while EnemyTank is still active. BlastObject clears that flag, stops the tank's
 * AI and shooting, passes the score to GameManager and destroys the tank 5 s later.
 */
using UnityEngine;

public class Hit_Tank : AS_BulletHiter {
	public GUITexture healthBar;
	public GameObject blastParticle;
	public int objectHealth;
	public Material objectBlastMaterial;
	public Material objectBlastMaterialGun;
	public GameObject gunMaterial;
	private int healthDecreaseFactor;
	private float healthBarDecreaseValue;
	private float healthBarDecreaseValueWidth;
	public float radius = 1000.0f;
	public float power = 1000.0f;

	/// <summary>
	/// Each hit removes healthDecreaseFactor and then one more point while health is positive, so
	/// with gun 0 (factor 15) health 100 drops to 84.
	/// </summary>
	public override void OnHit(RaycastHit hit, AS_Bullet bullet){
		print("hitted to tank");
		AddAudio(hit.point);

		base.OnHit(hit, bullet);
		objectHealth -= healthDecreaseFactor;
		healthBar.pixelInset = new Rect (healthBar.pixelInset.x, healthBar.pixelInset.y, 
			healthBar.pixelInset.width - healthBarDecreaseValue, healthBar.pixelInset.height); 
		if (healthBar.pixelInset.width <= 0) {
			healthBar.pixelInset = new Rect (0.0f, 0.0f, 0.0f, 0.0f); 
		}
		if (objectHealth > 0) {
			objectHealth --;
		}
		if (objectHealth <= 0 && GetComponent<EnemyTank>().isActive) {
			BlastObject ();
		}
	}

	/// <summary>
	/// Damage and bar loss scale with value, so value 2 with factor 20 removes 40 points plus the
	/// extra one.
	/// </summary>
	public void DamageTank(int value){
		objectHealth -= healthDecreaseFactor * value;
		healthBar.pixelInset = new Rect (healthBar.pixelInset.x, healthBar.pixelInset.y, 
			healthBar.pixelInset.width - (healthBarDecreaseValue * value), healthBar.pixelInset.height); 
		if (healthBar.pixelInset.width <= 0) {
			healthBar.pixelInset = new Rect (0.0f, 0.0f, 0.0f, 0.0f); 
		}
		if (objectHealth > 0) {
			objectHealth --;
		}
		if (objectHealth <= 0 && GetComponent<EnemyTank>().isActive) {
			BlastObject ();
		}

	}

	public void BlastObject(){
		healthBar.pixelInset = new Rect (0.0f, 0.0f, 0.0f, 0.0f);
		GetComponent<EnemyTank> ().isActive = false;
		// Stopping by name only halts a coroutine that was started with the same name string on
		// EnemyTank.
		GetComponent<EnemyTank> ().StopCoroutine ("CheckAnimations");
		GetComponentInChildren<EnemyShoot> ().enabled = false;
		GetComponent<EnemyTank> ().enabled = false;
		blastParticle.SetActive (true);

		GetComponent<Rigidbody> ().mass = 10.0f;
		// GetComponentInChildren also searches this object first, so the body material goes on the
		// first MeshRenderer it finds.
		gameObject.GetComponentInChildren<MeshRenderer> ().material = objectBlastMaterial;
		gunMaterial.GetComponent<MeshRenderer> ().material = objectBlastMaterialGun;
		GetComponent<Rigidbody> ().useGravity = true;
		gameObject.GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Interpolate;
		GetComponent<Rigidbody> ().AddForce(Vector3.up * power);
		print ("tank blasted");
		GameManager.EnemyCount++;
		GameManager.enemiesKilled++;
		GameManager.levelReward += 200;
		GameManager._instance.CheckTargets ();
		Destroy (gameObject, 5f);
	}

	void Start(){
		CheckGunPower ();
		Invoke ("AssignHealthBarValue", 0.5f);
	}

	void CheckGunPower(){
		Invoke ("CheckCurrentGunPower", 0.1f);
	}

	/// <summary>
	/// With gun 0's divisor of 33.33, a bar 100 wide loses about 3 per hit and is cleared on the
	/// 34th hit.
	/// </summary>
	void AssignHealthBarValue(){
		healthBarDecreaseValue = healthBar.pixelInset.width / healthBarDecreaseValueWidth;
	}

	void CheckCurrentGunPower(){
		switch (GameManager._instance.allPlayerGuns.GetComponent<CurrentGunHandling>().selectedGun) {
		case 0:
			healthDecreaseFactor = 15;
			healthBarDecreaseValueWidth = 33.33f;
			break;
		case 1:
			healthDecreaseFactor = 20;
			healthBarDecreaseValueWidth = 25f;
			break;
		case 2:
			healthDecreaseFactor = 20;
			healthBarDecreaseValueWidth = 25f;
			break;
		case 3:
			healthDecreaseFactor = 20;
			healthBarDecreaseValueWidth = 25f;
			break;
		case 4:
			healthDecreaseFactor = 20;
			healthBarDecreaseValueWidth = 25f;
			break;
		case 5:
			healthDecreaseFactor = 25;
			healthBarDecreaseValueWidth = 20f;
			break;
		case 6:
			healthDecreaseFactor = 25;
			healthBarDecreaseValueWidth = 20f;
			break;
		case 7:
			healthDecreaseFactor = 25;
			healthBarDecreaseValueWidth = 20f;
			break;
		case 8:
			healthDecreaseFactor = 25;
			healthBarDecreaseValueWidth = 20f;
			break;
		}
	}
}
