/*
 * Counts down health on each hit while playing hit audio and the base hit handling; at zero it
 * shows the blast effect and swaps in the blast materials.
 */
using UnityEngine;

public class Hit_Board : AS_BulletHiter {
	public GameObject blastParticle;
	public int objectHealth;
	public Material[] objectBlastMaterial;

	public override void OnHit(RaycastHit hit,AS_Bullet bullet) {
		AddAudio(hit.point);
		base.OnHit(hit, bullet);
		print ("hitted");

		if(objectHealth>0)
	    	objectHealth--;

		if(objectHealth<=0)
			BlastObject();
	}


	void Start () {
	
	}

	public void BlastObject()
	{
		blastParticle.SetActive(true);
		GetComponent<MeshRenderer> ().materials = objectBlastMaterial;
	}
}
