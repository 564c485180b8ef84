/*
 * Holds this object at a fixed offset cart_rel from the cart, set at start and then every frame.
 */
using UnityEngine;

[System.Serializable]
public class CameraMotion : MonoBehaviour {

    public	GameObject	cart;
    public	Vector3		cart_rel;
    	
	void Start () 
	{
		this.transform.position = cart.transform.position + cart_rel;
	}
	
	void Update () 
	{
		this.transform.position = cart.transform.position + cart_rel;
	}
}
