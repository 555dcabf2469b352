// The start: the host's part only. It registers a helicopter level and the "LevelCompleted" scene,
// loads the level, runs its frames and taps the shoot button; the game's own classes do the rest.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	/// <summary>
	/// Creates a named object under parent (null for a root) at a world position. Most objects of
	/// both scenes are built through it, so each child starts at its parent's position or at an
	/// offset the caller adds.
	/// </summary>
	static GameObject Make (string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// The bar sits at the world origin, so GUITexture.GetScreenRect returns the inset unchanged.
	/// For example, (1100, 100, 150, 150) covers x 1100 to 1250 and y 100 to 250.
	/// </summary>
	static GUITexture Bar (string name, Rect inset)
	{
		GUITexture bar = Make (name, null, Vector3.zero).AddComponent<GUITexture> ();
		bar.pixelInset = inset;
		return bar;
	}

	/// <summary>
	/// Builds one area as an inactive root. The root holds the soldier and its two patrol points,
	/// which lie 0.2 to either side. The soldier carries its health, aim and hit boxes, and the
	/// rifle rides on the spine, so it turns with it.
	/// </summary>
	static GameObject Soldier (string name, Vector3 position, Transform player, GameObject projectile, GameObject skull)
	{
		GameObject area = Make (name, null, Vector3.zero);
		GameObject soldier = Make (name + " soldier", area.transform, position);
		soldier.tag = "Enemy";
		// DamageManager.Dead sets deadType and the dead trigger on the first Animator under the
		// soldier. Without this component that lookup would give null.
		soldier.AddComponent<Animator> ();
		EnemyPatrol patrol = soldier.AddComponent<EnemyPatrol> ();
		patrol.target1 = Make ("left", area.transform, position + new Vector3 (-0.2f, 0, 0)).transform;
		patrol.target2 = Make ("right", area.transform, position + new Vector3 (0.2f, 0, 0)).transform;
		patrol.speed = 1;
		patrol.rotationSpeed = 2;
		soldier.AddComponent<DamageManager> ().healthBar = Bar (name + " health", new Rect (0, 0, 100, 10));
		BodyRotateSegmentEnemy aim = soldier.AddComponent<BodyRotateSegmentEnemy> ();
		aim.rotateSegment = Make ("spine", soldier.transform, position + Vector3.up).transform;
		aim.target = player;
		// Starts disabled, so its LateUpdate does not turn the spine toward the player until
		// something enables it.
		aim.enabled = false;
		EnemyShoot gun = Make ("rifle", aim.rotateSegment, position + Vector3.up).AddComponent<EnemyShoot> ();
		gun.player = player;
		gun.projectile = projectile.GetComponent<Rigidbody> ();
		// For a soldier at height 8.5, the head box spans y 9.75 to 10.25 and the body box below
		// spans 8.25 to 9.75. A level ray from a camera at height 10 therefore meets the head and
		// passes over the body.
		GameObject head = Make ("head", soldier.transform, position + new Vector3 (0, 1.5f, 0));
		head.AddComponent<BoxCollider> ().size = new Vector3 (0.5f, 0.5f, 0.5f);
		Hit_Head hitHead = head.AddComponent<Hit_Head> ();
		hitHead.RootObject = soldier;
		hitHead.headSkull = skull;
		GameObject body = Make ("body", soldier.transform, position + new Vector3 (0, 0.5f, 0));
		body.AddComponent<BoxCollider> ().size = new Vector3 (1, 1.5f, 1);
		body.AddComponent<Hit_Body> ().RootObject = soldier;
		// While the area is inactive, Host.Wake skips its behaviours and Physics.Raycast skips its
		// colliders.
		area.SetActive (false);
		return area;
	}

	static void HelicopterLevel ()
	{
		GameObject guns = Make ("AllPlayerGuns", null, Vector3.zero);
		guns.AddComponent<CurrentGunHandling> ();
		GameManager manager = Make ("GameManager", null, Vector3.zero).AddComponent<GameManager> ();
		manager.allPlayerGuns = guns;
		// One kill clears each of the two areas, since each area holds a single soldier.
		// GameManager.CheckTargets compares EnemyCount with areaTargets[currentArea - 1].
		manager.areaTargets = new int[] { 1, 1 };
		HUD hud = Make ("HUD", null, Vector3.zero).AddComponent<HUD> ();
		// HUD.Awake stores this width, 200, as full health. Each HurtPlayer(2) then takes 4 pixels
		// off, so health 98 gives a width of 196.
		hud.healthBar = Bar ("PlayerHealth", new Rect (10, 760, 200, 20));
		hud.levelFailedPage = Make ("LevelFailed", null, Vector3.zero);
		hud.levelFailedPage.SetActive (false);

		GameObject helicopter = Make ("Helicopter", null, new Vector3 (0, 10, -40));
		GameObject player = Make ("Player", helicopter.transform, helicopter.transform.position);
		GameObject pivot = Make ("CameraPivot", player.transform, player.transform.position);
		GameObject camera = Make ("Camera", pivot.transform, pivot.transform.position);
		// Camera.main finds the camera by this tag, and Gun.Shoot and GunHanddle.Start both read
		// Camera.main. The camera sits at the helicopter's position (0, 10, -40).
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraShakeNew> ();
		player.AddComponent<RotationController> ().ObjectToRotate = pivot;
		player.AddComponent<InputControllerMobile> ().touchAim = new TouchScreenVal { AreaTouch = new Rect (640, 0, 640, 800) };
		player.AddComponent<GunHanddle> ();
		// The bullet is kept out of the scene, so its AS_Bullet gets no Start, which would raycast
		// and destroy it. Gun.Shoot instantiates copies of it at the main camera instead.
		GameObject bullet = Host.Prefab (new GameObject ("Bullet"));
		Make ("Gun", player.transform, player.transform.position).AddComponent<Gun> ().Bullet = bullet.AddComponent<AS_Bullet> ();
		FPSInputController input = player.AddComponent<FPSInputController> ();
		input.touchMove = new TouchScreenVal { AreaTouch = new Rect (0, 0, 400, 400) };
		input.touchAim = new TouchScreenVal ();
		input.touchShoot = new TouchScreenVal ();
		input.touchZoom = new TouchScreenVal ();
		input.ShootingBtn = Bar ("ShootButton", new Rect (1100, 100, 150, 150));
		input.ZommingBtn = Bar ("ZoomButton", new Rect (1100, 300, 150, 150));
		input.countDownSeconds = 90;

		GameObject projectile = Host.Prefab (new GameObject ("EnemyBullet"));
		// The Rigidbody is added before the soldiers are built below, because Soldier reads it
		// once for each rifle.
		projectile.AddComponent<Rigidbody> ();
		GameObject skull = Host.Prefab (new GameObject ("Skull"));
		HelicopterManager route = helicopter.AddComponent<HelicopterManager> ();
		route.speed = 10;
		route.area = 1;
		route.wayPointList = new Transform[] { Make ("Waypoint1", null, new Vector3 (0, 10, -20)).transform };
		route.area1TweenObj = route.wayPointList [0].gameObject;
		route.wayPointListArea2 = new Transform[] { Make ("Waypoint2", null, new Vector3 (30, 10, -20)).transform };
		route.area2TweenObj = route.wayPointListArea2 [0].gameObject;
		route.wayPointListArea3 = route.wayPointListArea4 = route.wayPointListArea5 = new Transform[0];
		route.totalAreas = new GameObject[] {
			Soldier ("Area1", new Vector3 (0, 8.5f, 0), camera.transform, projectile, skull),
			Soldier ("Area2", new Vector3 (30, 8.5f, 0), camera.transform, projectile, skull)
		};
	}

	static void LevelCompleted ()
	{
		LevelComplete complete = Make ("LevelComplete", null, Vector3.zero).AddComponent<LevelComplete> ();
		complete.resultText = Make ("ResultText", null, Vector3.zero).AddComponent<UnityEngine.UI.Text> ();
		complete.freeGiftPopup = Make ("FreeGiftPopup", null, Vector3.zero);
		complete.freeGiftPopup.SetActive (false);
	}

	/// <summary>
	/// A touch on the shoot button's rect, as a player's finger.
	/// </summary>
	static void TapShoot ()
	{
		Console.WriteLine ("[host] tap on the shoot button");
		// (1175, 175) is the centre of the shoot button's rect. The touch lasts one frame, because
		// Host.Frame ends with Input.EndFrame, which empties the touch list.
		Host.Touches (new Touch { position = new Vector2 (1175, 175), phase = TouchPhase.Began });
		Host.Frame ();
	}

	static int Main ()
	{
		// Clears objects, scenes, time, input and prefs, so the run starts from frame 0.
		Host.Reset ();
		Host.echo = true;
		Host.AddScene ("HelicopterLevel", HelicopterLevel);
		Host.AddScene ("LevelCompleted", LevelCompleted);
		// The load is requested outside a frame, so Host builds HelicopterLevel at once and wakes
		// its behaviours.
		SceneManager.LoadScene ("HelicopterLevel");
		// At Host.frameTime of 1/64 s, 8 seconds run 512 frames.
		Host.Run (8);
		TapShoot ();
		Host.Run (10);
		TapShoot ();
		Host.Run (2);
		// A LevelComplete exists only after GameManager has loaded the "LevelCompleted" scene,
		// whose build creates one. If none is found, the exit code is 1.
		LevelComplete complete = UnityEngine.Object.FindObjectOfType<LevelComplete> ();
		if (!complete) {
			Console.WriteLine ("[host] the level did not complete");
			return 1;
		}
		// LevelComplete.Start filled resultText from GameManager's kill, head-shot and reward
		// counters.
		Console.WriteLine ("[host] " + complete.resultText.text);
		return 0;
	}
}
