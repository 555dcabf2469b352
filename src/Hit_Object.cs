/*
 * Makes a breakable prop: each bullet hit takes one point, and at zero BlastObject shows the blast
 * particle, swaps the material and throws the Rigidbody with an explosion force and an upward
 * push.
 */
using UnityEngine;

public class Hit_Object : AS_BulletHiter {
	public GameObject blastParticle;
	public int objectHealth;
	public Material objectBlastMaterial;
	public float radius = 1000.0f;
	public float power = 1000.0f;

	public override void OnHit(RaycastHit hit, AS_Bullet bullet){
		AddAudio(hit.point);
		base.OnHit(hit, bullet);
		print ("hitted");
		// Nothing records the blast, so every hit at zero health calls BlastObject again.
		if (objectHealth > 0) {
			objectHealth --;
		}
		if (objectHealth <= 0) {
			BlastObject ();
		}
	}

	void Update () {
		
	}

	public void BlastObject(){
		blastParticle.SetActive (true);
		GetComponent<Rigidbody> ().mass = 100f;
		// power is the force and radius the reach, with an upward lift of 3.
		GetComponent<Rigidbody> ().AddExplosionForce (power, transform.position, radius, 3.0f);
		gameObject.GetComponent<MeshRenderer> ().material = objectBlastMaterial;
		GetComponent<Rigidbody> ().AddForce (Vector3.up * 1000f);
	}
}
