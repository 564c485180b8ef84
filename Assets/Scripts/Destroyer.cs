/*
 * Destroys any object that collides with this object's 2D collider.
 */
using UnityEngine;

[System.Serializable]
public class Destroyer : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll) {
		Destroy(coll.gameObject);
	}
}
