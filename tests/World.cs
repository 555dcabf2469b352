using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in's world is global: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and builds the few objects its job needs.
/// </summary>
public class World
{
	protected Transform player;
	protected GameManager manager;

	public World ()
	{
		Host.Reset ();
	}

	protected static GameObject Make (string name, Transform parent = null, Vector3 position = default (Vector3))
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	protected static T Add<T> (string name, Transform parent = null, Vector3 position = default (Vector3)) where T : Component
	{
		return Make (name, parent, position).AddComponent<T> ();
	}

	protected static GameObject Hidden (string name, Transform parent = null)
	{
		GameObject go = Make (name, parent);
		go.SetActive (false);
		return go;
	}

	protected static GUITexture Bar (float width)
	{
		GUITexture bar = Add<GUITexture> ("bar");
		bar.pixelInset = new Rect (0, 0, width, 10);
		return bar;
	}

	protected static List<string> Triggers (Component c)
	{
		return c.GetComponent<Animator> ().triggers;
	}

	/// <summary>
	/// GameManager (first area reached), the HUD, the guns and the main camera, which is the player.
	/// </summary>
	protected GameManager Level (params int[] areaTargets)
	{
		manager = Add<GameManager> ("GameManager");
		manager.areaTargets = areaTargets;
		manager.currentArea = 1;
		manager.allPlayerGuns = Make ("guns");
		manager.allPlayerGuns.AddComponent<CurrentGunHandling> ();
		HUD hud = Add<HUD> ("HUD");
		hud.healthBar = Bar (200);
		hud.levelFailedPage = Hidden ("failed");
		GameObject camera = Make ("Camera", null, new Vector3 (0, 1, -20));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraShakeNew> ();
		player = camera.transform;
		Host.AddScene ("LevelCompleted", () => Add<LevelComplete> ("result").resultText = Add<UnityEngine.UI.Text> ("text"));
		return manager;
	}

	/// <summary>
	/// A soldier of the given kind with its animator, health, body aim and rifle.
	/// </summary>
	protected T Soldier<T> (Vector3 position) where T : Component
	{
		GameObject soldier = Make ("soldier", null, position);
		soldier.tag = "Enemy";
		soldier.AddComponent<Animator> ();
		soldier.AddComponent<DamageManager> ().healthBar = Bar (100);
		BodyRotateSegmentEnemy aim = soldier.AddComponent<BodyRotateSegmentEnemy> ();
		aim.rotateSegment = Make ("spine", soldier.transform, position).transform;
		aim.target = player;
		aim.enabled = false;
		Rifle (soldier);
		return soldier.AddComponent<T> ();
	}

	protected EnemyShoot Rifle (GameObject owner)
	{
		EnemyShoot rifle = Add<EnemyShoot> ("rifle", owner.transform, owner.transform.position);
		rifle.player = player;
		rifle.projectile = Host.Prefab (new GameObject ("shell")).AddComponent<Rigidbody> ();
		return rifle;
	}

	/// <summary>
	/// The player's rig under the camera: controls with a move area, shoot and zoom buttons, and a
	/// gun firing a bullet prefab.
	/// </summary>
	protected FPSInputController Controls ()
	{
		GameObject rig = Make ("Player");
		player.parent = rig.transform;
		rig.AddComponent<GunHanddle> ();
		Add<Gun> ("Gun", rig.transform).Bullet = Host.Prefab (new GameObject ("bullet")).AddComponent<AS_Bullet> ();
		FPSInputController input = rig.AddComponent<FPSInputController> ();
		input.touchMove = new TouchScreenVal { AreaTouch = new Rect (0, 0, 400, 400) };
		input.touchAim = input.touchShoot = input.touchZoom = new TouchScreenVal ();
		input.ShootingBtn = Bar (100);
		input.ShootingBtn.pixelInset = new Rect (1100, 100, 100, 100);
		input.ZommingBtn = Bar (100);
		input.ZommingBtn.pixelInset = new Rect (1100, 300, 100, 100);
		return input;
	}

	protected static void Touch (float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
	{
		Host.Touches (new Touch { position = new Vector2 (x, y), phase = phase, deltaPosition = new Vector2 (dx, dy) });
		Host.Frame ();
	}
}
