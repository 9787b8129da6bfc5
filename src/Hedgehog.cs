/*
 * Drives the object sideways at speed while ismuving and turns it around when it touches most
 * tagged triggers. A blockkillenamy trigger instead knocks it off with gravity. checkdelay and the
 * delay coroutine block another turn for 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class Hedgehog : MonoBehaviour {

	Rigidbody2D rb2d;
	public float speed;
	public bool ismuving;
	public Transform taget;
	bool check;
	bool checkdelay;


	// Use this for initialization
	void Start () {
		rb2d = GetComponent<Rigidbody2D>();
		checkdelay = true;
	}

	
	void FixedUpdate () {
		if (ismuving) {
            // The mask 1 << layer index limits the linecast to colliders on the "title" layer;
            // when nothing lies between this object and taget, the sprite's x scale is mirrored.
            check = Physics2D.Linecast(transform.position, taget.position, 1 << LayerMask.NameToLayer("title"));
            if (!check)
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
            }
            // The whole velocity is replaced each physics step, so vertical speed is zeroed while
            // moving.
            GetComponent<Rigidbody2D> ().velocity = new Vector2 (speed, 0);

		
	}
}
void OnTriggerEnter2D(Collider2D other)
	{
		// Colliders are disabled, gravity is set to 2 and it is launched by (2, 6); clearing
		// ismuving stops FixedUpdate from overriding that fall.
		if (other.gameObject.tag == "blockkillenamy") {
				gameObject.GetComponent<BugsEnamy>().enabled=false;
				gameObject.GetComponent<BoxCollider2D>().enabled= false;

			gameObject.GetComponent<CircleCollider2D>().enabled=false;
			gameObject.GetComponent<Rigidbody2D>().gravityScale=2;
			gameObject.GetComponent<Rigidbody2D>().velocity=new Vector2(2,6);
			ismuving = false;
		}
		else if (other.gameObject.tag != "Player"&&other.gameObject.tag !="mushroom"&&other.gameObject.tag !="sowanimation"&& other.gameObject.tag !="checkmv" && checkdelay) {
			transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
			speed = speed * -1;
			checkdelay = false;
			GetComponent<Rigidbody2D> ().velocity=Vector2.zero;
			StartCoroutine (delay ());
		
	}
}
	IEnumerator delay()
	{
		yield return new WaitForSeconds (0.3f);
		checkdelay = true;
	}
}
