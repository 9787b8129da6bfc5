/*
 * Trigger zone that removes objects entering it, by tag. It detaches a rider from a freefall
 * platform, destroys cannon and coin objects that have a BoxCollider2D, destroys other non-exempt
 * objects that carry a Rigidbody2D, and destroys chong objects that have a CastleFireball.
 */
using UnityEngine;

public class KillALL : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "freefall")
        {
            Debug.Log("roi");
            // The freefall platform's first child, such as a parented player, is lifted 0.5 units
            // and detached, while the platform itself is left alone.
            if (collision.gameObject.transform.GetChildCount() != 0)
            {
                collision.gameObject.transform.GetChild(0).gameObject.transform.Translate(0, 0.5f, 0);
                collision.gameObject.transform.GetChild(0).gameObject.transform.parent = null;
            }
        }
       
        if (collision.gameObject.tag == "cannon" || collision.gameObject.tag == "coin")
        {
            if (collision.gameObject.GetComponent<BoxCollider2D>())
                Destroy(collision.gameObject);
        }
        // Anything not tagged Player, sowanimation, die, cannon or freefall is destroyed only if
        // it has a Rigidbody2D, so a coin with a body but no BoxCollider2D is still removed here.
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "sowanimation" && collision.gameObject.tag != "die" && collision.gameObject.tag != "cannon" && collision.gameObject.tag != "freefall")
        {
            if (collision.gameObject.GetComponent<Rigidbody2D>())
            {
                Destroy(collision.gameObject);
            }
        }
        if (collision.gameObject.tag == "chong")
        {
            Debug.Log("mammamam");
            if (collision.gameObject.GetComponent<CastleFireball>())
            {
                Destroy(collision.gameObject);
            }
        }
    }
}
