using UnityEngine;

public class ScreenRelativePosition : MonoBehaviour
{
	void Start () {
		Camera camera = Camera.main;
		// Float casts avoid integer division; 1920x1080 gives 1.777 instead of 1.
		camera.aspect = (float)Screen.width / (float)Screen.height;
	}
	
	void Update () {
		Camera camera = Camera.main;
		camera.aspect = (float)Screen.width / (float)Screen.height;
	}
}
