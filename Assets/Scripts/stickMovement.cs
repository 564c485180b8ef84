using UnityEngine;

[System.Serializable]
public class stickMovement : MonoBehaviour {

	
	public float Fx = -5;
	public float Fy;
	
	//These values are rough estimates and can be changed as desired
	//value of a at the first frame at which the rod(stick) is tilted
	// at rest/ start of movement(both sides)
	public float ax = 1.5f;
	
	//Rate of increase of a with time(frames), in magnitude
	public float bx = 0.02f;
	
	//Similar parameters for y
	public float ay = 1.5f;
	public float by = 0.02f;
	
	public float FxMax = 5f;
	public float FyMax = 5f;
	public float positionX;
	public float positionY;
	
	//for different modes of motion
	public int mode = 1;
	
	//stick is the rod object	
	public Transform stick;
	
	//signed number of frames the current direction has been held
	public int tcount; 
	//angle of the rod with the horizontal
	public float angle;
	
	public bool inputRight;
	
	public bool inputLeft;
	
	public Rigidbody player;
	
	//to detect both the touches the device accepts
	public Vector2 touchPosition1;
	public Vector2 touchPosition2;
	
	//size of screen
	public float screenSizeX = Screen.width;
	public float screenSizeY = Screen.height;
	
	public Touch touch;
	
	public bool reverseControl;
	
	void Start () {
		screenSizeX = 	Screen.width;
		screenSizeY =	Screen.height;
	}
	void Update () {
		// Converts degrees to radians, using 3.14 for pi. Unity gives eulerAngles.z in 0..360, so
		// angle runs from about 0 to 6.28.
		angle		=	3.14f * stick.eulerAngles.z/180;
		
		
		int	numberOfFingers	=	Input.touchCount;
		int i;
		//loop over number of fingers/ touches
		if(numberOfFingers>0) {
            for (i = 0; i < numberOfFingers; i++)
			{
				touch=Input.GetTouch(i);
				if(i==0) touchPosition1	=	touch.position;
				if(i==1) touchPosition2	=	touch.position;
			}
		}
		
		//mode for playing game on PC
		if(mode == 0) {
		 	if(Input.GetKey("right")) {
				// XOR with reverseControl swaps the two directions when the controls are flipped.
				inputRight	=	true ^ reverseControl;
				inputLeft	=	false ^ reverseControl;
			}
			else if(Input.GetKey("left")) {
				inputRight	=	false ^ reverseControl;
				inputLeft	=	true ^ reverseControl;
			}
			else {
				inputLeft	=	false;
				inputRight	=	false;
			}
		}
		//checking for mode : touch input on mobile
		if(mode == 1) {
			if(Input.touchCount>0)
            {
            	touch	=	Input.GetTouch(0);
            	// Uses only the first touch; a touch exactly on the middle line changes nothing,
            	// so the previous input stays.
            	if(touch.position.x < screenSizeX/2f)
               	{
	            	inputLeft	=	true ^ reverseControl;
	               	inputRight	=	false ^ reverseControl;
               	}
	            else if(touch.position.x > screenSizeX/2f)
               	{
	            	inputLeft	=	false ^ reverseControl;
	                inputRight	=	true ^ reverseControl;
               	}
			}
			else {
				inputRight 	= 	false;
				inputLeft	=	false;
			}
		}
		//checking for mode : automatic balancing by angle
		if(mode == 2) {
			// Up to about 80 degrees of tilt pushes right; up to about 355 degrees pushes left;
			// the last few degrees before 360 apply no force.
			if(angle >= 0 && angle < 1.4)
            {
				inputLeft	=	false;
               	inputRight	=	true;
            }
			else if(angle < 6.2)
            {
            	inputLeft	=	true;
               	inputRight	=	false;
            }
			else {
				inputLeft	=	false;
				inputRight	=	false;
			}
		}
		//Here ax,bx,ay,by values are rough,, and can be changed as desired
		if( inputRight == true) {
		
			//if character is in left direction, he will be accelerated rightward on press of right button
			if(tcount < 0)
				tcount =	0; 
			//FxMax signifies the maximum force supplied in x-axis
			if( Fx < FxMax  ) {
				// The force grows with how long the key is held. For example, with tcount 50 and
				// deltaTime 0.02: 1.5 + 0.02*50*0.02 = 1.52, then it is scaled by cos(angle).
				Fx	=	(ax + (bx*tcount*Time.deltaTime))*(Mathf.Cos(angle));
				Fy	=	(ay + (by*tcount*Time.deltaTime))*(Mathf.Sin(angle));
			}	
			tcount++;
		}
		else if( inputLeft == true) {
		
			//if character is in right direction, he will be accelerated leftward on press of left button
			if(tcount > 0)	
				tcount =	0;
			//FxMax signifies the maximum force supplied in x-axis
			if( -1*Fx < FxMax) {
				// tcount is negative here, so subtracting bx*tcount makes the magnitude grow the
				// same way it does for the right direction.
				Fx	=	-1*(ax - (bx*tcount*Time.deltaTime))*(Mathf.Cos(angle));
				Fy	=	-1*(ay - (by*tcount*Time.deltaTime))*(Mathf.Sin(angle));
			}
			tcount--;
		}
		else {
			Fx	=	0;
			Fy	=	0;
		}
					
		rigidbody2D.AddForce(new Vector2(Fx, Fy));
		
		
	}
}
