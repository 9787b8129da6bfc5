/*
 * Moves the object straight up and down between two heights around its starting point, after a
 * random wait of 0 or 1 second. Update steers toward the current end point and switches ends on
 * arrival.
 */
using UnityEngine;
using System.Collections;

public class Bird : MonoBehaviour {

    public bool isdie;
    public float maxup;
    public float mindown;
    public float speed;
    /// <summary>
    /// The end points are fixed in Start; with a start y of 0, maxup 2 and mindown 1, the object
    /// swings between y 2 and y -1.
    /// </summary>
    Vector2 up, down, taget;
    // Use this for initialization
    void Start () {
        isdie = true;
        up = new Vector2 (transform.position.x, transform.position.y + maxup);
        down = new Vector2 (transform.position.x, transform.position.y - mindown);
        StartCoroutine (delay ());
        taget = up;
    }
    public IEnumerator delay () {
        // Both bounds are ints, so this picks the int overload, whose upper bound is excluded: the
        // wait is 0 or 1 second.
        yield return new WaitForSeconds (Random.Range (0, 2));
        isdie = false;
    }
	// Update is called once per frame
	void Update () {
        if (!isdie) {
            transform.position = Vector2.MoveTowards (transform.position, new Vector2 (transform.position.x, taget.y), speed * Time.deltaTime);
            // MoveTowards stops exactly on the target once it is within one step, so these exact
            // comparisons do match.
            if (transform.position.y == up.y) {
                taget = down;
            }
            if (transform.position.y == down.y) {
                taget = up;
            }
        }
    }
}
