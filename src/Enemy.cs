using UnityEngine;
using System.Collections;

/// <summary>
/// The model under an EnemyWayPoints runner, which starts CurrentSecondTypeAnimations by name when
/// its route ends.
/// </summary>
public class Enemy : MonoBehaviour {

	/// <summary>
	/// Shoot, 1 s, reload, 2 s, idle, 2 s, then again, as EnemySniper's loop restarts itself.
	/// </summary>
	IEnumerator CurrentSecondTypeAnimations () {
		GetComponent<Animator> ().SetTrigger ("shoot");
		GetComponentInChildren<EnemyShoot> ().Shoot ();
		HUD._instance.HurtPlayer (GameManager.PlayerHurtValueForEnemies);
		yield return new WaitForSeconds (1);
		GetComponent<Animator> ().SetTrigger ("reload");
		yield return new WaitForSeconds (2);
		GetComponent<Animator> ().SetTrigger ("idle");
		yield return new WaitForSeconds (2);
		StartCoroutine ("CurrentSecondTypeAnimations");
	}
}
