// What the game does, through the example's scene and the stand-in's frame loop, then the rules
// they rest on. One class, so the tests run one at a time over the stand-in's static state.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every test.
/// </summary>
public class GameTests {
	Game	game;

	public GameTests () {
		PlayerPrefs.ints.Clear();
		Input.touches.Clear();
		Input.keys.Clear();
		Screen.width = 1920;
		Screen.height = 1080;
		Screen.orientation = ScreenOrientation.Portrait;
		AudioListener.volume = 1;
		game = new Game();
	}

	MainGameController Controller => game.controller;
	stickMovement Stick => Controller.stickmovementscript;
	Vector2 Force => game.stick.GetComponent<Rigidbody2D>().force;
	float Motor => game.cart.GetComponent<WheelJoint2D>().motor.motorSpeed;
	/// <summary>
	/// Unlike Game.Named, this returns every match in scene order.
	/// </summary>
	GameObject[] Named (string prefix) => PlayerLoop.scene.Where(g => g.name.StartsWith(prefix)).ToArray();

	/// <summary>
	/// Each accepted command has also run its frames before the next one.
	/// </summary>
	void Do (params string[] commands) {
		foreach (string c in commands)
			Assert.NotEqual(Game.Usage, game.Do(c));
	}

	[Fact]
	public void StartAppliesStoredSettingsAndShowsHome () {
		// Stored before a second Game is built, so the scripts' Start reads them; building it
		// destroys the first scene.
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("ControlDirection", 1);
		PlayerPrefs.SetInt("highScore", 7);
		game = new Game();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Stick.reverseControl);
		Assert.All(game.cart.GetComponents<WheelJoint2D>(), j => Assert.Equal(0f, j.motor.motorSpeed));
		Assert.Equal(2, Stick.mode);
		Assert.StartsWith("screen: homescreen |", game.State());
		Assert.Equal("Best Score : 7", Controller.highscore.text);
	}

	[Fact]
	public void EachScreenShowsItsCameraAndCanvasAlone () {
		// The Sound value is set after startup, and the test expects the mute icon once the
		// controls page opens.
		PlayerPrefs.SetInt("Sound", 1);
		Do("controls");
		Assert.Equal("mute", Controller.soundimage.sprite.name);
		foreach (string screen in new[] { "controls", "credits", "home" }) {
			Do(screen);
			// After each page change exactly one camera and one canvas in the scene are enabled.
			Assert.Single(PlayerLoop.scene, g => g.GetComponent<Camera>()?.enabled == true);
			Assert.Single(PlayerLoop.scene, g => g.GetComponent<Canvas>()?.enabled == true);
		}
		Assert.True(Controller.creditsCamera.enabled == false && Controller.homescreenCamera.enabled && Controller.homescreenCanvas.enabled);
	}

	[Fact]
	public void SoundButtonTogglesAndKeepsTheSetting () {
		Do("sound");
		Assert.Equal("mute", Controller.soundimage.sprite.name);
		Assert.False(game.camera.GetComponent<AudioListener>().enabled);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Do("sound");
		Assert.Equal("sound", Controller.soundimage.sprite.name);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void FlipButtonSwapsPullAndPush () {
		Do("flip");
		Assert.Equal("push", Controller.flipimage.sprite.name);
		Assert.Equal("Touch Left to push the stick rightwards", Controller.leftcontrol.text);
		Assert.Equal("Touch Right to push the stick leftwards", Controller.rightcontrol.text);
		Assert.True(Stick.reverseControl);
		Assert.Equal(1, PlayerPrefs.GetInt("ControlDirection"));
		Do("flip");
		Assert.Equal("Touch Left to pull the stick leftwards", Controller.leftcontrol.text);
		Assert.False(Stick.reverseControl);
	}

	[Fact]
	public void ButtonsPlayTheClickSound () {
		Do("credits");
		Assert.True(Controller.buttonsound.isPlaying);
	}

	[Fact]
	public void PlayShowsTheGameAndStartsTheMotors () {
		Do("play");
		Assert.StartsWith("screen: ingame |", game.State());
		Assert.All(game.cart.GetComponents<WheelJoint2D>(), j => Assert.Equal(-200f, j.motor.motorSpeed));
	}

	[Fact]
	public void ScoreIsTheDistanceOnceCameraPassesZero () {
		// At cart -6 the camera is at x -1, and the test expects no score and mode 2. At cart 3
		// the camera is at x 8, and it expects "SCORE : 8" and mode 1.
		Do("cart -6");
		Assert.Equal(2, Stick.mode);
		Assert.Equal("", game.score.text);
		Do("cart 3");
		Assert.Equal("SCORE : 8", game.score.text);
		Assert.Equal(1, Stick.mode);
	}

	[Fact]
	public void MotorsSpeedUpWithScoreUntilMaxSpeed () {
		// The expected speeds equal the initial -200 minus the score: a score of 8 gives -208, and
		// cart 250 puts the camera at 255, giving -455. Cart 300 leaves the speed at -455.
		Do("play", "cart 3", "run 1");
		Assert.Equal(-208f, Motor);
		Do("cart 250", "run 1");
		Assert.Equal(-455f, Motor);
		Do("cart 300", "run 1");
		Assert.Equal(-455f, Motor);
	}

	[Fact]
	public void CameraFollowsTheCartAtItsOffset () {
		// Cart x 3 plus offset 5 gives 8, and cart y 0 plus 2 gives 2.
		Do("cart 3");
		Assert.Equal(8f, game.camera.transform.position.x);
		Assert.Equal(2f, game.camera.transform.position.y);
	}

	[Fact]
	public void CameraAspectFollowsTheScreen () {
		Do("screen 800 600");
		Assert.Equal(800f / 600f, game.camera.aspect);
	}

	[Fact]
	public void TouchesPushTheStickHarderTheLongerTheyAreHeld () {
		// x 100 is on the left half of the 1920-wide screen. The expected first push is -1.5, it
		// is expected to grow over 50 held frames, and lift is expected to zero it.
		Do("cart 3", "touch 100");
		Assert.Equal(-1.5f, Force.x, 3);
		Do("run 50");
		Assert.True(Force.x < -1.5f);
		Do("lift");
		Assert.Equal(0f, Force.x);
		Assert.Equal(0f, Force.y);
		Do("tilt 60", "touch 1500");
		// At a tilt of 60 degrees the expected force lies along the stick: 1.5 times the cosine
		// and the sine of 3.14 / 3 radians.
		Assert.Equal(1.5f * Mathf.Cos(3.14f / 3), Force.x, 3);
		Assert.Equal(1.5f * Mathf.Sin(3.14f / 3), Force.y, 3);
	}

	[Fact]
	public void KeysSteerInModeZero () {
		Stick.mode = 0;
		Input.keys.Add("left");
		Do("run 1");
		Assert.Equal(-1.5f, Force.x, 3);
		Stick.reverseControl = true;
		Do("run 1");
		Assert.True(Force.x > 0);
	}

	[Theory]
	[InlineData(false, 100, -1)]
	[InlineData(false, 1500, 1)]
	[InlineData(true, 100, 1)]
	[InlineData(true, 1500, -1)]
	public void TouchSidePullsOrPushes (bool push, int x, int sign) {
		if (push)
			Do("flip");
		Do("cart 3", "touch " + x);
		Assert.Equal(sign, System.Math.Sign(Force.x));
	}

	[Theory]
	[InlineData(30, false, true)]
	[InlineData(100, true, false)]
	[InlineData(-3, false, false)]
	public void ModeTwoBalancesByAngleBand (int degrees, bool left, bool right) {
		Do("tilt " + degrees);
		Assert.Equal(left, Stick.inputLeft);
		Assert.Equal(right, Stick.inputRight);
	}

	[Fact]
	public void TilesSpawnAheadWithTheirGrassAtHeightsByType () {
		// Ten frames are expected to give exactly five tiles; after the cart jumps to x 100, the
		// last tile is expected to lie more than 15 past the camera.
		Do("run 10");
		Assert.Equal(5, Named("tile").Length);
		Do("cart 100", "run 20");
		GameObject[] tiles = Named("tile");
		Assert.True(tiles.Length > 15);
		Assert.True(tiles.Last().transform.position.x > game.camera.transform.position.x + 15);
		float[] rise = { 0, 1.3023614f, 2.7f, 0, 0 }, drop = { 0, 0, 0, 1.3023614f, 2.7f };
		for (int i = 0; i < tiles.Length; i++) {
			// A clone is named like "tile3(Clone)", so character 4 is the tile type; the grass
			// number before "(" divided by 3 is expected to equal that type.
			int type = tiles[i].name[4] - '0';
			GameObject grass = Named("grass").Single(g => g.transform.parent == tiles[i].transform);
			Assert.Equal(type, int.Parse(grass.name[5..grass.name.IndexOf('(')]) / 3);
			Assert.Equal(tiles[i].transform.position.y + (type == 4 ? 0.2f : 0), grass.transform.position.y, 3);
			if (i > 0) {
				int before = tiles[i - 1].name[4] - '0';
				Assert.Equal(7.5f, tiles[i].transform.position.x - tiles[i - 1].transform.position.x, 3);
				// Tiles are expected 7.5 apart, each at the previous tile's height plus that
				// tile's rise minus its own drop.
				Assert.Equal(tiles[i - 1].transform.position.y + rise[before] - drop[type], tiles[i].transform.position.y, 3);
			}
		}
	}

	[Fact]
	public void DestroyerRemovesATileWithItsGrass () {
		Do("run 5");
		int count = Named("tile").Length;
		// The first tile is reported into the destroyer; destroying it also destroys its grass
		// child.
		Do("hit tile destroyer");
		Assert.Equal(count - 1, Named("tile").Length);
		Assert.Equal(count - 1, Named("grass").Length);
	}

	[Fact]
	public void StickOnTheSpikesEndsTheGame () {
		// cart 3 gives a score of 8, which the end screen, the stored best and the break positions
		// are checked against.
		Do("play", "cart 3", "hit stick spikel");
		Assert.False(game.stick);
		Assert.Equal(0f, Motor);
		Assert.Equal(4.5f, Named("stickPart1")[0].transform.position.x);
		Assert.Equal(1.5f, Named("stickPart2")[0].transform.position.x);
		Assert.True(GameObject.Find("spikel").GetComponent<AudioSource>().isPlaying);
		Assert.StartsWith("screen: endgame |", game.State());
		Assert.Equal("8", Controller.displayscore.text);
		Assert.False(Controller.endgameCanvas.GetComponent<Animator>().GetBool("isHidden"));
		Assert.Equal(8, PlayerPrefs.GetInt("highScore"));
		// The motor is expected to stay stopped through later frames.
		Do("run 5");
		Assert.Equal(0f, Motor);
	}

	[Fact]
	public void BestScoreIsStoredOnlyWhenBeaten () {
		// The stored 20 beats the run's 8, so it is expected to stay.
		PlayerPrefs.SetInt("highScore", 20);
		Do("play", "cart 3", "hit stick spikel");
		Assert.Equal(20, PlayerPrefs.GetInt("highScore"));
	}

	[Fact]
	public void OnlyTheStickBreaksOnTheSpikes () {
		// One frame runs first so that a tile exists to hit the spikes.
		Do("play", "run 1", "hit tile spikel");
		Assert.True(game.stick);
		Assert.Equal(-200f, Motor);
		Assert.StartsWith("screen: ingame |", game.State());
	}

	[Fact]
	public void RollingSoundPlaysWhileDrivingOnTheGround () {
		AudioSource rolling = game.wheel.GetComponent<AudioSource>();
		Do("ground 1");
		Assert.False(rolling.isPlaying);
		// Before play, and again after six frames off the ground, the rolling sound is expected to
		// be silent; breaking the stick is expected to silence it too.
		Do("ground 0", "play", "run 6");
		Assert.False(rolling.isPlaying);
		Do("ground 1");
		Assert.True(rolling.isPlaying);
		Do("ground 0", "run 6");
		Assert.False(rolling.isPlaying);
		Do("ground 1", "hit stick spikel");
		Assert.False(rolling.isPlaying);
	}

	[Fact]
	public void RestartBuildsTheSceneAgainKeepingTheBest () {
		// Restart is expected to rebuild the scene with a new stick and stopped motors, while the
		// best score of 8 survives in PlayerPrefs.
		Do("play", "cart 3", "hit stick spikel", "restart");
		Assert.StartsWith("screen: homescreen |", game.State());
		Assert.Equal("Best Score : 8", Controller.highscore.text);
		Assert.True(game.stick);
		Assert.Equal(2, Stick.mode);
		Assert.Equal(0f, Motor);
	}
}
