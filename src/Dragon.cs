/*
 * Patrols a dragon between its parent's "minleft" and "maxright" children and drops a bomb every
 * few seconds. The bomb is one object, made inactive in Start and reused. DelayBomb runs in a loop
 * that restarts itself and fires only while this component is enabled.
 */
using UnityEngine;
using System.Collections;

public class Dragon : MonoBehaviour {
    public float speed;
    Transform left, right, moveto;
    Animator amin;
    public GameObject bom;
    GameObject getagain;
    // Use this for initialization
    void Start () {
        left = transform.parent.transform.FindChild("minleft").transform;
        right = transform.parent.transform.FindChild("maxright").transform;
        moveto = left;
        amin = GetComponent<Animator>();
        // This is the only bomb the dragon ever creates; each drop moves it back to the dragon.
        getagain = Instantiate(bom, transform.position, Quaternion.identity) as GameObject;
        getagain.SetActive(false);
        StartCoroutine(DelayBomb());
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("mfx");
    }
    IEnumerator DelayBomb () {
        // Coroutines keep running when a component is disabled, so this check stops drops while
        // the dragon is disabled.
        if (GetComponent<Dragon>().enabled) {
            GetComponent<AudioSource>().Play();
            // The int range gives a wait of 4 to 6 whole seconds, then the bomb animation plays
            // for 2 s.
            yield return new WaitForSeconds(Random.Range(4, 7));
            amin.SetBool("bom", true);
            yield return new WaitForSeconds(2);
            amin.SetBool("bom", false);
            // The bomb appears at the dragon with zero velocity, so it starts each drop at rest.
            getagain.SetActive(true);
            getagain.transform.position = transform.position;
            getagain.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            StartCoroutine(DelayBomb());
        } else {
            // While the dragon is disabled, the loop checks again once per second.
            yield return new WaitForSeconds(1);
            StartCoroutine(DelayBomb());
        }
    }
    // Update is called once per frame
    void Update () {
        transform.position = Vector2.MoveTowards(transform.position, moveto.position, speed * Time.deltaTime);
        // Reaching an end sends the dragon to the other end and mirrors its 0.6 scale.
        if (transform.position == left.position) {
            moveto = right;
            transform.localScale = new Vector3(-0.6f, 0.6f, 0.6f);
        }
        if (transform.position == right.position) {
            moveto = left;
            transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
    }
}
