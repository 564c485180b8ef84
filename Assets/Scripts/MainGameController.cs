/*
 * Runs the menu and round flow. Each Load, Start and End method chooses which camera and canvas
 * pair is shown. Start, StartGame and EndGame drive the cart's wheel motors, and Update ramps
 * their speed from the score. Sound and control-direction choices are stored in the PlayerPrefs
 * keys "Sound" and "ControlDirection". Each Toggle method flips its key and saves it, while each
 * Handle method only reapplies the saved value. RestartGame reloads the scene so Start runs again.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MainGameController : MonoBehaviour {
	
	public	int		mode;
	public	bool	doesStickExist	=	false;
	public	int		score;
	public	Text	displayscore;
	public	Text	highscore;
	
	public	Image	soundimage;
	public	Sprite	sound;
	public	Sprite	mute;
	
	public	Image	flipimage;
	public	Sprite	pull;
	public	Sprite	push;
	
	public	Text	leftcontrol;
	public	Text	rightcontrol;
	
	public	AudioSource	buttonsound;
	
	public	Canvas	homescreenCanvas;
	public	Canvas	creditsCanvas;
	public	Canvas	controlsscreenCanvas;
	public	Canvas	ingameCanvas;
	public	Canvas	endgameCanvas;
	
	
	public	Camera	homescreenCamera;
	public	Camera	creditsCamera;
	public	Camera	controlsscreenCamera;
	public	Camera	ingameCamera;
	public	Camera	endgameCamera;
	
	public	GameObject	cart;
	public	GameObject	stick;
	
	public	stickMovement	stickmovementscript;
	
	public	Animator		endgameAnimator;
	
	public	WheelJoint2D[]	wheelJoints;
	
	public	AudioListener	audiolistener;
	
	public	int			initialSpeed;
	public	int			maxSpeed;
	
	public	int			maxScore;
	
	public		bool	audioStatus;
	
	void Start () {	
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		// Both references are fetched before the Handle calls, because those calls write through
		// the listener and the stick script.
		stickmovementscript	=	stick.GetComponent<stickMovement>();
		audiolistener		=	Camera.main.GetComponent<AudioListener>();
		
		this.HandleSoundButton ();	
		this.HandleFlipButton ();
		wheelJoints	=	cart.GetComponents<WheelJoint2D>();
		foreach (WheelJoint2D wj in wheelJoints) {
			JointMotor2D motor = wj.motor;
			motor.motorSpeed = 0;
			wj.motor = motor;
		}
		// Motors are zeroed and mode 2 makes the stick balance itself by angle, so the home screen
		// shows a still cart with a self-righting stick.
		stickmovementscript.mode	=	2;
		this.LoadHomeScreen ();	
		score			=	0;
		endgameAnimator	=	endgameCanvas.GetComponent<Animator>();
	}
	
	void Update () {
		
		// The ramp runs only while the score is positive, and checks the current speed before the
		// new one is set. With initialSpeed -200 and maxSpeed -400, a score of 50 sets the speed
		// to -250. Once a write reaches -400 or lower, the check fails and the speed holds,
		// possibly just past maxSpeed.
		if (score > 0) {
			foreach (WheelJoint2D wj in wheelJoints) {
				if (wj.motor.motorSpeed > maxSpeed) {
					JointMotor2D motor = wj.motor;
					motor.motorSpeed	=	initialSpeed - score;
					wj.motor = motor;
				}
			}	
		}			
	}
	
	public	void	PlayButtonSound () {
		buttonsound.Play();
	}
	
	public	void	LoadCreditsPage ()	{
		homescreenCamera.enabled = false;
		homescreenCanvas.enabled = false;
		
		creditsCamera.enabled	=	true;
		creditsCanvas.enabled	=	true;
		
		controlsscreenCamera.enabled = false;
		controlsscreenCanvas.enabled = false;
		
		ingameCamera.enabled = false;
		ingameCanvas.enabled = false;
			
		endgameCamera.enabled =	false;
		endgameCanvas.enabled =	false;	
	}
	
	
	public	void	ToggleSoundButton ()	{
		// A missing "Sound" key reads as 0, so sound starts on. A value other than 0 or 1 changes
		// nothing. Both this listener and the global volume are set.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			PlayerPrefs.SetInt ("Sound", 1);
			soundimage.sprite = mute;
			audiolistener.enabled = false;
			AudioListener.volume = 0f;
		}	
		else if (PlayerPrefs.GetInt ("Sound") == 1) {
			PlayerPrefs.SetInt ("Sound", 0);
			soundimage.sprite = sound;
			audiolistener.enabled = true;
			AudioListener.volume = 1f;
		}		
	}

	/// <summary>
	/// Reapplies the saved sound state without changing it; this runs at startup and when the
	/// controls page opens.
	/// </summary>
	public	void	HandleSoundButton ()	{
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			soundimage.sprite = sound;
			audiolistener.enabled = true;
			AudioListener.volume = 1f;
		}	
		else if (PlayerPrefs.GetInt ("Sound") == 1) {
			soundimage.sprite = mute;
			audiolistener.enabled = false;
			AudioListener.volume = 0f;
		}			
	}	
	
	public	void	ToggleFlipButton ()	{
		// Value 1 means push. In that case reverseControl makes the stick script swap left and
		// right input.
		if (PlayerPrefs.GetInt ("ControlDirection") == 0) {
			PlayerPrefs.SetInt ("ControlDirection", 1);
			flipimage.sprite = push;
			leftcontrol.text = "Touch Left to push the stick rightwards";
			rightcontrol.text = "Touch Right to push the stick leftwards";
			stickmovementscript.reverseControl = true;
		}	
		else if (PlayerPrefs.GetInt ("ControlDirection") == 1) {
			PlayerPrefs.SetInt ("ControlDirection", 0);
			flipimage.sprite = pull;
			leftcontrol.text = "Touch Left to pull the stick leftwards";
			rightcontrol.text = "Touch Right to pull the stick rightwards";
			stickmovementscript.reverseControl = false;
		}		
	}

	/// <summary>
	/// Same branches as ToggleFlipButton but without saving, so the labels and the stick script
	/// match the stored choice.
	/// </summary>
	public	void	HandleFlipButton ()	{
		if (PlayerPrefs.GetInt ("ControlDirection") == 0) {
			flipimage.sprite = pull;
			leftcontrol.text = "Touch Left to pull the stick leftwards";
			rightcontrol.text = "Touch Right to pull the stick rightwards";
			stickmovementscript.reverseControl = false;
		}	
		else if (PlayerPrefs.GetInt ("ControlDirection") == 1) {
			flipimage.sprite = push;
			leftcontrol.text = "Touch Left to push the stick rightwards";
			rightcontrol.text = "Touch Right to push the stick leftwards";
			stickmovementscript.reverseControl = true;
		}
	}		
	
	public	void	LoadControlsPage ()	{
		homescreenCamera.enabled = false;
		homescreenCanvas.enabled = false;
		
		creditsCamera.enabled	=	false;
		creditsCanvas.enabled	=	false;
		
		controlsscreenCamera.enabled = true;
		controlsscreenCanvas.enabled = true;
		
		ingameCamera.enabled = false;
		ingameCanvas.enabled = false;
			
		endgameCamera.enabled =	false;
		endgameCanvas.enabled =	false;
		
		this.HandleSoundButton ();	
		this.HandleFlipButton ();
	}
	
	public	void	LoadHomeScreen()	{
		homescreenCamera.enabled = true;
		
		homescreenCamera.enabled = false;
		homescreenCamera.enabled = true;
		
		homescreenCanvas.enabled = true;
		
		// A missing "highScore" key reads as 0.
		highscore.text	=	"Best Score : " + PlayerPrefs.GetInt("highScore").ToString();

		creditsCamera.enabled	=	false;
		creditsCanvas.enabled	=	false;

		controlsscreenCamera.enabled = false;
		controlsscreenCanvas.enabled = false;
		
		ingameCamera.enabled = false;
		ingameCanvas.enabled = false;
			
		endgameCamera.enabled =	false;
		endgameCanvas.enabled =	false;
	}
	
	public	void	StartGame() {
		homescreenCamera.enabled = false;
		homescreenCanvas.enabled = false;
		
		creditsCamera.enabled	=	false;
		creditsCanvas.enabled	=	false;
		
		controlsscreenCamera.enabled = false;
		controlsscreenCanvas.enabled = false;
		
		ingameCamera.enabled = true;
		ingameCanvas.enabled = true;
			
		endgameCamera.enabled =	false;
		endgameCanvas.enabled =	false;
		
		// Motors start at initialSpeed here; from then on Update lowers them as the score grows.
		foreach (WheelJoint2D wj in wheelJoints) {
			JointMotor2D motor = wj.motor;
			motor.motorSpeed = initialSpeed;
			wj.motor = motor;
		}	
	
	}
	
	public	void	EndGame(){
		
		// The best score is saved before maxScore reads it back, so maxScore includes this round.
		if(score > PlayerPrefs.GetInt("highScore"))
			PlayerPrefs.SetInt("highScore",score);
		maxScore	=	PlayerPrefs.GetInt("highScore");

		ingameCamera.enabled =	false;
		endgameCamera.enabled =	true;
		
		ingameCanvas.enabled =	false;
		endgameCanvas.enabled =	true;
		
		endgameAnimator.SetBool("isHidden",false);
		
		displayscore.text	=	score.ToString();
		// Clearing the score stops Update's ramp. The stick's collision handler has already zeroed
		// the motors before it calls this method.
		score	=	0;
		initialSpeed	=	0;
	}
	
	public	void	RestartGame () {
		// Reloading rebuilds every scene object, so Start resets the screens and motors, and
		// initialSpeed returns to its serialized value.
		Application.LoadLevel(Application.loadedLevel);
	}	
}
