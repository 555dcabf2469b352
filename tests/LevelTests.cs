/*
 * Plays levels through their area sequence. Helicopter and train movers carry the player between
 * hidden enemy areas, each area opens once the one before is cleared, and clearing the last loads
 * the "LevelCompleted" scene. Area builds a hidden area holding one soldier with a DamageManager,
 * and Kill reports that soldier dead, then runs a frame so the managers see it. Other tests check
 * the HUD health bar and fail page, the countdown label, the result text and the free gift timer
 * across scene loads.
 */
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	GameObject Area (string name)
	{
		GameObject area = Hidden (name);
		Add<DamageManager> ("soldier", area.transform).gameObject.AddComponent<Animator> ();
		return area;
	}

	static void Kill (GameObject area)
	{
		area.GetComponentInChildren<DamageManager> ().Dead (1);
		Host.Frame ();
	}

	[Fact]
	public void HelicopterFliesEachAreaRouteAndTheLastKillCompletesTheLevel ()
	{
		// The helicopter starts 10 units from its area-1 waypoint at speed 10, so it arrives in
		// about a second.
		GameManager manager = Level (1, 1);
		manager.currentArea = 0;
		HelicopterManager heli = Add<HelicopterManager> ("heli", null, new Vector3 (0, 0, -10));
		heli.speed = 10;
		heli.area = 1;
		heli.wayPointList = new Transform[] { Make ("w1").transform };
		heli.area1TweenObj = Make ("park1", null, new Vector3 (0, 0, 1));
		heli.area1TweenObj.transform.eulerAngles = new Vector3 (0, 90, 0);
		heli.wayPointListArea2 = new Transform[] { Make ("w2", null, new Vector3 (10, 0, 0)).transform };
		heli.area2TweenObj = heli.wayPointListArea2 [0].gameObject;
		heli.wayPointListArea3 = heli.wayPointListArea4 = heli.wayPointListArea5 = new Transform[0];
		heli.totalAreas = new GameObject[] { Area ("area1"), Area ("area2") };
		Host.Frame ();
		GameManager.sendAlert = true;

		// On arrival, area 1 is shown, the helicopter is disabled, the alert is cleared and
		// currentArea becomes 1.
		Host.Run (1.1f);
		Assert.True (heli.totalAreas [0].activeSelf);
		Assert.False (heli.totalAreas [1].activeSelf);
		Assert.False (heli.enabled);
		Assert.False (GameManager.sendAlert);
		Assert.Equal (1, manager.currentArea);
		// It ends parked on park1 at yaw 90. iTween destroys its own component once the tween time
		// is up, so none is left after 5.1 s.
		Host.Run (5.1f);
		Assert.Equal (new Vector3 (0, 0, 1), heli.transform.position);
		Assert.Equal (90, heli.transform.eulerAngles.y, 3);
		Assert.Null (heli.GetComponent<iTween> ());

		// Clearing area 1 re-enables the helicopter, which opens area 2. No scene loads until that
		// last area is cleared.
		Kill (heli.totalAreas [0]);
		Assert.True (heli.enabled);
		Host.Run (1.5f);
		Assert.True (heli.totalAreas [1].activeSelf);
		Assert.Equal (2, manager.currentArea);
		Assert.Equal ("", Application.loadedLevelName);
		Kill (heli.totalAreas [1]);
		Assert.Equal ("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void AreaNeedsAllItsKills ()
	{
		// The same soldier is reported dead twice; EnemyCount must end at 1, and no scene may
		// load.
		Level (2);
		GameObject area = Area ("area");
		area.SetActive (true);
		Host.Frame ();
		area.GetComponentInChildren<DamageManager> ().Dead (1);
		area.GetComponentInChildren<DamageManager> ().Dead (1);
		Host.Frame ();
		Assert.Equal (1, GameManager.EnemyCount);
		Assert.Equal ("", Application.loadedLevelName);
	}

	[Fact]
	public void TrainAlertsCarriesTheHelicopterAndOpensAreasUntilTheLastCompletes ()
	{
		Level ();
		TrainMovement train = Add<TrainMovement> ("train");
		train.target = Make ("end", null, new Vector3 (0, 0, 3)).transform;
		train.reachTime = 1;
		train.smoothPosition = 4;
		train.smoothRotation = 1;
		train.Helicopter = Make ("heli");
		train.jeep = Hidden ("jeep");
		train.allTargetList = new int[] { 1, 1 };
		train.allPositionsList = new Transform[] { Make ("p1", null, new Vector3 (5, 5, 5)).transform, Make ("p2").transform };
		train.allEnemies = new GameObject[] { Area ("area1"), Area ("area2") };
		train.allEnemies [0].SetActive (true);

		// Nothing moves and no alert is raised before 0.9 s. By 1.4 s the alert is on and the
		// helicopter is parented to the train, and by 1.7 s the train stands at its target.
		Host.Run (0.9f);
		Assert.False (GameManager.sendAlert);
		Assert.Equal (Vector3.zero, train.transform.position);
		Host.Run (0.5f);
		Assert.True (GameManager.sendAlert);
		Assert.Equal (train.transform, train.Helicopter.transform.parent);
		Host.Run (0.3f);
		Assert.Equal (train.target.position, train.transform.position);

		// Killing area 1's only soldier stops the train and brings TrainMovement.enemyCount to 0.
		// Area 2 opens within 1.1 s, while the jeep stays hidden.
		Kill (train.allEnemies [0]);
		Assert.False (train.enabled);
		Assert.Equal (0, TrainMovement.enemyCount);
		Host.Run (1.1f);
		Assert.True (train.allEnemies [1].activeSelf);
		Assert.Equal (2, train.currentArea);
		Assert.False (train.jeep.activeSelf);
		// Within 3 s the helicopter is carried to the first entry of allPositionsList, at (5, 5,
		// 5).
		Host.Run (3);
		Assert.Equal (new Vector3 (5, 5, 5), train.Helicopter.transform.position);

		Kill (train.allEnemies [1]);
		Assert.True (train.jeep.activeSelf);
		Assert.Equal ("LevelCompleted", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerHurtShrinksTheBarAndFailsAtZero ()
	{
		Level ();
		FPSInputController input = Controls ();
		Host.Frame ();
		// Worked numbers: 30 damage leaves 70 health and a 140-wide bar, 2 pixels per point. 80
		// more clamps health at 0, empties the bar, shows the fail page and pauses input.
		HUD._instance.HurtPlayer (30);
		Assert.Equal (70, HUD._instance.health);
		Assert.Equal (140, HUD._instance.healthBar.pixelInset.width, 3);
		Assert.False (HUD._instance.levelFailedPage.activeSelf);
		HUD._instance.HurtPlayer (80);
		Assert.Equal (0, HUD._instance.health);
		Assert.Equal (0, HUD._instance.healthBar.pixelInset.width);
		Assert.True (HUD._instance.levelFailedPage.activeSelf);
		Assert.True (FPSInputController.Gamepause);
		// A touch at (1150, 150) while failed clears the alert flag on the next frame.
		Touch (1150, 150, TouchPhase.Began);
		Host.Frame ();
		Assert.False (GameManager.sendAlert);
	}

	[Fact]
	public void TimerLabelCountsDownTheLevelTime ()
	{
		Level ();
		// 90 seconds show as "01:30", then as "01:29" a second later.
		Controls ().countDownSeconds = 90;
		Host.Frame ();
		Assert.Contains ("01:30", GUI.labels);
		Host.Run (1);
		Assert.Contains ("01:29", GUI.labels);
	}

	[Fact]
	public void ResultScreenShowsTheLevelsCounters ()
	{
		Level (1);
		GameObject area = Area ("area");
		area.SetActive (true);
		Host.Frame ();
		GameManager.headShot = 1;
		GameManager.levelReward = 150;
		Kill (area);
		Host.Frame ();
		Assert.Equal ("Kills: 1  Head shots: 1  Reward: 150", Object.FindObjectOfType<LevelComplete> ().resultText.text);
	}

	[Fact]
	public void FreeGiftCountsDownAndPopsUpOnTheResultScreen ()
	{
		Level (1);
		// The menu scene is registered with a builder that creates a 3-second gift timer, and
		// loading the scene runs that builder.
		Host.AddScene ("Menu", () => {
			FreeGiftTimer gift = Add<FreeGiftTimer> ("gift");
			gift.TimerGui = Add<UnityEngine.UI.Text> ("label", gift.transform);
			gift.Seconds = 3;
		});
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Menu");
		FreeGiftTimer timer = Object.FindObjectOfType<FreeGiftTimer> ();
		FreeGiftTimer.FreeGiftWon = false;
		// After 1.01 s the label reads "0:02". At 3 s the gift is won, "Time Up" is logged and
		// Minutes is set to 10.
		Host.Run (1.01f);
		Assert.Equal ("0:02", timer.TimerGui.text);
		Host.Run (2);
		Assert.True (FreeGiftTimer.FreeGiftWon);
		Assert.Contains ("Time Up", Host.log);
		Assert.Equal (10, timer.Minutes);

		GameObject popup = Hidden ("popup");
		Host.AddScene ("LevelCompleted", () => {
			LevelComplete complete = Add<LevelComplete> ("result");
			complete.resultText = Add<UnityEngine.UI.Text> ("text");
			complete.freeGiftPopup = popup;
		});
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelCompleted");
		// The timer object survives the scene load, which carries its countdown across scenes.
		Assert.True (timer);
		// On the result screen, the gift popup appears between 2.4 s and 2.6 s after the load.
		Host.Run (2.4f);
		Assert.False (popup.activeSelf);
		Host.Run (0.2f);
		Assert.True (popup.activeSelf);

		UnityEngine.SceneManagement.SceneManager.LoadScene ("Menu");
		// Back in the menu with the flag cleared, the restarted 10-minute countdown does not win
		// again within 3.1 s and reads "9:55".
		FreeGiftTimer.FreeGiftWon = false;
		Host.Run (3.1f);
		Assert.False (FreeGiftTimer.FreeGiftWon);
		Assert.Equal ("9:55", timer.TimerGui.text);
	}
}
