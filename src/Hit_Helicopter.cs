/*
 * Tracks a helicopter's hit points and on-screen health bar, and turns it into a falling wreck
 * when the points run out. Start reads the per-gun damage at 0.1 s and works out the bar step at
 * 0.5 s, so the step divides by a width that has already been set. Bullet hits (OnHit) and scaled
 * damage (DamageHeli) both subtract health and shrink the bar. Once health is gone, they call
 * BlastObject while HelicopterAi is still active, and BlastObject clears that flag.
 */
using UnityEngine;

public class Hit_Helicopter : AS_BulletHiter {
	public GUITexture healthBar;
	public GameObject blastParticle;
	public int objectHealth;
	public Material objectBlastMaterial;
	private int healthDecreaseFactor;
	private float healthBarDecreaseValue;
	private float healthBarDecreaseValueWidth;
	public float radius = 1000.0f;
	public float power = 1000.0f;

	/// <summary>
	/// Each hit removes healthDecreaseFactor and then one more point while health stays positive,
	/// so with gun 0 (factor 1) health 10 drops to 8. Health can go below zero, and the isActive
	/// check stops later hits from blasting again.
	/// </summary>
	public override void OnHit(RaycastHit hit, AS_Bullet bullet){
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
		if (objectHealth <= 0 && GetComponent<HelicopterAi>().isActive) {
			BlastObject ();
		}
	}

	/// <summary>
	/// Works like OnHit but without audio or the base bullet call, and multiplies damage and bar
	/// loss by value. For example, value 3 with factor 4 removes 12 points, plus one more if health
	/// is still positive.
	/// </summary>
	public void DamageHeli(int value){
		objectHealth -= healthDecreaseFactor * value;
		healthBar.pixelInset = new Rect (healthBar.pixelInset.x, healthBar.pixelInset.y, 
			healthBar.pixelInset.width - (healthBarDecreaseValue * value), healthBar.pixelInset.height); 
		if (healthBar.pixelInset.width <= 0) {
			healthBar.pixelInset = new Rect (0.0f, 0.0f, 0.0f, 0.0f); 
		}
		if (objectHealth > 0) {
			objectHealth --;
		}
		if (objectHealth <= 0 && GetComponent<HelicopterAi>().isActive) {
			BlastObject ();
		}
		print ("+++++++++++++ health is " + objectHealth);
	}

	void Start(){
		Invoke ("AssignHealthBarValue", 0.5f);
		Invoke ("CheckCurrentGunPower", 0.1f);
	}

	/// <summary>
	/// The bar step splits the full width into healthBarDecreaseValueWidth pieces. A width of 200
	/// with gun 0's 500 gives 0.4 per hit, so the bar empties after 500 hits.
	/// </summary>
	void AssignHealthBarValue(){
		healthBarDecreaseValue = healthBar.pixelInset.width / healthBarDecreaseValueWidth;
	}

	public void BlastObject(){
		GetComponent<HelicopterAi> ().isActive = false;
		GetComponent<HelicopterAi> ().enabled = false;
		blastParticle.SetActive (true);
		GetComponent<Rigidbody> ().mass = 10.0f;
		gameObject.GetComponent<MeshRenderer> ().material = objectBlastMaterial;
		GetComponent<Rigidbody> ().useGravity = true;
		GetComponent<Animator> ().enabled = false;
		gameObject.GetComponent<Rigidbody> ().interpolation = RigidbodyInterpolation.Interpolate;
		GetComponent<Rigidbody> ().AddForce(-Vector3.up * 5000);
		healthBar.pixelInset = new Rect (0.0f, 0.0f, 0.0f, 0.0f);
		// This lerps only once, by a fraction of deltaTime times 10, so the helicopter gets a
		// small tilt toward 20 degrees more roll rather than the full turn.
		transform.rotation = Quaternion.Lerp (transform.rotation, Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + 20f), Time.deltaTime * 10.0f);
		if (GetComponent<iTween> () != null) {
			GetComponent<iTween> ().enabled = false;
		}
		if (GetComponent<iTween> () != null) {
			GetComponent<iTween> ().enabled = false;
		}
		if (GetComponent<iTween> () != null) {
			GetComponent<iTween> ().enabled = false;
		}
		GameManager.EnemyCount++;
		GameManager.enemiesKilled++;
		GameManager.levelReward += 500;
		GameManager._instance.CheckTargets ();
	}

	/// <summary>
	/// The selected gun index sets the damage per hit and the bar divisor. Indexes outside 0 to 8
	/// leave both unset.
	/// </summary>
	private void CheckCurrentGunPower(){
		switch (GameManager._instance.allPlayerGuns.GetComponent<CurrentGunHandling>().selectedGun) {
		case 0:
			healthDecreaseFactor = 1;
			healthBarDecreaseValueWidth = 500f;
			break;
		case 1:
			healthDecreaseFactor = 2;
			healthBarDecreaseValueWidth = 350f;
			break;
		case 2:
			healthDecreaseFactor = 4;
			healthBarDecreaseValueWidth = 250f;
			break;
		case 3:
			healthDecreaseFactor = 4;
			healthBarDecreaseValueWidth = 250f;
			break;
		case 4:
			healthDecreaseFactor = 4;
			healthBarDecreaseValueWidth = 250f;
			break;
		case 5:
			healthDecreaseFactor = 25;
			healthBarDecreaseValueWidth = 20f;
			break;
		case 6:
			healthDecreaseFactor = 4;
			healthBarDecreaseValueWidth = 250f;
			break;
		case 7:
			healthDecreaseFactor = 4;
			healthBarDecreaseValueWidth = 250f;
			break;
		case 8:
			healthDecreaseFactor = 4;
			healthBarDecreaseValueWidth = 250f;
			break;
		}
	}
}
