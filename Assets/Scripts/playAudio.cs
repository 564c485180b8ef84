/*
 * Plays this object's audio while contact persists. OnCollisionStay2D flips current on each
 * contact step, and Update counts the frames that pass with no flip. Sound runs while that count
 * stays at or below timeDiffAllowed, the stick exists and the motor speed is negative.
 */
using UnityEngine;

[System.Serializable]
public class playAudio : MonoBehaviour {

	public	int	timeDiffAllowed;
	public	int	timeDiff				=	0;
	public	int	frameCount				=	0;
	public	bool isColliding			=	true;
	public	bool last					=	true;
	public	bool current				=	true;
	
	public stickDestroyer	stickDestroyerInstance;
	
	public GameObject		cart;
	
	public	WheelJoint2D	wheelJoint;
	
	void Start () {
		isColliding	=	true;
		last		=	true;
		current		=	true;
		stickDestroyerInstance	=	GameObject.Find ("spikel").GetComponent<stickDestroyer>();
	}
	
	void OnCollisionStay2D (Collision2D coll) {
		current	=	!current;
	}
	void Update () {
		if (current != last)
			isColliding	=	true;
		else
			isColliding	=	false;
		last	=	current;
		if (isColliding == false)
			frameCount++;
		else
			frameCount = 0;
		
		wheelJoint	=	cart.GetComponent<WheelJoint2D>();
		if (frameCount <= timeDiffAllowed && stickDestroyer.doesStickExist && wheelJoint.motor.motorSpeed < 0) {
			if(audio.isPlaying == false)
				audio.Play();
		}
		else
			audio.Stop();
	}
}
