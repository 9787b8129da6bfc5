/*
 * Drives one platform whose behaviour is chosen once in Start from the object's tag. A freefall
 * platform stays still until the player lands, then gains a Rigidbody2D and drops. A left-right
 * platform shuttles between the sibling markers maxleft and maxright. A down platform sinks
 * steadily and wraps back to the top. FixedUpdate moves the platform according to the chosen
 * style, and the collision callbacks parent the player to the platform while they touch it so the
 * player rides along, then clear that parent on exit.
 */
using UnityEngine;

public class ScrollbarObject : MonoBehaviour
{
    public enum ScrollStyle
    {
        freefall,
        lefright,
        down
    }

    /// <summary>
    /// Flipped by OnTriggerEnter2D whenever a left-right platform's trigger meets something not
    /// tagged Player or sowanimation.
    /// </summary>
    bool lefright;

    /// <summary>
    /// Stays at its default, freefall, when the tag matches none of the cases in Start, so such a
    /// platform does nothing until the player lands.
    /// </summary>
    ScrollStyle GetStyleScroll;
    Rigidbody2D rb;
    /// <summary>
    /// For the left-right style Start overwrites left and right from sibling markers, so values set
    /// in the inspector are replaced; moveto is the marker currently being approached.
    /// </summary>
    public Transform left, right,moveto;
    public float speed;

    // Use this for initialization
    void Start()
    {
        lefright = true;
        // Tag strings must match exactly as spelled here, including ptatformleftright and
        // ptatformledown.
        switch (gameObject.tag)
        {
            case "freefall":
                GetStyleScroll = ScrollStyle.freefall;
                break;
            case "ptatformleftright":
                GetStyleScroll = ScrollStyle.lefright;
                // The platform needs a parent holding children named maxleft and maxright.
                left = transform.parent.transform.FindChild("maxleft").transform;
                right = transform.parent.transform.FindChild("maxright").transform;
                moveto= right;
                break;
            case "ptatformledown":
                GetStyleScroll = ScrollStyle.down;
                break;
        }
    }

    void FixedUpdate()
    {
        switch (GetStyleScroll)
        {
            case ScrollStyle.freefall:
                break;
            case ScrollStyle.lefright:
                // MoveTowards never overshoots, so the platform lands exactly on a marker and the
                // equality checks below can succeed; assigning a Vector2 also sets z to 0.
                transform.position = Vector2.MoveTowards(transform.position, moveto.position, speed*Time.deltaTime);
                // The turn happens only when the platform sits exactly on a marker, so markers are
                // expected at z 0 and reachable on both axes.
                if(transform.position == left.position)
                {
                    moveto = right;
                }
                if(transform.position == right.position)
                {
                    moveto = left;
                }
                break;
            case ScrollStyle.down:
                // Sinks 0.02 units per physics step, which is 1 unit per second at the default 50
                // steps per second.
                transform.Translate(0, -0.02f, 0);
                // Below y -2 it jumps back to y 8, so it cycles through a 10-unit band.
                if (transform.position.y <-2f)
                {
                    transform.position = new Vector2(transform.position.x, 8f);
                }
                break;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {
            switch (GetStyleScroll)
            {
                case ScrollStyle.freefall:
                    // The missing-Rigidbody2D check makes the drop start only on the first
                    // landing; later contacts find the body and skip this.
                    if (collision.gameObject.tag == "Player" && !GetComponent<Rigidbody2D>())
                    {
                        collision.gameObject.transform.parent = gameObject.transform;

                        collision.gameObject.GetComponent<PlayerMoving>()._alowjump = true;
                        // The added body uses default gravity, so the platform falls with the
                        // player parented to it.
                        gameObject.AddComponent<Rigidbody2D>();
                        gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;
                    }
                        break;
                case ScrollStyle.lefright:
                    if (collision.gameObject.tag == "Player")
                    {
                        collision.gameObject.transform.parent = gameObject.transform;

                        if (collision.gameObject.transform.position.y < 12)
                        {
                            Camerafolow.instance.Onbarie = true;
                        }
                    }
                    break;
                case ScrollStyle.down:
                    if (collision.gameObject.tag == "Player")
                    {
                        // The player counts as standing on top only when more than 0.5 units above
                        // the platform's pivot; any other hit keeps horizontal speed and forces a
                        // downward speed of 2.
                        if (collision.gameObject.transform.position.y > transform.position.y + 0.5f)
                        {
                            collision.gameObject.transform.parent = gameObject.transform;
                        }
                        else
                        {
                            collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x, -2);
                        }
                    }
                    break;
            }
        }

    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Runs for every style, so it always unparents the player and clears Onbarie, even for
            // styles that never set it.
            collision.gameObject.transform.parent = null;
            Camerafolow.instance.Onbarie = false;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (GetStyleScroll == ScrollStyle.lefright && collision.gameObject.tag != "Player"&& collision.gameObject.tag !="sowanimation")
        {
            lefright = !lefright;
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {

        if (collision.gameObject.tag == "Player")
        {

            // Stay repeats every physics step while touching, so _alowjump and the parent are set
            // again each step as long as contact lasts.
            collision.gameObject.GetComponent<PlayerMoving>()._alowjump = true;

            switch (GetStyleScroll)
            {
                case ScrollStyle.freefall:
                    // Repeats the enter-time drop so a continuing contact also starts it; once the
                    // body exists this is skipped.
                    if (collision.gameObject.tag == "Player"&& !GetComponent<Rigidbody2D>())
                    {
                        collision.gameObject.transform.parent = gameObject.transform;
                        gameObject.AddComponent<Rigidbody2D>();
                        gameObject.GetComponent<Rigidbody2D>().freezeRotation = true;
                    }
                    
                    break;
                case ScrollStyle.lefright:
                    if (collision.gameObject.tag == "Player")
                    {
                        collision.gameObject.GetComponent<PlayerMoving>()._alowjump = true;
                        collision.gameObject.transform.parent = gameObject.transform;
                        if (collision.gameObject.transform.position.y < 12)
                        {
                            Camerafolow.instance.Onbarie = true;
                        }
                    }
                    break;
                case ScrollStyle.down:
                    if (collision.gameObject.tag == "Player")
                    {
                        collision.gameObject.GetComponent<PlayerMoving>()._alowjump = true;

                        if (collision.gameObject.transform.position.y > transform.position.y + 0.5f)
                        {
                            collision.gameObject.transform.parent = gameObject.transform;
                            
                        }
                        else
                        {
                            collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x, -2);

                        }
                       

                    }
                    break;
            }
        }
    }
}
