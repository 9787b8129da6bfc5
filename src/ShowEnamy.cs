/*
 * Enables the Animator of any coin or itemblock object that enters this trigger; other contacts do
 * nothing.
 */
using UnityEngine;

public class ShowEnamy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D other) {
			if (other.gameObject.tag == "coin"||other.gameObject.tag=="itemblock") {
					other.gameObject.GetComponent<Animator> ().enabled = true;
			}

		}
	void OnCollisionEnter2D(Collision2D coll)
	{
	}

}
