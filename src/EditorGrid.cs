/*
 * Snaps the object to a grid every frame, in edit mode too, using a cell size read from its
 * renderer; objects tagged "tile" snap only on x, others on x and y, and z stays unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorGrid : MonoBehaviour {
	float x,y,z;
	float cell_size = 1f;
	// Use this for initialization
	void Start () {
        // Extents are half sizes, so extents.x of 0.32 gives a 0.64 cell.
        cell_size = gameObject.GetComponent<Renderer>().bounds.extents.x*2;

        x = 0;
		y = 0;
		z = 0;
	}
	
	// Update is called once per frame
	void Update () {
       
        if (gameObject.tag != "tile")
        {
            x = Mathf.Round(this.transform.position.x / cell_size) * cell_size;
            y = Mathf.Round(this.transform.position.y / cell_size) * cell_size;
            z = this.transform.position.z;
            this.transform.position = new Vector3(x, y, z);
        }
        else {

            x = Mathf.Round(this.transform.position.x / cell_size) * cell_size;
            z = this.transform.position.z;
            y=this.transform.position.y;
            this.transform.position = new Vector3(x, y, z);
        }
    }
}
