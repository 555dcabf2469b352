using UnityEngine;

/// <summary>
/// The gun the player carries; the Hit_* damage tables switch on selectedGun.
/// </summary>
public class CurrentGunHandling : MonoBehaviour {

	public int selectedGun;
}
