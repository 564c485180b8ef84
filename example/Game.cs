// The host's part, which Unity does in the real game: builds the scene in code with the fields the
// inspector would set, runs frames, and turns commands into button clicks, touches and the contacts
// that physics would report. Sprites are blank placeholders.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build assigns these fields each time a level loads, so after a reload (restart) they point at
/// the newly built objects, not the destroyed ones.
/// </summary>
public class Game {
	/// <summary>
	/// Do returns this text for an unknown command or one whose arguments fail their checks, and
	/// then runs no frame; the tests treat that return as a rejected command.
	/// </summary>
	public	const	string	Usage	=	"usage: play | controls | credits | home | sound | flip | restart | touch X | lift | cart X | tilt DEGREES | hit OBJECT INTO | ground 1|0 | screen W H | run N";
	/// <summary>
	/// Each name selects two controller fields, name + "Canvas" and name + "Camera"; this order is
	/// also the order of the screen part in State.
	/// </summary>
	static	readonly	string[]	screens	=	{ "homescreen", "credits", "controlsscreen", "ingame", "endgame" };

	public	MainGameController	controller;
	public	GameObject	cart, stick, wheel;
	public	Camera		camera;
	public	Text		score;
	// While true, the wheel reports ground contact every frame.
	public	bool		grounded;

	public Game () {
		// Invariant culture makes float parsing in Do and the F2 formatting in State use a dot
		// whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// LoadLevel calls loader without a null check, so it must be registered first; it stays
		// registered, so any later LoadLevel rebuilds the same scene.
		Application.loader = Build;
		Application.LoadLevel(0);
		// Frame runs every script's Start before any Update, so the first State already reflects
		// what Start set up.
		PlayerLoop.Frame();
	}

	/// <summary>
	/// The level number is ignored: every load builds the same scene. Objects made with asset true
	/// stay out of PlayerLoop.scene and are reachable only through the script fields that hold
	/// them.
	/// </summary>
	void Build (int level) {
		GameObject gc = new GameObject("GameController");
		controller = gc.AddComponent<MainGameController>();
		foreach (string s in screens) {
			// For "ingame" this creates an object "ingame" with a Canvas in field ingameCanvas,
			// and an object "ingameCamera" in field ingameCamera.
			Set(s + "Canvas", Add<Canvas>(s));
			Set(s + "Camera", Add<Camera>(s + "Camera"));
		}
		camera = controller.ingameCamera;
		// The tag lets Camera.main find this camera in the scene; State reads the AudioListener
		// added next.
		camera.gameObject.tag = "MainCamera";
		camera.gameObject.AddComponent<AudioListener>();
		// The test for the end of a game reads this Animator's "isHidden" flag.
		controller.endgameCanvas.gameObject.AddComponent<Animator>();
		foreach (string s in new[] { "displayscore", "highscore", "leftcontrol", "rightcontrol" })
			Set(s, Add<Text>(s));
		foreach (string s in new[] { "soundimage", "flipimage" })
			Set(s, Add<Image>(s));
		foreach (string s in new[] { "sound", "mute", "pull", "push" })
			Set(s, new Sprite { name = s });
		controller.buttonsound = Add<AudioSource>("buttonsound");
		// With deltaTime 0.02, Tick stops the click after about ten frames.
		controller.buttonsound.length = 0.2f;
		controller.initialSpeed = -200;
		controller.maxSpeed = -400;

		// Left of x = 0, so that the home screen shows the stick balancing itself.
		controller.cart = cart = Body("cart", -10, 0);
		// Two joints, and the tests check both; State shows only the first one's motor speed.
		cart.AddComponent<WheelJoint2D>();
		cart.AddComponent<WheelJoint2D>();
		CameraMotion motion = camera.gameObject.AddComponent<CameraMotion>();
		motion.cart = cart;
		// Worked example: the test puts the cart at x 3, y 0 and expects the camera at x 8, y 2.
		motion.cart_rel = new Vector3(5, 2, -10);

		// The stick starts 1.5 above the cart at the same x; the cart command moves both so this x
		// stays shared.
		controller.stick = stick = Body("stick", -10, 1.5f);
		stick.tag = "stick";
		stick.AddComponent<stickMovement>().stick = stick.transform;
		stick.AddComponent<Rigidbody2D>();

		GameObject spikes = Body("spikel", 0, -3);
		stickDestroyer breaker = spikes.AddComponent<stickDestroyer>();
		breaker.stickPart1 = Body("stickPart1", 0, 0, true);
		breaker.stickPart2 = Body("stickPart2", 0, 0, true);
		breaker.stick = stick;
		breaker.cart = cart;
		// One second of sound, which is 50 frames at the fixed deltaTime.
		spikes.AddComponent<AudioSource>().length = 1;

		// Do reports ground contact to this wheel while grounded is set.
		wheel = Body("wheel", -10, -0.5f);
		playAudio rolling = wheel.AddComponent<playAudio>();
		rolling.cart = cart;
		rolling.timeDiffAllowed = 5;
		wheel.AddComponent<AudioSource>();

		score = Add<Text>("score");
		ScoreUpdater updater = score.gameObject.AddComponent<ScoreUpdater>();
		updater.maincontroller = gc;
		updater.cam = camera;
		updater.stick = stick;

		SpawnerScript spawner = Add<SpawnerScript>("spawner");
		spawner.transform.position = new Vector3(-20, -2, 0);
		spawner.cam = camera;
		// Five tile prefabs and fifteen grass prefabs, kept out of the scene; only the spawner's
		// clones appear in it.
		spawner.obj = Enumerable.Range(0, 5).Select(i => Body("tile" + i, 0, 0, true)).ToArray();
		spawner.grass = Enumerable.Range(0, 15).Select(i => Body("grass" + i, 0, 0, true)).ToArray();

		// Placed at x -30, left of the spawner at -20.
		Body("destroyer", -30, 0).AddComponent<Destroyer>();
		Add<ScreenRelativePosition>("aspect");
	}

	static T Add<T> (string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Each body gets a Collider2D, so Collide always has one to pass as the contact's collider.
	/// </summary>
	static GameObject Body (string name, float x, float y, bool asset = false) {
		GameObject g = new GameObject(name, asset);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<Collider2D>();
		return g;
	}

	// The controller's public fields, as the inspector sets them.
	static FieldInfo Field (string name) {
		return typeof(MainGameController).GetField(name);
	}

	void Set (string field, object value) {
		Field(field).SetValue(controller, value);
	}

	static GameObject Named (string prefix) {
		// Clones are named source name + "(Clone)", so "tile" matches "tile3(Clone)". Returns null
		// when nothing matches, which the implicit bool conversion turns into false.
		return PlayerLoop.scene.Find(g => g.name.StartsWith(prefix));
	}

	// Runs one command, then one frame (run N: N frames), and tells what a player would see.
	public string Do (string line) {
		// A blank line leaves no words, so the switch gets "" and falls to Usage.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		int frames = 1;
		// one and two also check the word count, so "touch", "touch a" and "touch 1 2" all reach
		// the default and return Usage.
		bool one = w.Length == 2 && float.TryParse(w[1], out x);
		bool two = w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y);
		switch (w.Length == 0 ? "" : w[0]) {
			case "play":		Click(controller.StartGame); break;
			case "controls":	Click(controller.LoadControlsPage); break;
			case "credits":		Click(controller.LoadCreditsPage); break;
			case "home":		Click(controller.LoadHomeScreen); break;
			case "sound":		Click(controller.ToggleSoundButton); break;
			case "flip":		Click(controller.ToggleFlipButton); break;
			case "restart":		Click(controller.RestartGame); break;
			// Only x matters; y is mid-screen. This replaces any earlier touch, and it stays held
			// over every later frame until lift.
			case "touch" when one:	Input.touches = new() { new Touch { position = new Vector2(x, Screen.height / 2f) } }; break;
			case "lift":		Input.touches.Clear(); break;
			case "cart" when one:
				cart.transform.position = new Vector3(x, cart.transform.position.y, 0);
				stick.transform.position = new Vector3(x, stick.transform.position.y, 0);
				break;
			// Read back wrapped into 0..360: tilt -3 reads as 357.
			case "tilt" when one:	stick.transform.eulerAngles = new Vector3(0, 0, x); break;
			// Both prefixes must match a scene object. The second word is the target: "hit stick
			// spikel" reports the stick into the spikes' scripts.
			case "hit" when w.Length == 3 && Named(w[1]) && Named(w[2]):
				PlayerLoop.Collide(Named(w[2]), Named(w[1]), false);
				break;
			case "ground" when one:	grounded = x != 0; break;
			case "screen" when two:
				Screen.width = (int) x;
				Screen.height = (int) y;
				break;
			// run 0 runs no frame but still returns State; a negative count falls to Usage.
			case "run" when one && x >= 0:	frames = (int) x; break;
			default:			return Usage;
		}
		// The contact is reported before Frame, so the wheel's handler sees ground before that
		// frame's Updates; with no tile in the scene nothing is reported.
		for (int i = 0; i < frames; i++) {
			GameObject ground = Named("tile");
			if (grounded && ground)
				PlayerLoop.Collide(wheel, ground, true);
			PlayerLoop.Frame();
		}
		return State();
	}

	// The game's buttons each play the click sound too.
	void Click (Action button) {
		controller.PlayButtonSound();
		button();
	}

	public string State () {
		MainGameController c = controller;
		stickMovement m = c.stickmovementscript;
		Vector2 f = stick.GetComponent<Rigidbody2D>().force;
		Vector3 p = camera.transform.position;
		// Lists every screen whose canvas is enabled, in screens order.
		string shown = string.Join(",", screens.Where(s => ((Canvas) Field(s + "Canvas").GetValue(c)).enabled));
		string playing = string.Join(",", PlayerLoop.scene.Where(g => g.GetComponent<AudioSource>()?.isPlaying == true).Select(g => g.name));
		return $"screen: {shown} | {score.text} | {c.highscore.text} | end score: {c.displayscore.text}\n"
			+ $"motor: {cart.GetComponent<WheelJoint2D>().motor.motorSpeed} | stick: {(stick ? "" : "broken, ")}mode {m.mode}, reverse {m.reverseControl}, force ({f.x:F2}, {f.y:F2})\n"
			+ $"icons: {c.soundimage.sprite?.name}, {c.flipimage.sprite?.name} | {c.leftcontrol.text} | {c.rightcontrol.text} | listener {camera.GetComponent<AudioListener>().enabled}, volume {AudioListener.volume}\n"
			+ $"playing: {playing} | tiles: {PlayerLoop.scene.Count(g => g.name.StartsWith("tile"))} | camera ({p.x:F2}, {p.y:F2}), aspect {camera.aspect:F2}";
	}
}
