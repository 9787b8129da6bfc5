/*
 * Activates the show object whenever the player enters this trigger; it never hides it.
 */
using UnityEngine;

public class showco : MonoBehaviour {
    public GameObject show;
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            show.SetActive(true);
        }
    }
}
