using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ScoreUpdater : MonoBehaviour {

	public	GameObject		maincontroller;
	public	MainGameController gamecontroller;
	public	Camera			cam;
	public	GameObject		stick;
	public	stickMovement	stickmovementscript;
	
	void Start ()
	{
		gamecontroller		=	maincontroller.GetComponent<MainGameController>();
		stickmovementscript	=	stick.GetComponent<stickMovement>();
	}
	
	void Update ()
	{
		// Score comes from camera x, which follows the cart, so it counts distance travelled; cast
		// to int it truncates.
		Text	displayscore	=	this.GetComponent<Text>();
		// Crossing x = 0 hands the stick over from auto-balance to touch control.
		if(cam.transform.position.x >= 0)
			stickmovementscript.mode	=	1;
		// Once the stick is gone the score stays as EndGame left it, so the motors stay stopped.
		if(cam.transform.position.x >= 0 && stickDestroyer.doesStickExist) {
			gamecontroller.score	=	(int)(cam.transform.position.x);
			displayscore.text		=	"SCORE : " + gamecontroller.score.ToString();
		}
	}
}
