// Stand-in for the Unity engine: values and static services the game's scripts call. The host
// sets the input, the screen and the level loader.
using System.Collections.Generic;

namespace UnityEngine {

public struct Vector2 {
	public	float	x, y;

	public Vector2 (float x, float y) {
		this.x = x;
		this.y = y;
	}
}

public struct Vector3 {
	public	float	x, y, z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 operator + (Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}
}

// Kept as Euler angles in degrees: nothing here composes rotations.
public struct Quaternion {
	internal	Vector3	euler;
	public	static	Quaternion	identity;
}

public struct Touch {
	public	Vector2	position;
}

public static class Input {
	public	static	List<Touch>		touches	=	new List<Touch>();
	public	static	HashSet<string>	keys	=	new HashSet<string>();

	public static int touchCount { get { return touches.Count; } }

	public static Touch GetTouch (int i) {
		return touches[i];
	}

	public static bool GetKey (string name) {
		return keys.Contains(name);
	}
}

public enum ScreenOrientation { Portrait, LandscapeLeft }

public static class Screen {
	public	static	int		width	=	1920;
	public	static	int		height	=	1080;
	public	static	ScreenOrientation	orientation;
}

public static class Time {
	public	static	float	deltaTime	=	0.02f;
}

public static class Mathf {
	public static float Sin (float a) { return (float) System.Math.Sin(a); }
	public static float Cos (float a) { return (float) System.Math.Cos(a); }
}

public static class Random {
	static	System.Random	random	=	new System.Random();

	// max is excluded.
	public static int Range (int min, int max) {
		return random.Next(min, max);
	}
}

public static class PlayerPrefs {
	// Kept for the process's life.
	public	static	Dictionary<string, int>	ints	=	new Dictionary<string, int>();

	public static int GetInt (string key) {
		return ints.GetValueOrDefault(key);
	}

	public static void SetInt (string key, int value) {
		ints[key] = value;
	}
}

public static class Application {
	public	static	int	loadedLevel;
	// Builds level i's scene; the host registers it.
	public	static	System.Action<int>	loader;

	public static void LoadLevel (int i) {
		foreach (GameObject g in PlayerLoop.scene.ToArray())
			Object.Destroy(g);
		loadedLevel = i;
		loader(i);
	}
}
}
