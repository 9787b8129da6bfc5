/*
 * Shuttles a platform between the positions of sibling markers up and down at 2 units per second,
 * starting after a random whole-second delay, and carries the player when they land on top.
 */
using UnityEngine;

public class Updown : MonoBehaviour
{
    Vector3 up, down, taget;

    bool check;
    // Use this for initialization
    void Start()
    {
        check = false;
        up = transform.parent.gameObject.transform.FindChild("up").transform.position;

        down = transform.parent.gameObject.transform.FindChild("down").transform.position;
        taget = down;
        // Int Random.Range excludes 3, so the delay is 0, 1 or 2 seconds.
        Invoke("Movning", Random.Range(0, 3));
    }
    void Movning()
    {
        check = true;
    }
    void FixedUpdate()
    {
        if (check)
        {
            transform.position = Vector3.MoveTowards(transform.position, taget, 2f * Time.deltaTime);


            // The whole Vector3 position, z included, must match a marker before the target flips.
            if (transform.position == up)
            {
                taget = down;
            }
            if (transform.position == down)
            {
                taget = up;
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {

            // Landing more than 0.5 units above the pivot parents the player; any other contact
            // keeps horizontal speed and pushes them down at 2.
            if (collision.gameObject.transform.position.y > transform.position.y + 0.5f)
            {
                collision.gameObject.transform.parent = gameObject.transform;
            }
            else
            {
                collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x, -2);
            }
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
        }
    }
}
