using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One per level scene: the alert the enemies listen to, the kill counters, and the kills that clear
/// each area. Every kill calls CheckTargets after raising the counters.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager _instance;
	public static bool sendAlert;
	public static int PlayerHurtValueForEnemies = 2;
	public static int EnemyCount;
	public static int enemiesKilled;
	public static int headShot;
	public static int levelReward;
	public int currentArea;
	public GameObject allPlayerGuns;
	public int[] areaTargets;

	void Awake () {
		_instance = this;
		sendAlert = false;
		EnemyCount = 0;
		enemiesKilled = 0;
		headShot = 0;
		levelReward = 0;
	}

	public void CheckTargets () {
		TrainMovement train = FindObjectOfType<TrainMovement> ();
		if (train) {
			// The train opens its next area itself; its last area ends the level.
			TrainMovement.enemyCount++;
			train.CheckTargets ();
			if (train.currentArea == train.allEnemies.Length && TrainMovement.enemyCount >= train.allTargetList [train.currentArea - 1]) {
				LevelCompleted ();
			}
			return;
		}
		if (EnemyCount < areaTargets [currentArea - 1]) {
			return;
		}
		EnemyCount = 0;
		if (currentArea < areaTargets.Length) {
			// The helicopter parked itself on reaching this area; it flies on to the next one.
			FindObjectOfType<HelicopterManager> ().enabled = true;
		} else {
			LevelCompleted ();
		}
	}

	void LevelCompleted () {
		print ("level completed");
		SceneManager.LoadScene ("LevelCompleted");
	}
}
