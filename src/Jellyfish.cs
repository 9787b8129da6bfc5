/*
 * Raises taget to max when the player enters the trigger, waits two seconds, then lowers it to min
 * and turns the trigger back on. The move and up flags hold the state: the trigger starts the
 * rise, Delay resumes motion for the descent, and reaching min ends the cycle.
 */
using UnityEngine;
using System.Collections;

public class Jellyfish : MonoBehaviour {
	bool up;
	public GameObject taget;
	public Transform max;
	public Transform min;
	public float timeup;
	public float timedown;
	bool move;
	// Use this for initialization
	void Start () {
		move = false;
		GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("mfx");
	}
	
	// Update is called once per frame
	void Update () {
		if (move) {
						
						if (up) {
								taget.transform.position = Vector2.MoveTowards (taget.transform.position, max.position, Time.deltaTime * timeup);
								// The exact comparison works because MoveTowards returns the
								// target itself once it is within one step.
								if (taget.transform.position == max.position) {
					StartCoroutine (Delay ());
										up = false;
					move = false;
										
								}
						} else {
								taget.transform.position = Vector2.MoveTowards (taget.transform.position, min.position, Time.deltaTime * timedown);
								if (taget.transform.position == min.position) {
										GetComponent<BoxCollider2D> ().enabled = true;
					move = false;
								}
						}
				}
	}
	IEnumerator  Delay()
	{
		yield return new WaitForSeconds (2f);
		move = true;
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Player") {
			move = true;
						GetComponent<AudioSource> ().Play ();
						up = true;
						// With the collider off, the player cannot restart the rise until taget is
						// back at min.
						GetComponent<BoxCollider2D> ().enabled = false;
				}
	}
}
