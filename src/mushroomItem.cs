/*
 * Walks a power-up sideways each frame and sets its facing when it bumps into objects. On touching
 * saudo or snail objects it briefly becomes a gravity-free trigger so it passes through them.
 */
using UnityEngine;

public class mushroomItem : MonoBehaviour {
    public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // speed is units per second; the sign of speed times scale x picks the direction.
        transform.Translate(speed * transform.localScale.x * Time.deltaTime,0,0);
	}
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "saudo"&& other.gameObject.tag != "snail")
        {


            // A hit from an object to the left whose pivot is higher than 0.2 below the mushroom
            // sets scale x to 1, and one from the right sets -1, so lower objects such as ground
            // under it change nothing.
            if (other.gameObject.transform.position.x < transform.position.x)
            {
                if (other.gameObject.transform.position.y > transform.position.y - 0.2f)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                }
            }

            if (other.gameObject.transform.position.x > transform.position.x)
            {
                if (other.gameObject.transform.position.y > transform.position.y - 0.2f)
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }

        if (other.gameObject.tag == "saudo"|| other.gameObject.tag == "snail")
        {
            Debug.Log("cmn");
            gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            // After 0.35 s the collider becomes solid again and gravity returns to 1.
            Invoke("OnTriggerExit2Ddelay",0.35f);

        }


    }
    void OnTriggerExit2Ddelay()
    {
        gameObject.GetComponent<CircleCollider2D>().isTrigger = false;
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
    }
}
