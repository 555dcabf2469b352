/*
 * Drives each enemy type through its behaviour by placing soldiers with the World helpers, raising
 * the shared GameManager.sendAlert flag and stepping time. Each test then reads HUD health,
 * animator triggers and integers, positions and GameManager counters. Patrol builds a soldier
 * walking between x = -5 and x = 5. Body also selects the player's gun first and lets 0.6 s pass
 * before any hit lands. Player health starts at 100, and the expected values fall in steps of 2
 * per landed shot, or 5 for the shotgunner.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : World
{
	/// <summary>
	/// Reads health from the HUD singleton, so a HUD instance has to exist when it is read.
	/// </summary>
	static int Health { get { return HUD._instance.health; } }

	/// <summary>
	/// Counts how many times a trigger was set, where a Contains check on Triggers only shows
	/// whether it appeared at all.
	/// </summary>
	static int Count (Component c, string trigger)
	{
		return Triggers (c).FindAll (t => t == trigger).Count;
	}

	EnemyPatrol Patrol ()
	{
		EnemyPatrol patrol = Soldier<EnemyPatrol> (Vector3.zero);
		patrol.target1 = Make ("left", null, new Vector3 (-5, 0, 0)).transform;
		patrol.target2 = Make ("right", null, new Vector3 (5, 0, 0)).transform;
		patrol.speed = 2;
		patrol.rotationSpeed = 2;
		return patrol;
	}

	Hit_Body Body (int gun, out DamageManager damage)
	{
		// The gun selected on the player's gun holder decides how much each body hit takes.
		manager.allPlayerGuns.GetComponent<CurrentGunHandling> ().selectedGun = gun;
		EnemyPatrol soldier = Patrol ();
		damage = soldier.GetComponent<DamageManager> ();
		Hit_Body body = Add<Hit_Body> ("body", soldier.transform);
		body.RootObject = soldier.gameObject;
		Host.Run (0.6f);
		return body;
	}

	[Fact]
	public void BodyShotsTakeTheGunsDamageUntilTheSoldierDiesOnce ()
	{
		Level (5);
		DamageManager damage;
		Hit_Body body = Body (1, out damage);
		// A gun-1 body hit takes the soldier to 8 hp and the bar to 80 wide. Four more hits empty
		// the bar to a zero rect.
		body.OnHit (new RaycastHit (), null);
		Assert.Equal (8, damage.hp);
		Assert.Equal (80, damage.healthBar.pixelInset.width, 3);
		Assert.Contains ("hurt", Triggers (damage));
		for (int i = 0; i < 4; i++)
			body.OnHit (new RaycastHit (), null);
		Assert.Equal (new Rect (0, 0, 0, 0), damage.healthBar.pixelInset);
		Host.Frame ();
		// A death from body shots sets deadType to 1 (the head shot below gives 0), sets the dead
		// trigger and disables the patrol.
		Assert.Equal (1, damage.GetComponent<Animator> ().integers ["deadType"]);
		Assert.Contains ("dead", Triggers (damage));
		Assert.False (damage.GetComponent<EnemyPatrol> ().enabled);
		// One more hit after death: six hits in all must leave five hurt triggers and a single
		// kill.
		body.OnHit (new RaycastHit (), null);
		Host.Frame ();
		Assert.Equal (1, GameManager.enemiesKilled);
		Assert.Equal (1, Count (damage, "hurt") - 4);
		// The dead soldier is removed within 3 s.
		Host.Run (3);
		Assert.False (damage);
	}

	[Theory]
	[InlineData (0, 9, 90)]
	[InlineData (2, 7, 70.59f)]
	[InlineData (5, 5, 50)]
	public void BodyShotDamageFollowsTheSelectedGun (int gun, int hp, float width)
	{
		Level (5);
		DamageManager damage;
		Body (gun, out damage).OnHit (new RaycastHit (), null);
		Assert.Equal (hp, damage.hp);
		Assert.Equal (width, damage.healthBar.pixelInset.width, 2);
	}

	[Fact]
	public void HeadShotKillsAtOnceAndPaysAHundredAndFifty ()
	{
		Level (5);
		EnemyPatrol soldier = Patrol ();
		Hit_Head head = Add<Hit_Head> ("head", soldier.transform);
		head.RootObject = soldier.gameObject;
		head.headSkull = Host.Prefab (new GameObject ("skull"));
		head.gameObject.AddComponent<BoxCollider> ();
		Host.Frame ();
		// The hit itself is checked only for the isheadhit flag. The kill, the skull copy and the
		// counters are checked after a bullet object is added and a frame runs.
		head.OnHit (new RaycastHit (), null);
		Assert.True (Hit_Head.isheadhit);
		Add<AS_Bullet> ("bullet", null, new Vector3 (0, 0, -5));
		Host.Frame ();
		DamageManager damage = soldier.GetComponent<DamageManager> ();
		Assert.Equal (0, damage.hp);
		Assert.Equal (0, damage.GetComponent<Animator> ().integers ["deadType"]);
		Assert.Equal (0, damage.healthBar.pixelInset.width);
		Assert.NotNull (GameObject.Find ("skull(Clone)"));
		Assert.Equal (1, GameManager.headShot);
		Assert.Equal (150, GameManager.levelReward);
		Assert.Equal (1, GameManager.enemiesKilled);
		// The flag is back to false within 2 s.
		Host.Run (2);
		Assert.False (Hit_Head.isheadhit);
	}

	[Fact]
	public void PatrolWalksIdlesThenFiresBurstsOnAlertAndRestartsWhenHit ()
	{
		Level (5);
		EnemyPatrol soldier = Patrol ();
		// Worked numbers: at speed 2 the soldier covers about 2 units toward the right point at x
		// = 5 in the first second. It reaches that point and switches to idle by 2.1 s.
		Host.Run (1);
		Assert.Equal (2, soldier.transform.position.x, 1);
		Host.Run (1.1f);
		Assert.Contains ("idle", Triggers (soldier));
		float x = soldier.transform.position.x;
		// It idles in place for at least 4.5 s, then walks back, so x falls.
		Host.Run (4.5f);
		Assert.Equal (x, soldier.transform.position.x);
		Host.Run (1);
		Assert.Contains ("walk", Triggers (soldier));
		Assert.True (soldier.transform.position.x < x);

		// The alert switches the soldier to shooting: a shootIdle trigger, body aim enabled and no
		// further movement.
		GameManager.sendAlert = true;
		Host.Frame ();
		Assert.Contains ("shootIdle", Triggers (soldier));
		Assert.True (soldier.GetComponent<BodyRotateSegmentEnemy> ().enabled);
		x = soldier.transform.position.x;
		// The first burst comes about 2 s after the alert, and health then drops by 2 each second.
		Host.Run (2.05f);
		Assert.Equal (1, Count (soldier, "shoot"));
		Assert.Equal (x, soldier.transform.position.x);
		Host.Run (1);
		Assert.Equal (98, Health);
		Host.Run (1);
		Assert.Equal (96, Health);
		// Being hurt restarts the wait, so the next shoot trigger lands between 1.9 s and 2.1 s
		// later.
		soldier.HurtAndShootAgain ();
		int shots = Count (soldier, "shoot");
		Host.Run (1.9f);
		Assert.Equal (shots, Count (soldier, "shoot"));
		Host.Run (0.2f);
		Assert.Equal (shots + 1, Count (soldier, "shoot"));
	}

	[Fact]
	public void CoverSoldierRunsToCoverTurnsAndShoots ()
	{
		Level (5);
		EnemyHideShoot soldier = Soldier<EnemyHideShoot> (Vector3.zero);
		soldier.target = Make ("cover", null, new Vector3 (0, 0, 4)).transform;
		soldier.speed = 4;
		soldier.yRot = 270;
		// Before the alert, the cover soldier stays at the origin.
		Host.Run (1);
		Assert.Equal (Vector3.zero, soldier.transform.position);
		GameManager.sendAlert = true;
		Host.Frame ();
		// After the alert and a hurt, at speed 4 it covers the 4 units to cover within about a
		// second, then turns to yaw 270 and stops running. It has fired twice by the fifth second,
		// yet health only drops in the sixth.
		soldier.HurtAndShootAgain ();
		Host.Run (1);
		Assert.InRange (Vector3.Distance (soldier.transform.position, soldier.target.position), 0, 1);
		Assert.Contains ("run", Triggers (soldier));
		Assert.Contains ("shootIdle", Triggers (soldier));
		Host.Run (4);
		Assert.InRange (soldier.transform.localEulerAngles.y, 270, 271);
		Assert.False (soldier.isRunning);
		Assert.Equal (2, Count (soldier, "shoot"));
		Assert.Equal (100, Health);
		Host.Run (1);
		Assert.Equal (98, Health);
		// By the fifteenth second it has hidden, having cost 4 health in all.
		Host.Run (9);
		Assert.Contains ("hide", Triggers (soldier));
		Assert.Equal (96, Health);
	}

	[Fact]
	public void AreaChangingSoldierShootsThenWalksToTheNextAreaAndShootsAgain ()
	{
		Level (5);
		// The plays of this AudioSource, named enemyFire1, are how the shots are counted.
		AudioSource fire = Add<AudioSource> ("enemyFire1");
		EnemyHiding soldier = Soldier<EnemyHiding> (Vector3.zero);
		soldier.target1 = Make ("left", null, new Vector3 (-2, 0, 0)).transform;
		soldier.target2 = Make ("right", null, new Vector3 (2, 0, 0)).transform;
		soldier.runningTarget = Make ("cover", null, new Vector3 (0, 0, 3)).transform;
		soldier.speed = 2;
		soldier.rotationSpeed = 2;
		soldier.yRot = 270;
		soldier.wayPointList = new Transform[] { Make ("next", null, new Vector3 (0, 0, 6)).transform };
		soldier.area1TweenObj = soldier.wayPointList [0].gameObject;
		Transform first = Make ("first", null, new Vector3 (4, 0, 6)).transform;
		soldier.wayPointListArea2 = new Transform[] { first, Make ("second", null, new Vector3 (4, 0, 30)).transform };
		soldier.area2TweenObj = soldier.wayPointListArea2 [1].gameObject;
		soldier.wayPointListArea3 = new Transform[0];
		Host.Frame ();
		GameManager.sendAlert = true;
		Host.Frame ();
		soldier.HurtAndShootAgain ();
		Host.Run (1);
		Assert.Equal (soldier.runningTarget.position, soldier.transform.position);
		// By 4.8 s there are six shots and one 2-point hit, and the soldier is still in area 1.
		Host.Run (3.8f);
		Assert.Equal (6, fire.plays);
		Assert.Equal (98, Health);
		Assert.Equal (1, soldier.area);
		// Frames are stepped until the area changes, capped at 1000 so that a stalled walk ends
		// the loop and fails the next assert instead of hanging.
		for (int i = 0; i < 1000 && soldier.area == 1; i++)
			Host.Frame ();
		Assert.Equal (2, soldier.area);
		Assert.Equal (0, soldier.currentWayPoint);
		Assert.Contains ("reached and shooting", Host.log);
		Assert.Equal (new Vector3 (0, 0, 6), soldier.transform.position);
		Assert.Equal (96, Health);
		Host.Run (4);
		Assert.Equal (94, Health);
		// plays stays -1 until the soldier stands on the first area-2 waypoint. There the shot
		// count is recorded once and the soldier is hurt, and no shot may follow before it reaches
		// area 3.
		int plays = -1;
		for (int i = 0; i < 1000 && soldier.area == 2; i++) {
			Host.Frame ();
			if (plays < 0 && soldier.transform.position == first.position) {
				plays = fire.plays;
				soldier.HurtAndShootAgain ();
			}
		}
		Assert.Equal (plays, fire.plays);
		Assert.Equal (3, soldier.area);
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (1, 0)]
	public void MachineGunBurstsWithSoundOnlyWhenSoundKeyIsZero (int soundKey, int plays)
	{
		Level (5);
		PlayerPrefs.SetInt ("soundKey", soundKey);
		AudioSource fire = Add<AudioSource> ("enemyFire2");
		EnemyMachineGun post = Soldier<EnemyMachineGun> (Vector3.zero);
		Host.Frame ();
		GameManager.sendAlert = true;
		Host.Frame ();
		Assert.Contains ("shootIdle", Triggers (post));
		Host.Run (2.05f);
		Assert.Equal (1, Count (post, "shoot"));
		Assert.Equal (plays, fire.plays);
		Host.Run (1);
		Assert.Equal (98, Health);
	}

	[Fact]
	public void MachineGunnerRunsToItsPostTurnsAndStartsOneBurst ()
	{
		Level (5);
		Add<AudioSource> ("enemyFire2");
		EnemyMachineGun post = Soldier<EnemyMachineGun> (Vector3.zero);
		post.target1 = Make ("post", null, new Vector3 (0, 0, 3)).transform;
		post.speed = 4;
		// yRot -90 shows up as a local yaw near 270, the same heading in the 0 to 360 range. After
		// turning, six shoot triggers come within 3 s.
		post.yRot = -90;
		post.isRunning = true;
		Host.Frame ();
		GameManager.sendAlert = true;
		Host.Run (2);
		Assert.False (post.isRunning);
		Assert.InRange (post.transform.localEulerAngles.y, 269, 271);
		Host.Run (3);
		Assert.Equal (6, Count (post, "shoot"));
	}

	[Fact]
	public void SniperLoopHurtsThePlayerAndHitsChangeItsClip ()
	{
		Level (5);
		EnemySniper sniper = Soldier<EnemySniper> (Vector3.zero);
		sniper.gameObject.AddComponent<CharacterController> ();
		// The sniper's first shot lands by 1.55 s and the next within 8 more seconds. A hurt then
		// sets its animCount from 0 to 3, where the shotgunner's hurt below sets 1.
		Host.Run (1.55f);
		Assert.Equal (98, Health);
		Assert.Equal (0, sniper.GetComponent<Animator> ().integers ["animCount"]);
		Host.Run (8);
		Assert.Equal (96, Health);
		sniper.GetComponent<DamageManager> ().HurtAnimation ();
		Assert.Equal (3, sniper.GetComponent<Animator> ().integers ["animCount"]);
	}

	[Fact]
	public void ShotgunnerLoopHurtsThePlayerAndHitsChangeItsClip ()
	{
		Level (5);
		EnemyShotGun shotgun = Soldier<EnemyShotGun> (Vector3.zero);
		shotgun.gameObject.AddComponent<CharacterController> ();
		shotgun.wayPointList = new Transform[0];
		// Worked numbers: the shotgunner takes 5 at once, 100 to 95 by 0.15 s, and three more hits
		// within 8 s bring health to 80.
		Host.Run (0.15f);
		Assert.Equal (95, Health);
		Host.Run (8);
		Assert.Equal (80, Health);
		shotgun.GetComponent<DamageManager> ().HurtAnimation ();
		Assert.Equal (1, shotgun.GetComponent<Animator> ().integers ["animCount"]);
	}

	[Fact]
	public void GroundIsFoundUnderTheColliderOrByTheController ()
	{
		Level (5);
		// The sniper stands at y = 1 with a controller that is not grounded, so the first check
		// fails. Either the controller's flag or a collider whose top is at 0.95, just under y =
		// 1, makes the check pass.
		EnemySniper sniper = Soldier<EnemySniper> (new Vector3 (0, 1, 0));
		CharacterController controller = sniper.gameObject.AddComponent<CharacterController> ();
		Host.Frame ();
		Assert.False (sniper.GroundChecking ());
		controller.isGrounded = true;
		Assert.True (sniper.GroundChecking ());
		controller.isGrounded = false;
		Add<BoxCollider> ("ground", null, new Vector3 (0, 0.85f, 0)).size = new Vector3 (10, 0.2f, 10);
		Assert.True (sniper.GroundChecking ());
	}

	[Fact]
	public void WaypointRunnerRunsItsRouteThenShoots ()
	{
		Level (5);
		EnemyWayPoints runner = Add<EnemyWayPoints> ("runner");
		runner.isRunRandomly = true;
		runner.speed = 4;
		// Worked numbers: the route runs 2 units to a and 2 more to b, 4 units at speed 4. So the
		// runner is still moving at 0.6 s and stands at b by 1.1 s, where it stops running, resets
		// currentWayPoint to 0 and fires.
		runner.wayPointList = new Transform[] { Make ("a", null, new Vector3 (0, 0, 2)).transform, Make ("b", null, new Vector3 (2, 0, 2)).transform };
		GameObject model = Make ("model", runner.transform);
		model.AddComponent<Animator> ();
		model.AddComponent<Enemy> ();
		Rifle (model);
		Host.Run (0.6f);
		Assert.True (runner.isRunRandomly);
		Assert.Equal (100, Health);
		Host.Run (0.5f);
		Assert.Equal (new Vector3 (2, 0, 2), runner.transform.position);
		Assert.False (runner.isRunRandomly);
		Assert.Equal (0, runner.currentWayPoint);
		Assert.Contains ("shoot", Triggers (model.transform));
		Assert.Equal (98, Health);
		Host.Run (5);
		// Over the next 5 s the model's triggers must run shoot, reload, idle, shoot in that
		// order.
		Assert.Equal (new string[] { "shoot", "reload", "idle", "shoot" }, Triggers (model.transform).ToArray ());
		Assert.Equal (96, Health);
		Host.Run (3);
		// A DamageManager at 0 hp stops further shots, and the runner is removed within 3.1 s.
		runner.gameObject.AddComponent<DamageManager> ().hp = 0;
		Host.Run (3.1f);
		Assert.Equal (96, Health);
		Assert.False (runner);
	}

	[Fact]
	public void EnemyBulletsFlyAtThePlayerOnlyInRange ()
	{
		Level ();
		// The post is 40 units out along z. At the default range the shot spawns nothing; with
		// range 100 a shell appears one unit nearer along -z, moving at 20 units per second, and
		// is gone just after a second.
		EnemyShoot rifle = Rifle (Make ("post", null, new Vector3 (0, 1, 40)));
		Host.Frame ();
		rifle.Shoot ();
		Assert.Null (GameObject.Find ("shell(Clone)"));
		rifle.range = 100;
		Host.Frame ();
		rifle.Shoot ();
		Rigidbody shell = GameObject.Find ("shell(Clone)").GetComponent<Rigidbody> ();
		Assert.Equal (new Vector3 (0, 0, -20), shell.velocity);
		Assert.Equal (new Vector3 (0, 1, 39), shell.transform.position);
		Host.Run (1.05f);
		Assert.False (shell);
	}

	[Fact]
	public void BodyAimTurnsToThePlayerOnceEnabled ()
	{
		Level ();
		BodyRotateSegmentEnemy aim = Add<BodyRotateSegmentEnemy> ("soldier", null, new Vector3 (10, 1, -20));
		aim.rotateSegment = Make ("spine", aim.transform, aim.transform.position).transform;
		aim.target = player;
		// While the component is disabled the spine keeps its forward axis. Once enabled, the next
		// frame turns the spine to face Vector3.left.
		aim.enabled = false;
		Host.Frame ();
		Assert.Equal (Vector3.forward, aim.rotateSegment.forward);
		aim.enabled = true;
		Host.Frame ();
		Assert.Equal (Vector3.left, aim.rotateSegment.forward);
	}
}
