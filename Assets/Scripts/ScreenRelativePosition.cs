using UnityEngine;

public class ScreenRelativePosition : MonoBehaviour
{
	void Start () {
		// The float cast avoids integer division; 1920x1080 gives 1.777 instead of 1.
		Camera.main.aspect = (float)Screen.width / Screen.height;
	}
	
	void Update () {
		Camera.main.aspect = (float)Screen.width / Screen.height;
	}
}
