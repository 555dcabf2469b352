/*
 * Tests for the player's controls: the shooting and zoom touch buttons, the touch aim area with
 * its sensitivity pref and clamps, the move area with jump, and MouseLook. Each test builds its
 * scene with the World helpers, usually Level followed by Controls or Aiming. It then feeds
 * touches or axes through Host and advances frames or seconds before asserting. Touch points are
 * picked against the rectangles set in World.Controls and Aiming, so changing those rectangles
 * changes which control a touch lands on.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : World
{
	/// <summary>
	/// Builds a target with one health point and a hidden blast object, so a single hit shows up as
	/// the blast becoming active.
	/// </summary>
	Hit_Object Crate (Vector3 position)
	{
		Hit_Object crate = Add<Hit_Object> ("crate", null, position);
		crate.gameObject.AddComponent<BoxCollider> ();
		crate.gameObject.AddComponent<Rigidbody> ();
		crate.gameObject.AddComponent<MeshRenderer> ();
		crate.blastParticle = Hidden ("blast");
		crate.objectHealth = 1;
		return crate;
	}

	[Fact]
	public void ShootButtonFiresWhereTheViewPointsAndAlerts ()
	{
		Level ();
		Controls ();
		Hit_Object ahead = Crate (new Vector3 (0, 1, 0));
		Hit_Object beside = Crate (new Vector3 (3, 1, 0));
		// One frame runs before any touch so the controls have had their first update.
		Host.Frame ();
		// (1150, 150) lies inside the shooting button's pixel inset, 1100..1200 by 100..200. The
		// alert is already set after this frame, while the hit is only checked after the next one.
		Touch (1150, 150, TouchPhase.Began);
		Assert.True (GameManager.sendAlert);
		Host.Frame ();
		// The camera sits at (0, 1, -20) with no rotation, so the crate at x 0 is straight ahead
		// and the one at x 3 is off the line of fire.
		Assert.True (ahead.blastParticle.activeSelf);
		Assert.False (beside.blastParticle.activeSelf);
		Assert.Null (GameObject.Find ("bullet(Clone)"));
		// A held shooting touch plus a new touch between the two buttons still spawns no bullet
		// clone.
		Host.Touches (new Touch { position = new Vector2 (1150, 150), phase = TouchPhase.Stationary }, new Touch { position = new Vector2 (1150, 250), phase = TouchPhase.Began });
		Host.Frame ();
		Assert.Null (GameObject.Find ("bullet(Clone)"));
	}

	[Fact]
	public void TouchOutsideTheButtonsDoesNotFire ()
	{
		Level ();
		Controls ();
		Host.Frame ();
		// (1150, 250) is between the shooting and zoom buttons, and sliding into the shooting
		// button afterwards does not count as a press.
		Touch (1150, 250, TouchPhase.Began);
		Touch (1150, 150, TouchPhase.Moved);
		Assert.False (GameManager.sendAlert);
	}

	[Fact]
	public void ZoomButtonTogglesTheScope ()
	{
		Level ();
		FPSInputController input = Controls ();
		Host.Frame ();
		// A touch on the zoom button (1100..1200 by 300..400) and a touch outside both buttons
		// begin in the same frame; one frame later the field of view is 20.
		Host.Touches (new Touch { position = new Vector2 (1150, 350), phase = TouchPhase.Began }, new Touch { position = new Vector2 (1150, 250), phase = TouchPhase.Began });
		Host.Frame ();
		Assert.Equal (20, Camera.main.fieldOfView);
		// A second tap on the zoom button returns the view to 60.
		Touch (1150, 350, TouchPhase.Began);
		Assert.Equal (60, Camera.main.fieldOfView);
		// Controls gives touchAim, touchShoot and touchZoom one shared instance. A separate zoom
		// area, 800..900 by 500..600, lets a touch zoom without the button.
		input.touchZoom = new TouchScreenVal { AreaTouch = new Rect (800, 500, 100, 100) };
		Touch (850, 550, TouchPhase.Began);
		Touch (850, 550, TouchPhase.Moved);
		Assert.Equal (20, Camera.main.fieldOfView);
	}

	/// <summary>
	/// Puts the camera under a pivot that a RotationController turns. Aim input comes from the
	/// right part of the screen (x 640 and up), and a CursorRotationSegment drives a separate
	/// segment.
	/// </summary>
	RotationController Aiming (out Transform pivot, out Transform segment)
	{
		Level ();
		GameObject rig = Make ("rig");
		pivot = Make ("pivot", rig.transform).transform;
		player.parent = pivot;
		RotationController rotation = rig.AddComponent<RotationController> ();
		rotation.ObjectToRotate = pivot.gameObject;
		rotation.clamXMax = 10;
		rotation.clamYMin = -10;
		rotation.clamYMax = 10;
		rig.AddComponent<InputControllerMobile> ().touchAim = new TouchScreenVal { AreaTouch = new Rect (640, 0, 640, 800) };
		CursorRotationSegment cursor = Add<CursorRotationSegment> ("arms");
		cursor.rotateSegment = segment = Make ("segment").transform;
		return rotation;
	}

	[Fact]
	public void DraggingAimsWithEasingAndClamps ()
	{
		PlayerPrefs.SetFloat ("sensitivity", 4);
		Transform pivot, segment;
		RotationController rotation = Aiming (out pivot, out segment);
		Host.Frame ();
		// With the pref at 4, sensitivityX reads 2. A 100 pixel drag then eases toward 0.5 degrees
		// of yaw, reaching only 0.1..0.4 in the first frame.
		Assert.Equal (2, rotation.sensitivityX);
		Touch (900, 400, TouchPhase.Moved, 100, 0);
		Host.Frame ();
		float eased = pivot.localEulerAngles.y;
		Assert.InRange (eased, 0.1f, 0.4f);
		Host.Run (1);
		Assert.Equal (0.5f, pivot.localEulerAngles.y, 3);
		Assert.Equal (pivot.localEulerAngles, segment.localEulerAngles);
		// Huge drags settle at the limits: 10 degrees one way, and 345 (that is -15) the other.
		Touch (900, 400, TouchPhase.Moved, 10000, 0);
		Host.Run (1);
		Assert.Equal (10, pivot.localEulerAngles.y, 3);
		Touch (900, 400, TouchPhase.Moved, -100000, 0);
		Host.Run (1);
		Assert.Equal (345, pivot.localEulerAngles.y, 3);
		// x 100 is left of the aim area, so this drag leaves the pivot where it was.
		Touch (100, 400, TouchPhase.Moved, 10000, 0);
		Host.Run (1);
		Assert.Equal (345, pivot.localEulerAngles.y, 3);
	}

	/// <summary>
	/// Pref to sensitivityY after one frame; a pref of 0 still yields 1.2, not 0.
	/// </summary>
	[Theory]
	[InlineData (0, 1.2f)]
	[InlineData (0.1f, 0.3f)]
	[InlineData (6, 4)]
	[InlineData (9, 15)]
	public void SensitivityComesFromThePref (float pref, float sensitivity)
	{
		PlayerPrefs.SetFloat ("sensitivity", pref);
		Transform pivot, segment;
		RotationController rotation = Aiming (out pivot, out segment);
		Host.Frame ();
		Assert.Equal (sensitivity, rotation.sensitivityY);
	}

	[Fact]
	public void MoveAreaWalksAndTurnsAndJumpButtonJumps ()
	{
		Level ();
		FPSInputController input = Controls ();
		Host.Frame ();
		// (200, 200) is inside the move area 0..400. A 100 pixel drag to the right turns the rig 5
		// degrees and moves it along +x without lifting it.
		Touch (200, 200, TouchPhase.Began);
		Touch (300, 200, TouchPhase.Moved, 100, 0);
		Transform rig = input.transform;
		Assert.Equal (5, rig.eulerAngles.y, 3);
		Assert.True (rig.position.x > 0);
		Assert.Equal (0, rig.position.y);
		// Ending the touch stops the rig: another frame leaves its position unchanged.
		Touch (300, 200, TouchPhase.Ended);
		Vector3 stop = rig.position;
		Host.Frame ();
		Assert.Equal (stop, rig.position);

		// Holding Jump for 0.1 s lifts the rig; a second later it is back at local y 0.
		Host.buttons.Add ("Jump");
		Host.Run (0.1f);
		Host.buttons.Clear ();
		Assert.True (rig.localPosition.y > 0);
		Host.Run (1);
		Assert.Equal (0, rig.localPosition.y);
	}

	[Fact]
	public void MouseLookTurnsWithinItsClamps ()
	{
		// Three MouseLook components: both axes, yaw only, and pitch only, the last starting at
		// yaw 30.
		MouseLook both = Add<MouseLook> ("both");
		MouseLook yaw = Add<MouseLook> ("yaw");
		yaw.axes = MouseLook.RotationAxes.MouseX;
		MouseLook pitch = Add<MouseLook> ("pitch");
		pitch.axes = MouseLook.RotationAxes.MouseY;
		pitch.transform.localEulerAngles = new Vector3 (0, 30, 0);
		Host.axes ["Mouse X"] = 10;
		Host.axes ["Mouse Y"] = 1;
		// After one frame with Mouse X 10 and Mouse Y 1, both axes have turned: pitch 345 (-15)
		// and yaw 150.
		Host.Frame ();
		Assert.Equal (new Vector3 (345, 150, 0), both.transform.localEulerAngles);
		// Another 0.1 s drives pitch to 300, that is -60, and yaw to a multiple of 360. The
		// pitch-only object keeps its yaw of 30.
		Host.Run (0.1f);
		Assert.Equal (300, both.transform.localEulerAngles.x, 3);
		Assert.Equal (0, Mathf.DeltaAngle (0, both.transform.localEulerAngles.y), 3);
		Assert.Equal (new Vector3 (300, 30, 0), pitch.transform.localEulerAngles);
		Assert.NotEqual (0, yaw.transform.localEulerAngles.y, 3);
	}
}
