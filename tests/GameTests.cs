/*
 * xUnit tests that play level 1 through Level and check the game's scripts by what the scene shows
 * afterwards. xUnit makes a new instance for each test, so the constructor resets the quit flag
 * and restarts the level; the first use of Level is what loads it. All tests share one temporary
 * file for PlayerPrefs. Collisions and clicks are handed in through Collide and ClickAt, and time
 * is advanced with Play or Player.Frame.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Level;

public class GameTests {
	/// <summary>
	/// PlayerPrefs reads PLAYERPREFS only when its class is first used, so the constructor sets the
	/// variable before any test reaches it.
	/// </summary>
	static readonly string prefs = Path.GetTempFileName ();

	public GameTests () {
		System.Environment.SetEnvironmentVariable ("PLAYERPREFS", prefs);
		Player.quit = false;
		Restart ();
	}

	static ScoreTracker Tracker => Get<ScoreTracker> ("ScoreTracker");

	static float ToTarget (Transform t) => (t.position - GameObject.Find ("heliTarget").transform.position).magnitude;

	[Theory]
	[InlineData (0, 0.4f)]
	[InlineData (50, 3f)]
	public void HelicoptersComeEvery2_5sAtTheScoresSpeedAndGoAfter12s (int score, float speed) {
		ScoreTracker.UpdateScore (score);
		// Moved away from heliTarget, which the helicopters close in on, so Play hands in no end
		// collision during the 12 s this test runs.
		GameObject.Find ("playerEndCollider").transform.position = Vector3.zero;
		var heli = Helicopters[0].transform;
		Assert.InRange (heli.position.x, 160, 274);
		float distance = ToTarget (heli);
		Play (dt);
		// The step scales with the frame time. With score 0, 0.4 per 1/60 s frame is 24 units a
		// second, and the half frame below adds 0.2.
		Assert.Equal (distance - speed, ToTarget (heli), 3);
		Player.Frame (dt / 2);
		Assert.Equal (distance - 1.5f * speed, ToTarget (heli), 3);
		Play (12.1f);
		// The stub's == counts a destroyed object as null.
		Assert.True (heli.gameObject == null);
		Assert.Equal (4, Helicopters.Length);
	}

	[Fact]
	public void OnlyAChappalHitExplodesTheHelicopterAndScores () {
		var heli = Helicopters[0];
		Collide (heli, GameObject.Find ("heliTarget"));
		Collide (heli, Named ("chappal(Clone)")[0]);
		Play (dt);
		Assert.True (heli == null);
		Assert.Equal ("Sawab : 1", Shown ("Canvas/Score/Text"));
		var explosion = Named ("explosionSmall(Clone)").Single ();
		Play (1.8f);
		Assert.True (explosion == null);
	}

	[Fact]
	public void Fire1ThrowsTheChappalAlongTheMouseRayAndANewOneWaits () {
		var chappal = Named ("chappal(Clone)").Single ();
		// The point straight ahead of a camera at (217, 10, -10) clicks the screen centre, and the
		// throw is expected within that one frame.
		ClickAt (new Vector3 (217, 10, 0));
		Assert.Equal ("(0.00, 150.00, 3000.00)", chappal.GetComponent<Rigidbody> ().force.ToString ());
		Play (4.1f);
		Assert.True (chappal == null);
		Assert.Single (Named ("chappal(Clone)"));
	}

	[Fact]
	public void ReachingThePlayerEndsTheGameAndKeepsTheTopScoreNeverLowered () {
		// One above the stored top, so the first round sets a new top and the second, one lower,
		// must leave it in place.
		int top = PlayerPrefs.GetInt ("Heighest Score") + 1;
		foreach (int score in new[] { top, top - 1 }) {
			ScoreTracker.UpdateScore (score);
			Play (0, true);
			Assert.Single (Named ("explosionBig(Clone)"));
			// The helicopters present at game over; the check below expects no new ones in the
			// next 2.6 s.
			var seen = Helicopters;
			Play (2.6f);
			Assert.Equal ($"Sawab Earned : {score}, Top sawab : {top}", Shown ("YourScore") + ", " + Shown ("HeighestScore"));
			Assert.Contains ("Heighest Score=" + top, File.ReadAllText (prefs));
			Assert.False (Get<AudioSource> ("GameObjectEmpty").isPlaying);
			Assert.Empty (Helicopters.Except (seen));
			Restart ();
		}
	}

	[Fact]
	public void PlayAgainLoadsLevel1AfreshWithNoScore () {
		var old = Tracker;
		ScoreTracker.UpdateScore (4);
		Restart ();
		Assert.True (old.gameObject == null);
		Assert.Equal ("Sawab : 0", Shown ("Canvas/Score/Text"));
	}

	[Fact]
	public void QuitButtonQuits () {
		Tracker.quitApp ();
		Assert.True (Player.quit);
	}

	[Fact]
	public void HoorShowsOneOfItsPicturesWithItsMusicAndHides () {
		Tracker.hoorCanvasShow ();
		Assert.True (Get<Canvas> ("hoorCanvas").enabled && Get<AudioSource> ("hoorCanvas").enabled);
		Assert.Contains (Get<Image> ("hoorImage").sprite, Get<hoor> ("hoorImage").hoorImage);
		Tracker.hoorCanvasHide ();
		Assert.False (Get<Canvas> ("hoorCanvas").enabled || Get<AudioSource> ("hoorCanvas").enabled);
	}

	[Fact]
	public void DownloadOpensTheAddress () {
		Tracker.downloadAndroidversion ();
		Assert.Equal ("https://downloads.example/game", Player.openedURL);
	}

	[Fact]
	public void TheCrosshairFollowsTheMouse () {
		Input.mousePosition = new Vector3 (120, 450, 7);
		Play (dt);
		Assert.Equal (new Vector3 (120, 450, 0), GameObject.Find ("crosshair").transform.position);
	}

	[Fact]
	public void Fire1ThrowsTheBallAndANewOneWaits () {
		var ball = Named ("ball(Clone)").Single ();
		ClickAt (Vector3.forward);
		Assert.Equal (new Vector3 (0, 300, 300), ball.GetComponent<Rigidbody> ().force);
		Play (2.1f);
		Assert.True (ball == null);
		Assert.Single (Named ("ball(Clone)"));
	}

	[Fact]
	public void TheJoystickMapsThePointerToLength1AtMostElseGivesTheAxes () {
		var stick = Get<Joystick> ("joystick");
		stick.OnPointerDown (new PointerEventData { position = new Vector2 (200, 80) });
		Assert.Equal (-30, Get<Image> ("knob").rectTransform.anchoredPosition.y, 4);
		stick.OnDrag (new PointerEventData { position = new Vector2 (400, 160) });
		Assert.Equal (1, new Vector3 (stick.Horizontal (), 0, stick.Vertical ()).magnitude, 4);
		stick.OnPointerUp (null);
		Input.axes["Vertical"] = -0.5f;
		Assert.Equal (-0.5f, stick.Vertical ());
	}
}
