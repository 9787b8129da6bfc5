using UnityEngine;

[ExecuteInEditMode]
public class Title1 : MonoBehaviour {
	float x,y,z;
	float cell_size=1f;
	// Use this for initialization
	void Start () {
		cell_size = 0.64f;
		Debug.Log(cell_size + "ddd ");
		x = 0;
		y = 0;
		z= 0;
	}
	
	// Update is called once per frame
	void Update () {

		x = Mathf.Round(this.transform.position.x/cell_size)*cell_size;
		y = Mathf.Round(this.transform.position.y/cell_size) * cell_size;
		z = this.transform.position.z;
		this.transform.position = new Vector3(x,y,z);
	
	}
}
