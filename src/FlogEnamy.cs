/*
 * Drives a frog that sits still until its first collision. It then jumps toward the player's x
 * position every 3 s. Landing on something below stops it and ends the jump animation, and other
 * triggers mirror it and reverse its horizontal velocity.
 */
using UnityEngine;

public class FlogEnamy : MonoBehaviour
{
    public bool actack;
    Rigidbody2D rigig;
    Animator amin;
    float playertaget;
    float limit;
    float timedelayjump;
    public float jumpx, jumpy, jumping;
    // Use this for initialization
    void Start()
    {
        actack = false;
        timedelayjump = 0;
        amin = GetComponent<Animator>();
        // The player's position is read again before each jump.
        playertaget = PlayerMoving.instance.transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (actack)
        {
            timedelayjump += Time.deltaTime;
            // The timer starts over at each jump, so jumps come 3 s apart.
            if (timedelayjump >= 3)
            {
                timedelayjump = 0;
                Jupm();
            }
        }
    }
    void Jupm()
    {
        playertaget = PlayerMoving.instance.transform.position.x;

        // A player to the left gives -jumpx and scale 1; otherwise the frog gets |jumpx| and scale
        // -1.
        if (playertaget < transform.position.x)
        {
            jumping = jumpx * -1;
            transform.localScale = new Vector3(1, 1, 1);

        }
        else
        {
            jumping = Mathf.Abs(jumpx);
            transform.localScale = new Vector3(-1, 1, 1);
        }

        amin.SetBool("jump", true);
        // rigig is set in the collision or trigger handler, which runs before any jump because
        // actack only turns on in OnCollisionEnter2D.
        rigig.velocity = new Vector2(jumping, jumpy);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        // The first collision of any kind arms the jump timer.
        if (!actack)
        {
            limit = transform.position.y;
            actack = true;
        }
        // A collider below the frog counts as a landing and stops its motion.
        if (collision.gameObject.transform.position.y < transform.position.y)
        {
            amin.SetBool("jump", false);
            rigig = GetComponent<Rigidbody2D>();
            rigig.velocity = Vector2.zero;
        }
    }
    void OnTriggerEnter2D (Collider2D collision) {
        // Other triggers turn the frog around, both its sprite and its horizontal velocity.
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "sowanimation") {
            transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
            if (GetComponent<Rigidbody2D>()) {
                rigig = GetComponent<Rigidbody2D>();
                rigig.velocity = new Vector2(rigig.velocity.x * -1, rigig.velocity.y);
            }
        }
    }
}
