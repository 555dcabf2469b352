using UnityEngine;

/// <summary>
/// On the player, beside FPSInputController: fires the child Gun and toggles the scope.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public float zoomFieldOfView = 20;
	float normalFieldOfView;

	void Start () {
		normalFieldOfView = Camera.main.fieldOfView;
	}

	public void Shoot () {
		GetComponentInChildren<Gun> ().Shoot ();
		// The shot alerts the enemies; HelicopterManager clears the alert at each new area.
		GameManager.sendAlert = true;
	}

	public void Zoom () {
		if (Camera.main.fieldOfView == normalFieldOfView) {
			Camera.main.fieldOfView = zoomFieldOfView;
		} else {
			Camera.main.fieldOfView = normalFieldOfView;
		}
	}
}
