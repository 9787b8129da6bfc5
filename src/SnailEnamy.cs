/*
 * The snail: walks like BugsEnamy until stomped. Die steps it from walking (0) to a still shell
 * (1), from a still shell to a shell sliding fast away from the player (2), and from a sliding
 * shell back to a still one. call is false for 0.3 s after each hit, so one stomp counts once.
 */
using UnityEngine;
using System.Collections;

public class SnailEnamy : MonoBehaviour {

    public float speed;
    public Transform taget;
    public bool call;
    bool check;
    bool checkdelay;
    int style;
    float walkspeed;
    // Use this for initialization
    void Start () {
        call = true;
        checkdelay = true;
        style = 0;
        walkspeed = Mathf.Abs(speed);
        Uimanager.instance.enmylength++;
    }
    void FixedUpdate () {
        if (style != 1) {
            check = Physics2D.Linecast (transform.position, taget.position, 1 << LayerMask.NameToLayer ("title"));
            if (!check) {
                Turn ();
            }
            transform.Translate (speed * Time.deltaTime, 0, 0);
        }
    }
    void Turn () {
        transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
        speed = speed * -1;
    }
    public int CheckStyle () {
        return style;
    }
    public void Again () {
        call = false;
        StartCoroutine (delaycall ());
    }
    public void Die () {
        switch (style) {
            case 0:
            case 2:
                style = 1;
                GetComponent<Animator>().SetBool("issnail", true);
                break;
            case 1:
                style = 2;
                bool playerleft = PlayerMoving.instance.transform.position.x < transform.position.x;
                speed = (playerleft ? 1 : -1) * walkspeed * 4;
                break;
        }
    }
    private void OnTriggerEnter2D (Collider2D other) {
        if (other.gameObject.tag == "blockkillenamy") {
            gameObject.GetComponent<SnailEnamy>().enabled = false;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2 (2, 6);
            Uimanager.instance.UpDateData(100,0);
        }
        if (other.gameObject.tag != "Player" && other.gameObject.tag != "mushroom" && other.gameObject.tag != "sowanimation" && other.gameObject.tag != "checkmv") {
            if (checkdelay) {
                Turn ();
                checkdelay = false;
                StartCoroutine (delay ());
            }
        }
    }
    IEnumerator delay () {
        yield return new WaitForSeconds(0.3f);
        checkdelay = true;
    }
    IEnumerator delaycall () {
        yield return new WaitForSeconds(0.3f);
        call = true;
    }
}
