/*
 * Turns an explosive box into a blast that reaches its surroundings. When hit points run out,
 * BlastObject hides the box, makes its BoxCollider a trigger and grows it by 5 on each axis, and
 * DoMultiBlast fires three extra particles. While the collider is grown, OnTriggerEnter zeroes
 * enemy hp, knocks rdxBox objects loose and blasts Hit_Object props. Each such contact schedules
 * NormaliseObject to shrink the collider to 1 after 1.5 s. isAlive, set in Start, limits the blast
 * itself to once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hit_Rdx : AS_BulletHiter {
	public GameObject blastParticle;
	public GameObject[] multiBlastParticles;
	public int objectHealth;
	public Material objectBlastMaterial;
	bool objectBlasted;
	public bool multiBlast, isAlive;
	public float radius = 1000.0f;
	public float power = 1000.0f;

	public override void OnHit(RaycastHit hit, AS_Bullet bullet){
		AddAudio(hit.point);
		base.OnHit(hit, bullet);
		print ("hitted");
		if (objectHealth > 0) {
			objectHealth --;
		}
		if (objectHealth <= 0) {
			BlastObject ();
			// The coroutine starts on every hit at zero health, even after BlastObject has
			// returned early.
			StartCoroutine (DoMultiBlast ());
		}
	}

	void Start(){
		isAlive = true;
	}

	public void BlastObject(){
		if (isAlive) {
			isAlive = false;
			objectBlasted = true;
			blastParticle.SetActive (true);
			GetComponent<Rigidbody> ().mass = 5f;
			GetComponent<Rigidbody> ().AddExplosionForce (power, transform.position, radius, 3.0f);
			gameObject.GetComponent<MeshRenderer> ().material = objectBlastMaterial;
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			GetComponent<Rigidbody> ().AddForce (Vector3.up * 10f);
			//  do increase the size
			gameObject.GetComponent<BoxCollider> ().isTrigger = true;
			gameObject.GetComponent<BoxCollider> ().size = new Vector3 (gameObject.GetComponent<BoxCollider> ().size.x + 5.0f,
				gameObject.GetComponent<BoxCollider> ().size.y + 5.0f, gameObject.GetComponent<BoxCollider> ().size.z + 5.0f);
			print (" heavy blasted");
			// The blast sound plays only while the stored soundKey is 0, and it needs a scene
			// object named rdxBlast with an AudioSource.
			if (PlayerPrefs.GetInt ("soundKey") == 0) {
				GameObject.Find ("rdxBlast").GetComponent<AudioSource> ().Play ();
			}
		}
	}

	/// <summary>
	/// Activates entries 0, 1 and 2 at 0.5, 1.0 and 1.5 s, so multiBlastParticles needs at least
	/// three entries.
	/// </summary>
	IEnumerator DoMultiBlast(){
		yield return new WaitForSeconds (0.5f);
		multiBlastParticles [0].SetActive (true);
		yield return new WaitForSeconds (0.5f);
		multiBlastParticles [1].SetActive (true);
		yield return new WaitForSeconds (0.5f);
		multiBlastParticles [2].SetActive (true);
	}

	void NormaliseObject(){
		gameObject.GetComponent<BoxCollider> ().size = new Vector3 (1.0f,1.0f,1.0f);
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Enemy") {
			other.gameObject.GetComponent<DamageManager> ().hp = 0;
			other.gameObject.GetComponent<DamageManager> ().healthBar.pixelInset = new Rect (0.0f, 0.0f, 0.0f, 0.0f); 
			Invoke ("NormaliseObject",1.5f);
		}
		// Boxes react only after this box has blasted, while the enemy and blastObject cases have
		// no such check.
		if (other.gameObject.tag == "rdxBox" && objectBlasted) {
			other.gameObject.GetComponent<Rigidbody> ().useGravity = true;
			other.gameObject.GetComponent<BoxCollider> ().isTrigger = false;
			other.gameObject.GetComponent<Rigidbody> ().mass = 1f;
			other.gameObject.GetComponent<Rigidbody> ().AddExplosionForce (power, transform.position, radius, 3.0f);
			other.gameObject.GetComponent<Rigidbody> ().AddForce (Vector3.up * 100f);
			Invoke ("NormaliseObject",1.5f);
		}
		if (other.gameObject.tag == "blastObject") {
			other.gameObject.GetComponent<Hit_Object> ().BlastObject ();
			Invoke ("NormaliseObject",1.5f);
		}
	}
}
