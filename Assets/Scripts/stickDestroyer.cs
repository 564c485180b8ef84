/*
 * Ends the round when a "stick"-tagged collider hits this object. It stops the cart's motors,
 * spawns two stick pieces 1.5 units to either side, plays its sound, destroys the stick, clears
 * the shared flag and calls EndGame.
 */
using UnityEngine;

[System.Serializable]
public class stickDestroyer : MonoBehaviour {

	public GameObject	stickPart1;
	public GameObject	stickPart2;
	public GameObject	stick;
	
	public	MainGameController	gameController;
	
	public	GameObject	cart;
	
	[System.NonSerialized]
	static public bool	doesStickExist	=	true;
	
	void Start () {
		// The static flag survives scene reloads, so each load sets it back to true.
		doesStickExist	=	true;
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		//This makes sure that the car stops when the stick breaks
		if (stick && coll.collider.gameObject.tag.Equals("stick")) {
			WheelJoint2D[]	wheelJoints	=	cart.GetComponents<WheelJoint2D>();
			foreach (WheelJoint2D wj in wheelJoints) {
				JointMotor2D motor = wj.motor;
				motor.motorSpeed = 0;
				wj.motor = motor;
			}			
			
			Instantiate(stickPart1, stick.transform.position + new Vector3(1.5F, 0, 0), stick.transform.rotation);
			Instantiate(stickPart2, stick.transform.position + new Vector3(-1.5F, 0, 0), stick.transform.rotation);
		}
		if (stick && coll.collider.gameObject.tag.Equals("stick")) {
			audio.Play ();
			
			Destroy(stick);
			
			doesStickExist	=	false;
			
			gameController	=	GameObject.Find("GameController").GetComponent<MainGameController>();
			gameController.EndGame();
			
		}
	}
}
