using UnityEngine;

/// <summary>
/// A soldier's health, on its root. Hit_Body takes hp away, Hit_Head and Hit_Rdx kill outright.
/// </summary>
public class DamageManager : MonoBehaviour {

	public int hp = 10;
	public GUITexture healthBar;
	bool isDead;

	void Update () {
		if (hp <= 0) {
			Dead (1);
		}
	}

	/// <summary>
	/// Each enemy script reacts to a hit under one of these names.
	/// </summary>
	public void HurtAnimation () {
		if (isDead) {
			return;
		}
		SendMessage ("HurtAndShootAgain", SendMessageOptions.DontRequireReceiver);
		SendMessage ("hurtAnimationCount", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Runs once: the soldier falls, stops with its children, takes no more bullets, is counted as
	/// Hit_Tank counts a tank, and is removed after 3 seconds.
	/// </summary>
	public void Dead (int deadType) {
		if (isDead) {
			return;
		}
		isDead = true;
		hp = 0;
		GetComponentInChildren<Animator> ().SetInteger ("deadType", deadType);
		GetComponentInChildren<Animator> ().SetTrigger ("dead");
		foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour> ()) {
			if (behaviour != this) {
				behaviour.StopAllCoroutines ();
				behaviour.enabled = false;
			}
		}
		foreach (Collider collider in GetComponentsInChildren<Collider> ()) {
			collider.enabled = false;
		}
		GameManager.EnemyCount++;
		GameManager.enemiesKilled++;
		GameManager._instance.CheckTargets ();
		Destroy (gameObject, 3);
	}
}
