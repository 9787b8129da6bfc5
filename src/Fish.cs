using UnityEngine;

public class Fish : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(-2 * Time.deltaTime, 0, 0);
	}
}
