/*
 * Makes the object hop toward the player every 1.8 seconds from enabling, setting the child
 * Animator's jump flag and facing the player before each launch.
 */
using UnityEngine;

public class Octopus : MonoBehaviour {

	void OnEnable()
	{
		transform.GetChild (0).transform.gameObject.GetComponent<Animator> ().SetBool ("jump", false);
		InvokeRepeating ("Jupm", 0, 1.8f);
	}

	void Jupm()
	{
		transform.GetChild (0).transform.gameObject.GetComponent<Animator> ().SetBool ("jump", true);
		// Gravity is 0.6 when the player is lower and 0.4 otherwise, so the hop is shorter when
		// the player is below.
		GetComponent<Rigidbody2D> ().gravityScale=(PlayerMoving.instance.transform.position.y<transform.position.y)?0.6f:0.4f;
		transform.localScale=(new Vector3(((PlayerMoving.instance.transform.position.x<transform.position.x)? 1:-1),1,1));

		GetComponent<Rigidbody2D> ().velocity=new Vector2(((PlayerMoving.instance.transform.position.x<transform.position.x)? -1:1),4);
	}

}
