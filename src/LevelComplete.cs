using UnityEngine;

/// <summary>
/// In the "LevelCompleted" scene: shows the finished level's counters. FreeGiftTimer shows
/// freeGiftPopup through _instance.
/// </summary>
public class LevelComplete : MonoBehaviour {

	public static LevelComplete _instance;
	public GameObject freeGiftPopup;
	public UnityEngine.UI.Text resultText;

	void Awake () {
		_instance = this;
	}

	void Start () {
		resultText.text = "Kills: " + GameManager.enemiesKilled + "  Head shots: " + GameManager.headShot + "  Reward: " + GameManager.levelReward;
	}
}
