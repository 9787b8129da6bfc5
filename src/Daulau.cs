/*
 * Drops a hanging object when the player passes under it. The parent's trigger gives its first
 * child a Rigidbody2D. An object with no children lands on "tile" and turns into solid ground.
 */
using UnityEngine;

public class Daulau : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other){

      // The child count check stops a second drop once the child is gone. The parent's box
      // collider is also turned off here.
      if(other.gameObject.tag == "Player" && transform.GetChildCount() != 0) { 	
       GetComponent<BoxCollider2D>().enabled = false;
       transform.GetChild(0).gameObject.AddComponent<Rigidbody2D>();
       transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -10);
       // Freezing x and rotation lets the child fall straight down, starting at 10 units/s.
       transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX;
       transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>().constraints |= RigidbodyConstraints2D.FreezeRotation;
       
        }
		         // This branch only runs on an object with no children, when it touches a "tile".
		         if(transform.GetChildCount() == 0 && other.gameObject.tag == "tile"){
                 GetComponent<BoxCollider2D>().isTrigger = false;
                 GetComponent<Animator>().SetTrigger("down");
			     GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("mfx");
				 GetComponent<AudioSource>().Play();
                 gameObject.tag = "tile";
				 // The Rigidbody2D is removed 0.1 s later, leaving a still, solid object tagged
				 // "tile".
				 Invoke("DeleteRigiDBODY",0.1f);
		          }
	 }
	 void DeleteRigiDBODY(){
		Destroy(gameObject.GetComponent<Rigidbody2D>());
	 }
}
