/*
 * Checks the menu screens: pointer presses reaching 2D button colliders through an orthographic
 * camera, the quit page, bonus timers that keep due times in PlayerPrefs and add energies, the
 * energy meter, and a letter-by-letter text effect. Quit adds a QuitPage with its own page object,
 * and Button adds a ClaimButton with a BoxCollider2D and the method name it sends. Timer builds a
 * SubTimer with a BonusAlertManager whose animator starts disabled and whose ready flag is saved
 * under the timer's name plus "Ready".
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	static QuitPage Quit (GameObject owner)
	{
		QuitPage quit = owner.AddComponent<QuitPage> ();
		quit.quitPage = Make (owner.name + " page");
		return quit;
	}

	static ClaimButton Button (string name, Vector3 position, string method)
	{
		ClaimButton button = Add<ClaimButton> (name, null, position);
		button.gameObject.AddComponent<BoxCollider2D> ();
		button.MethodToCall = method;
		return button;
	}

	[Fact]
	public void ButtonPressTintsOrGrowsSendsItsMethodAndReleaseRestores ()
	{
		// The orthographic camera at z = -10 maps the pointer at (640, 400) onto the sprite button
		// at the origin, and (960, 400) onto the plain one at x = 4.
		Camera cam = Add<Camera> ("uiCamera", null, new Vector3 (0, 0, -10));
		cam.orthographic = true;
		ButtonEventCaller caller = Add<ButtonEventCaller> ("menu");
		caller.cam = cam;
		QuitPage own = Quit (caller.gameObject);
		ClaimButton sprite = Button ("sprite", Vector3.zero, "CheckQuit");
		sprite.gameObject.AddComponent<SpriteRenderer> ();
		sprite.messageToOther = Quit (Make ("other")).gameObject;
		ClaimButton plain = Button ("plain", new Vector3 (4, 0, 0), "CheckQuit");
		Host.Frame ();

		// Pressing a button that has a SpriteRenderer tints it (1, 1, 0.5, 0.5) and sends
		// CheckQuit to messageToOther, leaving the caller's own quit page shut. Release sets the
		// colour back to white.
		Host.Pointer (new Vector2 (640, 400), true);
		Host.Frame ();
		Assert.Equal (new Color (1, 1, 0.5f, 0.5f), sprite.GetComponent<SpriteRenderer> ().color);
		Assert.True (sprite.messageToOther.GetComponent<QuitPage> ().quitIsShowing);
		Assert.False (own.quitIsShowing);
		Host.Pointer (new Vector2 (640, 400), false);
		Host.Frame ();
		Assert.Equal (Color.white, sprite.GetComponent<SpriteRenderer> ().color);

		// A button without a sprite grows to 1.1 instead, and with no messageToOther its method
		// reaches the caller's own QuitPage. Release sets the scale back to one.
		Host.Pointer (new Vector2 (960, 400), true);
		Host.Frame ();
		Assert.Equal (new Vector3 (1.1f, 1.1f, 1.1f), plain.transform.localScale);
		Assert.True (own.quitIsShowing);
		Host.Pointer (new Vector2 (960, 400), false);
		Host.Frame ();
		Assert.Equal (Vector3.one, plain.transform.localScale);
	}

	[Fact]
	public void QuitPageShowsHidesAndQuits ()
	{
		QuitPage quit = Quit (Make ("menu"));
		Host.Frame ();
		// The page starts at scale zero, each CheckQuit toggles it, and only QuitApp quits.
		Assert.Equal (Vector3.zero, quit.quitPage.transform.localScale);
		quit.CheckQuit ();
		Assert.Equal (Vector3.one, quit.quitPage.transform.localScale);
		quit.CheckQuit ();
		Assert.False (quit.quitIsShowing);
		Assert.False (Host.quit);
		quit.QuitApp ();
		Assert.True (Host.quit);
	}

	SubTimer Timer (string name, string pref)
	{
		SubTimer timer = Add<SubTimer> (name);
		BonusAlertManager alert = timer.gameObject.AddComponent<BonusAlertManager> ();
		alert.anim = timer.gameObject.AddComponent<Animator> ();
		alert.anim.enabled = false;
		alert.prefToSave = name + "Ready";
		timer.prefString = pref;
		timer.dicKeyType = "time";
		timer.keys = new string[] { "time" };
		timer.text = "{0}";
		timer.updateDelay = 0.5f;
		timer.timeTextGui = timer.gameObject.AddComponent<GUIText> ();
		return timer;
	}

	[Fact]
	public void BonusFallsDueIsClaimedAndCountsDownAgain ()
	{
		// PrefSetUpManager seeds the first-run prefs: FirstTimes becomes 1 and NoOfEnergies
		// becomes 2.
		Add<PrefSetUpManager> ("prefs");
		BonusPage page = Add<BonusPage> ("page");
		page.bonus5Minute = Timer ("bonus5", "Bonus5Minute");
		page.bonus24Hour = Timer ("bonus24", "Bonus2NextTime");
		// After 0.6 s the 5-minute bonus is due: its ready flag is 1, its animator is on and its
		// text is empty. The 24-hour bonus is not ready.
		Host.Run (0.6f);
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstTimes"));
		Assert.Equal (2, PlayerPrefs.GetInt ("NoOfEnergies"));
		Assert.Equal (1, PlayerPrefs.GetInt ("bonus5Ready"));
		Assert.True (page.bonus5Minute.GetComponent<Animator> ().enabled);
		Assert.Equal ("", page.bonus5Minute.timeTextGui.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("bonus24Ready"));

		// Claiming logs the gain, clears the ready flag and stops the animator. Half a second
		// later the text shows the next wait as "29:59", and energies stay at 2.
		page.SendMessage ("Claim5MinuteBonus");
		Assert.Contains ("Gain Bonus 5 Minute", Host.log);
		Assert.Equal (0, PlayerPrefs.GetInt ("bonus5Ready"));
		Assert.False (page.bonus5Minute.GetComponent<Animator> ().enabled);
		Host.Run (0.5f);
		Assert.Equal ("29:59", page.bonus5Minute.timeTextGui.text);
		Assert.Equal (2, PlayerPrefs.GetInt ("NoOfEnergies"));
		// Each claim made while its bonus is not ready logs "you Dont Have Bonus Yet".
		page.SendMessage ("Claim5MinuteBonus");
		page.SendMessage ("Claim24HourBonus");
		Assert.Equal (2, Host.log.FindAll (line => line == "you Dont Have Bonus Yet").Count);
	}

	[Theory]
	[InlineData (false, 65, 4)]
	[InlineData (true, 29, 2)]
	public void OverdueBonusAddsEnergiesByHowLateAndReschedulesWhenSetTo (bool reschedule, int minutesLate, int energies)
	{
		// The due time is stored as a DateTime string some minutes in the past. Worked values: 65
		// minutes late without rescheduling gives 4 energies and an empty label. 29 minutes late
		// with rescheduling gives 2 energies and a fresh "29:59" countdown. Neither case adds more
		// on the next update.
		PlayerPrefs.SetString ("due", (DateTime.Now - TimeSpan.FromMinutes (minutesLate)).ToString ());
		SubTimer timer = Timer ("bonus", "due");
		timer.shouldContinuToNextTime = reschedule;
		Host.Run (0.6f);
		Assert.Equal (energies, PlayerPrefs.GetInt ("NoOfEnergies"));
		Host.Run (0.5f);
		Assert.Equal (energies, PlayerPrefs.GetInt ("NoOfEnergies"));
		Assert.Equal (reschedule ? "29:59" : "", timer.timeTextGui.text);
	}

	[Fact]
	public void EnergyIsSeededOnceAndCappedAtTen ()
	{
		TotalEnergy energy = Add<TotalEnergy> ("energy");
		energy.totalEnergy = Add<Text> ("count");
		energy.energyBar = Add<Image> ("bar");
		// The first pass seeds 10 energies, shown as "10/10".
		Host.Run (0.15f);
		Assert.Equal ("10/10", energy.totalEnergy.text);
		PlayerPrefs.SetInt ("NoOfEnergies", 7);
		// AssignHealth re-reads the pref: 7 shows as "7/10" with a 0.7 fill, and 14 is capped to
		// 10 both on screen and in PlayerPrefs.
		energy.AssignHealth ();
		Assert.Equal ("7/10", energy.totalEnergy.text);
		Assert.Equal (0.7f, energy.energyBar.fillAmount, 3);
		PlayerPrefs.SetInt ("NoOfEnergies", 14);
		energy.AssignHealth ();
		Assert.Equal ("10/10", energy.totalEnergy.text);
		Assert.Equal (10, PlayerPrefs.GetInt ("NoOfEnergies"));
	}

	[Theory]
	[InlineData ("introText", true)]
	[InlineData ("outroText", false)]
	public void IntroTypesLetterByLetterThenOffersToContinue (string name, bool offered)
	{
		// The text types one letter per 0.1 s: "H" on the first frame, "Hi" by 0.15 s and "Hi!" by
		// 0.45 s, with one typing sound per letter. The continue button appears only for the
		// object named "introText".
		Text text = Add<Text> (name);
		text.text = "Hi!";
		TextTyper typer = text.gameObject.AddComponent<TextTyper> ();
		typer.letterPause = 0.1f;
		typer.ContinueGameBtn = Hidden ("continue");
		typer.typingSnd = Add<AudioSource> ("typing");
		Host.Frame ();
		Assert.Equal ("H", text.text);
		Host.Run (0.15f);
		Assert.Equal ("Hi", text.text);
		Assert.False (typer.ContinueGameBtn.activeSelf);
		Host.Run (0.3f);
		Assert.Equal ("Hi!", text.text);
		Assert.Equal (3, typer.typingSnd.plays);
		Assert.Equal (offered, typer.ContinueGameBtn.activeSelf);
	}
}
