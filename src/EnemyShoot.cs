/*
 * Turns this object toward the player while in range, and on Shoot fires a projectile forward only
 * if the last Update found the player in range.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {

	public Transform player;
	bool onRange;
	public Rigidbody projectile;
	public float range = 50.0f;
	public float bulletImpulse = 20f;
		
	void Start () {
		
	}
	
	public void Shoot()
	{
		if (onRange)
		{
			Rigidbody instantiatedProjectile = Instantiate(projectile, transform.position+transform.forward, transform.rotation);
			// VelocityChange adds bulletImpulse units per second regardless of mass.
			instantiatedProjectile.AddForce(transform.forward * bulletImpulse, ForceMode.VelocityChange);			
			Destroy(instantiatedProjectile.gameObject,1);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		onRange = Vector3.Distance(transform.position, player.position) < range;
		
		if (onRange)
		{
			transform.LookAt(player.transform.position);
		}
	}
}
