/*
 * Moves a platform along both axes at once, bouncing between the heights of sibling up and down
 * markers and between the x of sibling left and right markers. Motion starts after a random delay.
 * A player who lands on top is parented so they ride along.
 */
using UnityEngine;

public class UpDownLefRight : MonoBehaviour
{
    /// <summary>
    /// Marker positions are cached once in Start, so moving the markers later has no effect.
    /// </summary>
    Vector3 up, down,left,right;
    Vector3 vertical,Horizontal;
    public float speed;
    bool ismove;
    // Use this for initialization
    void Start()
    {
        up = transform.parent.gameObject.transform.FindChild("up").transform.position;

        down = transform.parent.gameObject.transform.FindChild("down").transform.position;

        left = transform.parent.gameObject.transform.FindChild("left").transform.position;

        right = transform.parent.gameObject.transform.FindChild("right").transform.position;

        vertical = down;
        Horizontal = left;
        ismove = false;
        // Random.Range with int arguments excludes the maximum, so the delay is 0, 1, 2 or 3 whole
        // seconds and copies start at different times.
        Invoke("Move", Random.Range(0,4));
    }
    void Move()
    {
        ismove = true;
    }
    void FixedUpdate()
    {
        if (ismove)
        {
            // Vertical and horizontal steps are applied separately, each up to speed times
            // deltaTime, so diagonal travel per step can exceed speed alone.
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(transform.position.x, vertical.y), speed * Time.deltaTime);
            // The target flips only on exact arrival; MoveTowards stops on the target, so the
            // float equality holds once it is reached.
            if (transform.position.y == up.y)
            {
                vertical = down;
            }
            if (transform.position.y == down.y)
            {
                vertical = up;
            }

            transform.position = Vector2.MoveTowards(transform.position, new Vector2( Horizontal.x,transform.position.y), speed * Time.deltaTime);
            if (transform.position.x == left.x)
            {
                Horizontal = right;
            }
            if (transform.position.x == right.x)
            {
                Horizontal = left;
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
}
