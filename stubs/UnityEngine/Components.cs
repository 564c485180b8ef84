// Stand-in for the Unity engine: the components the game's scripts call. No physics, rendering or
// sound output: each keeps what it was told, for the host to read.
using System.Collections.Generic;

namespace UnityEngine {

public class Camera : Behaviour {
	public	float	aspect;

	public static Camera main {
		get { GameObject g = PlayerLoop.scene.Find(o => o.tag == "MainCamera"); return g ? g.GetComponent<Camera>() : null; }
	}
}

public class Canvas : Behaviour {
}

public class AudioListener : Behaviour {
	public	static	float	volume	=	1f;
}

public class AudioSource : Behaviour {
	// The clip's length in seconds; 0 plays until stopped.
	public	float	length;
	public	bool	isPlaying;
	float	time;

	public void Play () {
		isPlaying = true;
		time = 0;
	}

	public void Stop () {
		isPlaying = false;
	}

	internal void Tick () {
		time += Time.deltaTime;
		if (length > 0 && time >= length)
			isPlaying = false;
	}
}

public class Animator : Behaviour {
	Dictionary<string, bool>	bools	=	new Dictionary<string, bool>();

	public void SetBool (string name, bool value) {
		bools[name] = value;
	}

	public bool GetBool (string name) {
		return bools.GetValueOrDefault(name);
	}
}

public class Sprite : Object {
}

public class Rigidbody : Component {
}

public class Rigidbody2D : Component {
	// The force last applied.
	public	Vector2	force;

	public void AddForce (Vector2 force) {
		this.force = force;
	}
}

public class Collider2D : Behaviour {
}

public class Collision2D {
	public	GameObject	gameObject;
	public	Collider2D	collider;
}

public struct JointMotor2D {
	public	float	motorSpeed;
}

public class WheelJoint2D : Behaviour {
	public	JointMotor2D	motor;
}
}

namespace UnityEngine.UI {

public class Text : Behaviour {
	public	string	text	=	"";
}

public class Image : Behaviour {
	public	Sprite	sprite;
}
}
