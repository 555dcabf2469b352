/*
 * Tests for enemy vehicles and destructible props. A tank, a ship and a helicopter start firing
 * once GameManager.sendAlert is set, shaking the main camera and lowering the HUD's health. The
 * Hit components take damage, blast, disable the attacker and add to the kill count and reward.
 * Each test builds its own objects with the World helpers, often after Level(5), and gives an
 * attacker an EnemyShoot rifle. It then advances Host time in steps that fall just after a shot,
 * and reads back object health, bar widths and HUD health.
 */
using UnityEngine;
using Xunit;

public class VehicleTests : World
{
	/// <summary>
	/// The player's health as held by the HUD singleton.
	/// </summary>
	static int Health { get { return HUD._instance.health; } }

	/// <summary>
	/// Remaining shake time on the main camera; a value above 0 means a hit shook it.
	/// </summary>
	static float Shake { get { return Camera.main.GetComponent<CameraShakeNew> ().shakeDuration; } }

	[Fact]
	public void TankFiresOnAlertShakesAndHurtsThenBlastsOnceWhenShotDown ()
	{
		Level (5);
		AudioSource sound = Add<AudioSource> ("tankShoot");
		GameObject tank = Make ("tank");
		EnemyTank enemy = tank.AddComponent<EnemyTank> ();
		Hit_Tank hit = tank.AddComponent<Hit_Tank> ();
		tank.AddComponent<Rigidbody> ();
		Add<MeshRenderer> ("hull", tank.transform);
		hit.gunMaterial = Add<MeshRenderer> ("turret", tank.transform).gameObject;
		hit.healthBar = Bar (100);
		hit.blastParticle = Hidden ("blast");
		hit.objectHealth = 100;
		Rifle (tank);
		Host.Run (0.6f);
		GameManager.sendAlert = true;
		// 1.05 s after the alert the shot sound has played once but the camera is still. After 0.5
		// s more the shake has started and HUD health is 92.
		Host.Run (1.05f);
		Assert.Equal (1, sound.plays);
		Assert.Equal (0, Shake);
		Host.Run (0.5f);
		Assert.True (Shake > 0);
		Assert.Equal (92, Health);
		// A further 7.1 s brings a second hit, taking health to 84.
		Host.Run (7.1f);
		Assert.Equal (84, Health);

		// One hit takes tank health from 100 to 84 and the 100 pixel bar to 97. DamageTank(5) then
		// leaves 8, with no blast yet.
		hit.OnHit (new RaycastHit (), null);
		Assert.Equal (84, hit.objectHealth);
		Assert.Equal (97, hit.healthBar.pixelInset.width, 2);
		hit.DamageTank (5);
		Assert.Equal (8, hit.objectHealth);
		Assert.False (hit.blastParticle.activeSelf);
		// Two more hits finish the tank: blast shown, EnemyTank inactive and disabled, one kill
		// and a reward of 200.
		hit.OnHit (new RaycastHit (), null);
		hit.OnHit (new RaycastHit (), null);
		Assert.True (hit.blastParticle.activeSelf);
		Assert.False (enemy.isActive);
		Assert.False (enemy.enabled);
		Assert.Equal (1, GameManager.enemiesKilled);
		Assert.Equal (200, GameManager.levelReward);
		// A destroyed Unity object converts to false, so the tank is gone within 5.1 s of its
		// blast.
		Host.Run (5.1f);
		Assert.False (tank);
	}

	[Fact]
	public void ShipVolleysShakeTheCameraAndTheSecondHurts ()
	{
		Level (5);
		ShipTank ship = Add<ShipTank> ("ship");
		Rifle (ship.gameObject);
		Host.Frame ();
		GameManager.sendAlert = true;
		// As with the tank, the first volley shakes the camera only after 1.05 s plus 0.5 s, yet
		// health stays at 100. The next volley, within 6.5 s more, costs 1.
		Host.Run (1.05f);
		Assert.Equal (0, Shake);
		Host.Run (0.5f);
		Assert.True (Shake > 0);
		Assert.Equal (100, Health);
		Host.Run (6.5f);
		Assert.Equal (99, Health);
	}

	[Fact]
	public void EnemyHelicopterAttacksOnAlertUntilShotDownOnce ()
	{
		Level (5);
		GameObject heli = Make ("heli");
		HelicopterAi ai = heli.AddComponent<HelicopterAi> ();
		Hit_Helicopter hit = heli.AddComponent<Hit_Helicopter> ();
		heli.AddComponent<Rigidbody> ();
		heli.AddComponent<MeshRenderer> ();
		heli.AddComponent<Animator> ();
		hit.healthBar = Bar (200);
		hit.blastParticle = Hidden ("blast");
		hit.objectHealth = 10;
		Rifle (heli);
		Host.Run (0.6f);
		GameManager.sendAlert = true;
		// 3.05 s after the alert, the helicopter has cost the player 2 health and a shell
		// projectile instance exists.
		Host.Run (3.05f);
		Assert.Equal (98, Health);
		Assert.NotNull (GameObject.Find ("shell(Clone)"));

		// One hit takes 10 to 8 and the 200 pixel bar to 199.6. DamageHeli(3) then leaves 4.
		hit.OnHit (new RaycastHit (), null);
		Assert.Equal (8, hit.objectHealth);
		Assert.Equal (199.6f, hit.healthBar.pixelInset.width, 3);
		hit.DamageHeli (3);
		Assert.Equal (4, hit.objectHealth);
		// An iTween move is under way when the last hits land, so the test can check that the
		// wreck stops moving.
		iTween.MoveTo (heli, iTween.Hash ("x", 10, "time", 10));
		Host.Frame ();
		// Three hits bring it down: blast shown, AI inactive, gravity on, one kill and a reward of
		// 500.
		hit.OnHit (new RaycastHit (), null);
		hit.OnHit (new RaycastHit (), null);
		hit.OnHit (new RaycastHit (), null);
		Assert.True (hit.blastParticle.activeSelf);
		Assert.False (ai.isActive);
		Assert.True (heli.GetComponent<Rigidbody> ().useGravity);
		Assert.Equal (1, GameManager.enemiesKilled);
		Assert.Equal (500, GameManager.levelReward);
		Vector3 wreck = heli.transform.position;
		// Six seconds on, neither health nor position has changed: the downed helicopter no longer
		// fires and the tween no longer moves it.
		Host.Run (6);
		Assert.Equal (98, Health);
		Assert.Equal (wreck, heli.transform.position);
	}

	[Fact]
	public void ObjectAndBoardBlastWhenTheirHealthRunsOut ()
	{
		// Both props start at health 2: the first hit leaves them whole and the second blasts
		// them.
		Hit_Object crate = Add<Hit_Object> ("crate");
		crate.gameObject.AddComponent<Rigidbody> ();
		crate.gameObject.AddComponent<MeshRenderer> ();
		crate.blastParticle = Hidden ("blast");
		crate.objectBlastMaterial = new Material ();
		crate.objectHealth = 2;
		Hit_Board board = Add<Hit_Board> ("board");
		board.gameObject.AddComponent<MeshRenderer> ();
		board.blastParticle = Hidden ("boardBlast");
		board.objectBlastMaterial = new Material[] { new Material () };
		board.objectHealth = 2;
		crate.OnHit (new RaycastHit (), null);
		board.OnHit (new RaycastHit (), null);
		Assert.False (crate.blastParticle.activeSelf);
		Assert.False (board.blastParticle.activeSelf);
		crate.OnHit (new RaycastHit (), null);
		board.OnHit (new RaycastHit (), null);
		Assert.True (crate.blastParticle.activeSelf);
		// The crate swaps to its blast material and gets an upward force of 1000; the board takes
		// its whole blast material array.
		Assert.Equal (crate.objectBlastMaterial, crate.GetComponent<MeshRenderer> ().material);
		Assert.Equal (new Vector3 (0, 1000, 0), crate.GetComponent<Rigidbody> ().force);
		Assert.True (board.blastParticle.activeSelf);
		Assert.Equal (board.objectBlastMaterial, board.GetComponent<MeshRenderer> ().materials);
	}

	[Fact]
	public void ExplosiveBlastsOnceAndItsBlastKillsChainsAndBlows ()
	{
		Level (5);
		AudioSource sound = Add<AudioSource> ("rdxBlast");
		Hit_Rdx rdx = Add<Hit_Rdx> ("rdx");
		rdx.gameObject.AddComponent<Rigidbody> ();
		rdx.gameObject.AddComponent<MeshRenderer> ();
		BoxCollider box = rdx.gameObject.AddComponent<BoxCollider> ();
		rdx.blastParticle = Hidden ("blast");
		rdx.multiBlastParticles = new GameObject[] { Hidden ("b0"), Hidden ("b1"), Hidden ("b2") };
		rdx.objectHealth = 1;
		Host.Frame ();
		// One hit at health 1 sets off the explosive. The box collider turns into a 6-unit
		// trigger, the mesh hides and the blast sound plays.
		rdx.OnHit (new RaycastHit (), null);
		Assert.True (rdx.blastParticle.activeSelf);
		Assert.True (box.isTrigger);
		Assert.Equal (new Vector3 (6, 6, 6), box.size);
		Assert.False (rdx.GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (1, sound.plays);
		// The extra blasts come on in turn: the first within 0.55 s, the second not yet, and the
		// third by 1.55 s.
		Host.Run (0.55f);
		Assert.True (rdx.multiBlastParticles [0].activeSelf);
		Assert.False (rdx.multiBlastParticles [1].activeSelf);
		Host.Run (1);
		Assert.True (rdx.multiBlastParticles [2].activeSelf);
		// Hitting it again does not replay the sound.
		rdx.OnHit (new RaycastHit (), null);
		Assert.Equal (1, sound.plays);

		GameObject enemy = Make ("enemy");
		enemy.tag = "Enemy";
		enemy.AddComponent<Animator> ();
		enemy.AddComponent<DamageManager> ().healthBar = Bar (100);
		GameObject crate = Make ("crate");
		crate.tag = "rdxBox";
		crate.AddComponent<Rigidbody> ().useGravity = false;
		crate.AddComponent<BoxCollider> ().isTrigger = true;
		Hit_Object barrel = Add<Hit_Object> ("barrel");
		barrel.tag = "blastObject";
		barrel.gameObject.AddComponent<Rigidbody> ();
		barrel.gameObject.AddComponent<MeshRenderer> ();
		barrel.blastParticle = Hidden ("barrelBlast");
		// OnTriggerEnter is sent by hand with each object's new collider: an Enemy-tagged soldier,
		// an rdxBox crate and a blastObject barrel.
		foreach (GameObject other in new GameObject[] { enemy, crate, barrel.gameObject })
			rdx.SendMessage ("OnTriggerEnter", other.AddComponent<BoxCollider> ());
		Host.Frame ();
		// After a frame the enemy counts as killed, the crate has gravity and is solid again, and
		// the barrel blasts.
		Assert.Equal (1, GameManager.enemiesKilled);
		Assert.True (crate.GetComponent<Rigidbody> ().useGravity);
		Assert.False (crate.GetComponent<BoxCollider> ().isTrigger);
		Assert.True (barrel.blastParticle.activeSelf);
		// 1.5 s later the blast trigger is back to unit size.
		Host.Run (1.5f);
		Assert.Equal (Vector3.one, box.size);
	}
}
