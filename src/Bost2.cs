/*
 * Runs a boss that walks along the ground, turns at obstacles and jumps toward the player every
 * few seconds. Each hit goes through GetValueSlider. It lowers a health slider above the boss,
 * tints the fill from blue toward red, and starts a blinking spell during which the colliders are
 * off. FixedUpdate sets the horizontal velocity from speed. Update keeps the height between 1.88
 * and 10. The self-restarting DelayJump coroutine changes speed's sign and adds jump impulses.
 * Start must find the child objects "Canvas/Slider" and "boss2", or the later calls fail.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Bost2 : MonoBehaviour {
    public Rigidbody2D rb2D;
    public GameObject Child;
    public float head;
    public Slider sliderr;
    /// <summary>
    /// headdiv is the colour step per hit; with head at 10 it is 0.1.
    /// </summary>
    float headdiv;
    GameObject Childspiter;
    public bool isactack;
    public Animator amin;
    public float speed, jump;
    public Stylemoving movingstyle;
    public enum Stylemoving {
        moving, jump, die
    }
    bool check;
    public Transform taget;
    Color cl;
    // Use this for initialization
    void Start () {
        head = 10;
        isactack = true;
        rb2D = GetComponent<Rigidbody2D>();
        movingstyle = Stylemoving.moving;
        sliderr = transform.FindChild ("Canvas").transform.FindChild ("Slider").gameObject.GetComponent<Slider> ();
        cl = sliderr.gameObject.transform.FindChild ("Fill Area").gameObject.transform.FindChild ("Fill").gameObject.GetComponent<Image> ().color;
        sliderr.maxValue = head;
        sliderr.value = head;
        // This must follow the head assignment; with head at 10, ten hits shift red up by 1.0 and
        // blue down by 1.0 in total.
        headdiv = 1f / head;
        head = 10;
        Childspiter = transform.FindChild ("boss2").gameObject;
        StartCoroutine (DelayJump ());
    }
    public void GetValueSlider (float slider) {
        StartCoroutine (Delay ());
        sliderr.value -= slider;
        // cl is a copy of the fill colour, so the new colour only shows after it is written back
        // on the next line.
        cl.r += headdiv;
        cl.b -= headdiv;
        sliderr.transform.FindChild ("Fill Area").transform.FindChild ("Fill").gameObject.GetComponent<Image> ().color = cl;
    }
    IEnumerator Delay () {
        isactack = false;
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        // Thirty rounds of two 0.02 s waits give about 1.2 s of blinking. The colliders are
        // switched off again on each round, so the boss cannot be hit during that time.
        for (int i = 0; i < 30; i++) {
            GetComponent<CircleCollider2D>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            yield return new WaitForSeconds(0.02f);  
            Childspiter.GetComponent<SpriteRenderer>().enabled = false;
            yield return new WaitForSeconds(0.02f);
            Childspiter.GetComponent<SpriteRenderer>().enabled = true;
        }
        GetComponent<CircleCollider2D>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
        isactack = true;
        Childspiter.GetComponent<SpriteRenderer>().enabled = true;
    }
    void FixedUpdate () {
        // The test only counts colliders on the "title" layer between the boss and taget.
        check = Physics2D.Linecast (transform.position, taget.position, 1 << LayerMask.NameToLayer ("title"));
        Debug.DrawRay(transform.position, taget.position-transform.position, Color.red);

        // A blocked line mirrors the sprite child and reverses speed, so the boss turns back.
        if (check) {
            Child.transform.localScale = new Vector3 (Child.transform.localScale.x * -1, Child.transform.localScale.y, Child.transform.localScale.z);
            speed = speed * -1;
        }
        switch (movingstyle) {
            case Stylemoving.moving:
                // Only the horizontal part is driven, so gravity and jump impulses still set the
                // vertical motion.
                rb2D.velocity = new Vector2 (speed, rb2D.velocity.y);
                break;
            case Stylemoving.jump:
                // This writes back the current velocity, so the jump state leaves the physics
                // alone.
                rb2D.velocity = new Vector2 (rb2D.velocity.x, rb2D.velocity.y);
                break;
            case Stylemoving.die:
                break;
        }
    }
    void Update () {
        switch (movingstyle) {
            case Stylemoving.moving:
                // The clamp keeps the boss between y 1.88 and 10 in both the moving and the jump
                // state.
                transform.position = new Vector2 (transform.position.x, Mathf.Clamp (transform.position.y, 1.88f, 10));
                break;
            case Stylemoving.jump:
                transform.position = new Vector2 (transform.position.x, Mathf.Clamp (transform.position.y, 1.88f, 10));
                break;
            case Stylemoving.die:
                break;
        }
    }
    /// <summary>
    /// Each cycle takes about 5.8 s: 4 s walking, 0.5 s paused for the jump animation, then 1.3 s
    /// in the air before the run animation. It then starts a new copy of itself.
    /// </summary>
    IEnumerator DelayJump () {
        yield return new WaitForSeconds(4);
        rb2D.velocity = Vector2.zero;
        float oldspeed = speed;
        speed = 0;
        amin.SetTrigger("jump");
        yield return new WaitForSeconds(0.5f);
        speed = oldspeed;
        // The side is chosen from the player's x position. speed's sign is set to match, so
        // FixedUpdate's horizontal motion heads toward the player after the jump.
        bool tagetleft = PlayerMoving.instance.gameObject.transform.position.x < transform.position.x;
        if (tagetleft) {
            Child.transform.localScale = new Vector3 (1, 1, 1);
            rb2D.velocity = new Vector2 (-jump, jump);
            speed = Mathf.Abs (speed);
            speed = speed * -1;
        } else {
            Child.transform.localScale = new Vector3 (-1, 1, 1);
            rb2D.velocity = new Vector2 (jump, jump);
            speed = Mathf.Abs (speed);
        }
        yield return new WaitForSeconds(1.3f);
        amin.SetTrigger("run");
        StartCoroutine (DelayJump ());
    }
    public void OnDie () {
        amin.SetTrigger ("die");
    }
    void OnTriggerEnter2D (Collider2D collision) {
        if (collision.gameObject.tag == "Player") {
            Debug.Log ("hggg");
        }
    }
    void OnTriggerExit2D (Collider2D collision) {
        if (isactack) {
            if (collision.gameObject.tag == "Player") {
            }
        }
    }
}
