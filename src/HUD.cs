using UnityEngine;

/// <summary>
/// The player's health. Enemies hurt it through _instance; at 0 the level is failed.
/// </summary>
public class HUD : MonoBehaviour {

	public static HUD _instance;
	public int health = 100;
	public GUITexture healthBar;
	public GameObject levelFailedPage;
	float fullWidth;

	void Awake () {
		_instance = this;
		fullWidth = healthBar.pixelInset.width;
	}

	public void HurtPlayer (int value) {
		health = Mathf.Max (health - value, 0);
		healthBar.pixelInset = new Rect (healthBar.pixelInset.x, healthBar.pixelInset.y, fullWidth * health / 100, healthBar.pixelInset.height);
		if (health == 0) {
			levelFailedPage.SetActive (true);
			// Stops the touch controls.
			FPSInputController.Gamepause = true;
		}
	}
}
