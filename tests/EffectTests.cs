/*
 * Exercises the game's small effect and helper components in bare scenes built with the World
 * helpers, driving time with Host.Frame and Host.Run and checking transforms, audio plays,
 * parenting and object lifetimes. Timed expectations are bracketed: one run stops just short of
 * the moment a change should happen and the next run passes it.
 */
using UnityEngine;
using Xunit;

public class EffectTests : World
{
	[Fact]
	public void CameraShakesThenComesBackToRest ()
	{
		// The camera rests at (0, 1, 0), and every later check measures against that point; the
		// first frame must already move it by more than 0.0001 but by no more than the 0.1 shake
		// amount.
		CameraShakeNew shake = Add<CameraShakeNew> ("cam", null, new Vector3 (0, 1, 0));
		shake.shakeDuration = 0.5f;
		shake.shakeAmount = 0.1f;
		shake.decreaseFactor = 2;
		Host.Frame ();
		float offset = Vector3.Distance (shake.transform.position, new Vector3 (0, 1, 0));
		Assert.InRange (offset, 0.0001f, 0.1f);
		// With a 0.5 duration and a decrease factor of 2, the shake is still on 0.2 s later and
		// over by 0.3 s. At that point the camera must be back exactly on its rest point, with the
		// duration zeroed.
		Host.Run (0.2f);
		Assert.NotEqual (new Vector3 (0, 1, 0), shake.transform.position);
		Host.Run (0.1f);
		Assert.Equal (new Vector3 (0, 1, 0), shake.transform.position);
		Assert.Equal (0, shake.shakeDuration);
	}

	[Fact]
	public void HitSoundPlaysARandomClipAtAPitchFollowingSlowMotion ()
	{
		// The sound object is registered as a prefab, so AddAudio spawns a "(Clone)" copy at the
		// hit point, which is how the test finds it.
		AS_SoundOnHit sound = Host.Prefab (new GameObject ("hitSound")).AddComponent<AS_SoundOnHit> ();
		sound.Sounds = new AudioClip[] { new AudioClip (), new AudioClip () };
		Add<AS_BulletHiter> ("target").SoundHit = sound.gameObject;
		Object.FindObjectOfType<AS_BulletHiter> ().AddAudio (new Vector3 (1, 2, 3));
		GameObject copy = GameObject.Find ("hitSound(Clone)");
		Assert.Equal (new Vector3 (1, 2, 3), copy.transform.position);
		// Worked values: a time scale of 0.2 expects a pitch of 0.5, while a scale of 0.8 expects
		// 0.8.
		Time.timeScale = 0.2f;
		Host.Frame ();
		AudioSource audio = copy.GetComponent<AudioSource> ();
		Assert.Equal (1, audio.plays);
		Assert.Contains (audio.lastClip, sound.Sounds);
		Assert.Equal (0.5f, audio.pitch);
		Time.timeScale = 0.8f;
		Host.Frame ();
		Assert.Equal (0.8f, audio.pitch);
		Time.timeScale = 1;
		Host.Run (1);
		// Unity objects compare false once destroyed, so this checks that the copy is gone within
		// a second.
		Assert.False (copy);
	}

	[Fact]
	public void ShellDropClinksAndSplashesOnLanding ()
	{
		ShellDrop shell = Add<ShellDrop> ("shell");
		shell.Sounds = new AudioClip[] { new AudioClip () };
		shell.ParticleHit = Host.Prefab (new GameObject ("splash"));
		Host.Frame ();
		// The landing is raised directly with SendMessage and a Collision naming a ground object,
		// so no physics step is needed. One landing must play one clip and spawn one splash copy,
		// which must be gone within 3.05 s.
		shell.SendMessage ("OnCollisionEnter", new Collision { gameObject = Make ("ground") });
		Assert.Equal (1, shell.GetComponent<AudioSource> ().plays);
		GameObject splash = GameObject.Find ("splash(Clone)");
		Assert.NotNull (splash);
		Host.Run (3.05f);
		Assert.False (splash);
	}

	[Fact]
	public void ObjectsGoOnTimeDetachOnGroundAndBoatsLoop ()
	{
		// The debris is set to last 2 s, and the checks at 1.9 s and 2.1 s bracket its removal.
		Add<DestroyObjectInTime> ("debris").time = 2;
		GameObject truck = Make ("truck");
		GroundCheck load = Add<GroundCheck> ("load", truck.transform);
		GameObject ground = Make ("ground");
		ground.tag = "GroundCollider";
		SpeedBoats boat = Add<SpeedBoats> ("boat");
		boat.wayPointList = new Transform[] { Make ("a", null, new Vector3 (0, 0, 4)).transform, Make ("b", null, new Vector3 (4, 0, 4)).transform };
		Host.Run (1.9f);
		Assert.NotNull (GameObject.Find ("debris"));
		Host.Run (0.2f);
		Assert.Null (GameObject.Find ("debris"));
		// After 2.1 s the boat must still be on waypoint index 0 and short of x = 4.
		Assert.Equal (0, boat.currentWayPoint);
		Assert.True (boat.transform.position.x < 4);

		// Touching the truck parents the load to it. Touching an object tagged "GroundCollider"
		// detaches it again, so the tag set above decides the second outcome.
		load.SendMessage ("OnCollisionEnter", new Collision { gameObject = truck });
		Assert.Equal (truck.transform, load.transform.parent);
		load.SendMessage ("OnCollisionEnter", new Collision { gameObject = ground });
		Assert.Null (load.transform.parent);
	}

	[Fact]
	public void GuiInsetsScaleToTheScreenAndEnemyBarsFollowTheirEnemy ()
	{
		// Worked numbers: on a 1920 x 1200 screen the inset (640, 400, 128, 80) becomes (960, 600,
		// 192, 120), each value scaled by 1.5. The bar's (128, 80, 64, 8) likewise becomes (192,
		// 120, 96, 12).
		Host.Screen (1920, 1200);
		GameObject panel = Make ("panel");
		GUITexture icon = Add<GUITexture> ("icon", panel.transform);
		icon.pixelInset = new Rect (640, 400, 128, 80);
		panel.AddComponent<ScreenResolution> ();
		GameObject camera = Make ("healthCamera", null, new Vector3 (0, 0, -10));
		camera.tag = "HealthCamera";
		camera.AddComponent<Camera> ();
		EnemyHealth bar = Add<EnemyHealth> ("bar");
		bar.gameObject.AddComponent<GUITexture> ().pixelInset = new Rect (128, 80, 64, 8);
		bar.target = Make ("enemy", null, new Vector3 (0, 0, 0)).transform;
		TextMesh label = Add<TextMesh> ("label");
		label.gameObject.AddComponent<MeshRenderer> ();
		label.gameObject.AddComponent<SortingHandler> ().sortingOrder = 5;
		Host.Frame ();
		Assert.Equal (new Rect (960, 600, 192, 120), icon.pixelInset);
		Assert.Equal (new Rect (192, 120, 96, 12), bar.GetComponent<GUITexture> ().pixelInset);
		// The enemy sits at the origin, 10 units in front of the health camera at z = -10, and the
		// bar lands at (0.5, 0.5, 10).
		Assert.Equal (new Vector3 (0.5f, 0.5f, 10), bar.transform.position);
		Assert.Equal (5, label.GetComponent<Renderer> ().sortingOrder);
	}

	[Fact]
	public void OneObjectIsShownAtRandomWithItsBar ()
	{
		RandomlyActivate random = Add<RandomlyActivate> ("spawner");
		random.allObjects = new GameObject[] { Make ("a"), Make ("b"), Make ("c") };
		random.allHealthGui = new GameObject[] { Make ("barA"), Make ("barB"), Make ("barC") };
		Host.Frame ();
		// The index of the one active object names the bar that must be the one active bar, so
		// objects and bars are paired by their position in the arrays.
		int shown = System.Array.FindIndex (random.allObjects, o => o.activeSelf);
		Assert.Single (random.allObjects, o => o.activeSelf);
		Assert.Single (random.allHealthGui, o => o.activeSelf);
		Assert.True (random.allHealthGui [shown].activeSelf);
	}
}
