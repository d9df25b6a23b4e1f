// The start: lays out level 1, as the editor would, and plays a round, printing each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds level 1 as a tree of stub GameObjects and drives it frame by frame for the example and
/// the tests. The static constructor registers Build with Player, asks for the load and plays two
/// frames, so any first use of the class leaves a running level. Play advances time in steps of dt.
/// Because the stub has no physics, collisions are handed in by hand: Play does this for
/// helicopters near playerEndCollider, and Collide does it for any pair. ClickAt turns a world
/// point into a mouse position and a Fire1 press, and Named, Get and Shown read the scene back.
/// </summary>
public static class Level {
	public const float dt = 1f / 60;

	/// <summary>
	/// The part after the last slash names the object, and the part before it is looked up with
	/// GameObject.Find, which matches the trailing parts of a path, so "innerPanel/YourScore" is
	/// enough once innerPanel exists. A path with no slash gives a root object.
	/// </summary>
	static GameObject Make (string path, params Type[] types) {
		int i = path.LastIndexOf ('/');
		var g = new GameObject (path.Substring (i + 1), types);
		if (i > 0)
			g.transform.parent = GameObject.Find (path.Remove (i)).transform;
		return g;
	}

	static GameObject At (GameObject g, float x, float y, float z) {
		g.transform.position = new Vector3 (x, y, z);
		return g;
	}

	static void Build () {
		var heli = At (Make ("helicopter", typeof (helicopterMove)), 0, 40, 200).GetComponent<helicopterMove> ();
		heli.prefabExplosionSmall = Make ("explosionSmall");
		heli.prefabExplosionBig = Make ("explosionBig");
		var chappal = Make ("chappal", typeof (Rigidbody));
		var ball = Make ("ball", typeof (Rigidbody));
		Player.scene.Clear (); // the prefabs stay out of the scene
		var manage = Make ("gameManage", typeof (gameManage)).GetComponent<gameManage> ();
		manage.prefabhelicopter = heli.gameObject;
		manage.prefabchappal = chappal;
		Make ("ballThrow", typeof (ballThrow)).GetComponent<ballThrow> ().prefabBall = ball;
		At (Make ("Main Camera", typeof (Camera)), 217, 10, -10);
		Make ("GameObjectEmpty", typeof (AudioSource));
		Make ("ScoreTracker", typeof (ScoreTracker));
		foreach (var name in new[] { "chappalLaunchPos", "heliTarget", "BigExplosionTarget", "playerEndCollider" })
			At (Make (name), 217, 10, 0);
		foreach (var name in new[] { "CanvasGameOver", "hoorCanvas" }) {
			var c = Make (name, typeof (Canvas), typeof (AudioSource));
			c.GetComponent<Canvas> ().enabled = c.GetComponent<AudioSource> ().enabled = false;
		}
		Make ("CanvasGameOver/Panel");
		Make ("Panel/innerPanel");
		Make ("innerPanel/YourScore", typeof (Text));
		Make ("innerPanel/HeighestScore", typeof (Text));
		Make ("hoorCanvas/hoorImage", typeof (Image), typeof (hoor)).GetComponent<hoor> ().hoorImage =
			Enumerable.Range (1, 30).Select (i => new Sprite { name = "hoor " + i + " (blank)" }).ToArray ();
		Make ("Canvas", typeof (Canvas));
		Make ("Canvas/Score");
		Make ("Canvas/Score/Text", typeof (Text));
		Make ("Canvas/crosshair", typeof (Image), typeof (crosshair));
		((RectTransform)At (Make ("Canvas/joystick", typeof (Image), typeof (Joystick)), 250, 50, 0).transform).sizeDelta = new Vector2 (150, 150);
		Make ("joystick/knob", typeof (Image));
	}

	// On first use, level 1 is registered for LoadLevel (1), loaded and started.
	static Level () {
		Player.levels[1] = Build;
		Application.LoadLevel (1);
		// The first frame carries out the load at its end, and the second sends Start, then
		// Update, to the new objects.
		Play (2 * dt);
	}

	public static void Restart () {
		Get<ScoreTracker> ("ScoreTracker").startLevel ();
		// Two frames, as in the static constructor: one at whose end any level load that was asked
		// for is carried out, and one in which the fresh objects get Start.
		Play (2 * dt);
	}

	public static GameObject[] Named (string name) => Player.scene.Where (g => g.name == name).ToArray ();

	public static GameObject[] Helicopters => Named ("helicopter(Clone)");

	public static T Get<T> (string path) => GameObject.Find (path).GetComponent<T> ();

	public static string Shown (string path) => Get<Text> (path).text;

	public static void Collide (GameObject g, GameObject with) => g.SendMessage ("OnCollisionEnter", new Collision { gameObject = with });

	// Frames, handing in collisions with playerEndCollider.
	public static void Play (float seconds, bool untilOver = false) {
		// With untilOver it runs until CanvasGameOver is enabled, capped at 60 s of game time.
		// Play (dt) runs exactly one frame, since t then equals seconds, and a quit stops the loop
		// at once.
		for (float t = 0; (t < seconds || untilOver && t < 60 && !Get<Canvas> ("CanvasGameOver").enabled) && !Player.quit; t += dt) {
			Player.Frame (dt);
			// Looked up each frame, because a level load replaces every object.
			var end = GameObject.Find ("playerEndCollider");
			foreach (var h in Helicopters.Where (h => (h.transform.position - end.transform.position).magnitude < 1))
				Collide (h, end);
		}
	}

	// Clicks where the main camera sees the position.
	public static void ClickAt (Vector3 p) {
		var d = p - Camera.main.transform.position;
		// Inverts Camera.ScreenPointToRay. For example, from a camera at (217, 10, -10) the point
		// (217, 10, 0) gives d = (0, 0, 10) and the screen centre (400, 300); d.z must be
		// positive.
		float f = 300 / MathF.Tan (MathF.PI / 6) / d.z;
		Input.mousePosition = new Vector3 (400 + d.x * f, 300 + d.y * f);
		// The stub clears buttonsDown after each frame, so Fire1 counts as pressed only in the one
		// frame that Play (dt) runs.
		Input.buttonsDown.Add ("Fire1");
		Play (dt);
	}

	static void Main () {
		Play (2.6f);
		var heli = Helicopters;
		ClickAt (heli[0].transform.position);
		var chappal = Named ("chappal(Clone)")[0];
		Console.WriteLine ($"{heli.Length} helicopters; chappal thrown at {heli[0].transform.position}, force {chappal.GetComponent<Rigidbody> ().force}");
		// No physics moves the chappal, so the hit is handed in directly.
		Collide (heli[0], chappal);
		Play (0, true);
		var tracker = Get<ScoreTracker> ("ScoreTracker");
		tracker.hoorCanvasShow ();
		Console.WriteLine ($"Game over: {Shown ("YourScore")}, {Shown ("HeighestScore")}; hoor: {Get<Image> ("hoorImage").sprite.name}");
		tracker.hoorCanvasHide ();
		tracker.downloadPCversion ();
		Restart ();
		// Taken before the throw, so the reference stays on the thrown ball rather than on one
		// made afterwards.
		var ball = Named ("ball(Clone)")[0];
		ClickAt (new Vector3 (150, 30, 100));
		Play (2.1f);
		Console.WriteLine ($"Level 1 again: {Shown ("Canvas/Score/Text")}; crosshair at {GameObject.Find ("crosshair").transform.position}; ball thrown, force {ball.GetComponent<Rigidbody> ().force}, gone {ball == null}, a new one: {Named ("ball(Clone)").Length}");
		var stick = Get<Joystick> ("joystick");
		// Set so that the values read after the pointer is released can be compared with the axes.
		Input.axes["Horizontal"] = Input.axes["Vertical"] = -0.5f;
		Action<PointerEventData>[] events = { stick.OnPointerDown, stick.OnDrag, stick.OnPointerUp };
		for (int i = 0; i < 3; i++) {
			// Uses positions (200, 80), (400, 160) and (600, 240) for down, drag and up.
			events[i] (new PointerEventData { position = new Vector2 (200 * i + 200, 80 * i + 80) });
			Console.WriteLine ($"{events[i].Method.Name}: {stick.Horizontal ():F2}, {stick.Vertical ():F2} (axes -0.5)");
		}
		tracker.quitApp ();
		Console.WriteLine ("Quit " + Player.quit);
	}
}
