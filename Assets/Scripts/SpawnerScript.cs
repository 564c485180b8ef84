/*
 * Lays ground ahead of the camera, one tile per frame while the spawner is within 18.75 units of
 * the camera's x. For each tile it steps 3.75, spawns a random obj with a grass piece parented to
 * it, then steps 3.75 again. Tiles 3 and 4 drop the height first, and tiles 1 and 2 raise it
 * afterwards.
 */
using UnityEngine;

[System.Serializable]
public class SpawnerScript : MonoBehaviour {

	public Camera	cam;
	
	public GameObject[]	obj;
	public GameObject[]	grass;
	
	void Update () {
		if (cam.transform.position.x + (18.75f) >= this.transform.position.x)
		{
			this.transform.position = new Vector3(this.transform.position.x + 3.75f, this.transform.position.y, 0);
			int rand = Random.Range(0,5);
			int grass_rand = Random.Range(0,3);
			float modify_grass = 0;

			if(rand==3) {
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y-1.3023614f, 0);
			}
			else if(rand==4) {
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y-2.7f, 0);
				modify_grass =	0.2f;
			}
			
			GameObject tile = (GameObject) Instantiate(obj[rand], new Vector3(this.transform.position.x, this.transform.position.y, 0), Quaternion.identity);
			// Grass holds three variants per tile type, so rand 4 with grass_rand 2 picks
			// grass[14].
			GameObject tileGrass = (GameObject) Instantiate(grass[rand*3 + grass_rand], new Vector3(this.transform.position.x, this.transform.position.y + modify_grass, 0), Quaternion.identity);
			tileGrass.transform.parent	=	tile.transform;
			
			this.transform.position = new Vector3(this.transform.position.x + 3.75f, this.transform.position.y, 0);
			
			if (rand == 1) {
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y+1.3023614f, 0);
			}
			else if (rand == 2) {
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y+2.7f, 0);
			}
			
		}
		
	}
}
