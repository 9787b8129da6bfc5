/*
 * Patrols between the parent's min and max child points, heading to min first once a random start
 * delay ends.
 */
using UnityEngine;

public class Spider : MonoBehaviour {
	public float speed;
	Transform left;
	Transform right;
	Transform moveto;
	Animator amin;
	bool ismoving;
	// Use this for initialization
	void Start () {
		left = transform.parent.transform.FindChild ("min").transform;
		right = transform.parent.transform.FindChild ("max").transform;
		moveto = left;
		ismoving = false;
		// The integer Random.Range excludes its upper bound, so the delay is a whole number of
		// seconds from 0 to 6.
		Invoke ("MV", Random.Range (0, 7));
	}
	void MV()
	{
		ismoving = true;
	}
	// Update is called once per frame
	void Update () {
		if (ismoving) {
						transform.position = Vector2.MoveTowards (transform.position, moveto.position, speed * Time.deltaTime);

						// Reaching either endpoint swaps the destination, so the spider shuttles
						// back and forth.
						if (transform.position == left.position) {
								moveto = right;
						}
						if (transform.position == right.position) {
								moveto = left;
						}
				}
	}
}
