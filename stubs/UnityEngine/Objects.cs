// Stand-in for the Unity engine: the objects the game's scripts call, and the player loop that
// the host drives. No physics, rendering or sound output.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public	string	name;
	internal	bool	destroyed;

	// False once destroyed, as the scripts' `if (stick && ...)` expects.
	public static implicit operator bool (Object o) {
		return (object) o != null && !o.destroyed;
	}

	public static void Destroy (Object o) {
		o.destroyed = true;
		GameObject go = o as GameObject;
		if (go == null)
			return;
		PlayerLoop.scene.Remove(go);
		foreach (Component c in go.components)
			c.destroyed = true;
		// Children go with their parent.
		foreach (GameObject child in PlayerLoop.scene.FindAll(g => g.transform.parent == go.transform))
			Destroy(child);
	}

	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject source = (GameObject) original;
		GameObject copy = new GameObject(source.name + "(Clone)");
		copy.tag = source.tag;
		copy.components.Clear();
		foreach (Component c in source.components) {
			Component k = (Component) c.MemberwiseClone();
			k.gameObject = copy;
			copy.components.Add(k);
		}
		copy.transform = copy.GetComponent<Transform>();
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.transform.parent = null;
		return copy;
	}
}

public class GameObject : Object {
	public	string		tag	=	"Untagged";
	public	Transform	transform;
	internal	List<Component>	components	=	new List<Component>();

	// An asset (a prefab) stays out of the scene: only its clones are in it.
	public GameObject (string name, bool asset = false) {
		this.name = name;
		transform = AddComponent<Transform>();
		if (!asset)
			PlayerLoop.scene.Add(this);
	}

	public T AddComponent<T> () where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T> () where T : Component {
		return (T) components.Find(c => c is T);
	}

	public T[] GetComponents<T> () where T : Component {
		return components.FindAll(c => c is T).ConvertAll(c => (T) c).ToArray();
	}

	public static GameObject Find (string name) {
		return PlayerLoop.scene.Find(g => g.name == name);
	}
}

public class Component : Object {
	public	GameObject	gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

	public T GetComponent<T> () where T : Component {
		return gameObject.GetComponent<T>();
	}
}

public class Behaviour : Component {
	public	bool	enabled	=	true;
}

public class MonoBehaviour : Behaviour {
	internal	bool	started;
}

public class Transform : Component {
	public	Vector3		position;
	public	Quaternion	rotation;
	public	Transform	parent;

	// Read back in 0..360, as the engine gives it.
	public Vector3 eulerAngles {
		get { Vector3 e = rotation.euler; return new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)); }
		set { rotation.euler = value; }
	}

	static float Wrap (float a) {
		return (a % 360 + 360) % 360;
	}
}

// The host's part of each frame.
public static class PlayerLoop {
	public	static	List<GameObject>	scene	=	new List<GameObject>();

	// Start once on each script not yet started, all before this frame's Updates.
	public static void Frame () {
		foreach (MonoBehaviour s in Scripts(scene)) {
			if (s.started || !s)
				continue;
			s.started = true;
			Call(s, "Start");
		}
		foreach (MonoBehaviour s in Scripts(scene))
			Call(s, "Update");
		foreach (GameObject g in scene)
			foreach (AudioSource a in g.GetComponents<AudioSource>())
				a.Tick();
	}

	// Reports a contact of other into target, as physics would.
	public static void Collide (GameObject target, GameObject other, bool stay) {
		Collision2D coll = new Collision2D { gameObject = other, collider = other.GetComponent<Collider2D>() };
		foreach (MonoBehaviour s in Scripts(new List<GameObject> { target }))
			Call(s, stay ? "OnCollisionStay2D" : "OnCollisionEnter2D", coll);
	}

	// A copy, so that objects made or destroyed meanwhile don't break the loop.
	static List<MonoBehaviour> Scripts (List<GameObject> objects) {
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		foreach (GameObject g in objects)
			list.AddRange(g.GetComponents<MonoBehaviour>());
		return list;
	}

	static void Call (MonoBehaviour s, string method, params object[] args) {
		MethodInfo m = s.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null && s && s.enabled)
			m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
	}
}
}
