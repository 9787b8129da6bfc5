/*
 * Drives a walking enemy that counts itself in the UI manager when it starts. It flips its sprite
 * when the ground check finds nothing ahead, and turns back when its trigger meets most other
 * objects. A block tagged "blockkillenamy" knocks it out: it is launched away and 100 points are
 * added. Die freezes it in place, and OnDie removes it 1.8 s later.
 */
using UnityEngine;
using System.Collections;

public class BugsEnamy : MonoBehaviour {

    public float speed;

    public bool ismuving;
    bool check;
    public Transform taget;
    Rigidbody2D rb2d;
    float chekstay;
    float scale;
    bool isdie;
    /// <summary>
    /// checkdelay is a cooldown flag, so two triggers that overlap within 0.3 s cause only one
    /// turn.
    /// </summary>
    bool checkdelay;
    // Use this for initialization
    void Start () {
        chekstay = 0;
        isdie = true;
        ismuving = true;
        rb2d = GetComponent<Rigidbody2D>();
        // Each enemy adds one to the manager's count when it starts.
        Uimanager.instance.enmylength++;
        checkdelay = true;
    }
    void FixedUpdate () {
        if (ismuving) {
            // A false result means no "title" collider lies on the line to taget, for example at a
            // ledge.
            check = Physics2D.Linecast (transform.position, taget.position, 1 << LayerMask.NameToLayer ("title"));
            if (!check) {
                transform.localScale = new Vector3 (transform.localScale.x * -1, 1, 1);
            }
            transform.Translate (speed * Time.deltaTime, 0, 0);
        }
    }
    /// <summary>
    /// Stops motion and collisions in place, with gravity off so the enemy hangs still.
    /// </summary>
    public void Die () {
        ismuving = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

    }
    public void OnDie () {
        Destroy (gameObject, 1.8f);
    }
    private void OnTriggerEnter2D (Collider2D other) {
        // Turning this script off stops FixedUpdate's walking. Gravity 2 and velocity (2, 6) throw
        // the enemy up and to the right, and with its colliders off it falls out of the scene.
        if (other.gameObject.tag == "blockkillenamy") {
            gameObject.GetComponent<BugsEnamy>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (2, 6);
            // Adds 100 to the first value passed to the manager and 0 to the second.
            Uimanager.instance.UpDateData(100,0);
        }
        // The tag "blockkillenamy" is not in this list, so that hit also mirrors the enemy.
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "mushroom" && other.gameObject.tag != "sowanimation" && other.gameObject.tag != "checkmv") {
            if (checkdelay) {
                transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                checkdelay = false;
                StartCoroutine (delay ());
            }
        }
    }
    IEnumerator delay () {
        yield return new WaitForSeconds(0.3f);
        checkdelay = true;
    }
}
