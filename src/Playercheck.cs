/*
 * Runs the player-side checks each frame. Line casts decide whether an enemy or a tile lies ahead,
 * a timed check ends a jump once the body is falling, and a bumped block is moved up and back down
 * before it spawns its item. The static flags checkjump and checkupblock are raised elsewhere and
 * cleared here, and this code shares state with PlayerMoving.instance. A pool of five smoke
 * objects is reused in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class Playercheck : MonoBehaviour {
    public static Playercheck instance;
    public GameObject showsmokejump;
    /// <summary>
    /// Pool of five clones made in Start; GetSmoke cycles through them instead of creating new
    /// objects.
    /// </summary>
    List<GameObject> smoke = new List<GameObject>();
    int smokeposition;
    public bool Checkhaveenamy;
    public Transform checkenamy;
    public Transform checkenamy1;
    public Transform Checkhavetile;
    public static bool checkjump;
    float timecheckjump;
    public GameObject block;
    public static bool checkupblock;
    public float checktdmin, checktdmax;
    public float speed;
    // Use this for initialization
    void Awake () {
        instance = this;
    }
    void Start ()
    {
        checkjump = false;
        checkupblock = false;
        smokeposition = 0;
        for (int i = 0; i < 5; i++)
        {
            smoke.Add(Instantiate(showsmokejump));
        }
    }
    public void GetSmoke(Transform trf)
    {
        smoke[smokeposition].SetActive(true);
        // Places the smoke 0.4 below the given transform and keeps this object's z.
        smoke[smokeposition].transform.position = new Vector3(trf.transform.position.x, trf.transform.position.y - 0.4f, transform.position.z);
        smokeposition++;
        if(smokeposition == smoke.Count)
        {
            smokeposition = 0;
        }
    }
    // Update is called once per frame
    void Update () {
        if (checkjump)
        {
            CheckJump();
        }
        if (checkupblock)
        {
            UpBlock();
        }
        // The enemy layer is tested first. The tile cast runs only when no enemy is found, and
        // both results go into the same flag.
        Checkhaveenamy = Physics2D.Linecast(checkenamy1.transform.position, checkenamy.position, 1 << LayerMask.NameToLayer("enamy"));
        if (!Checkhaveenamy)
        {
            Checkhaveenamy = Physics2D.Linecast(transform.position, Checkhavetile.position, 1 << LayerMask.NameToLayer("tile"));
        }
    }
    public void CheckJump()
    {
        timecheckjump += Time.deltaTime;
        // Nothing is judged until 0.2 s have built up. After that, a fall faster than 0.5 units/s,
        // or jumping already being disallowed, ends the check and resets the timer.
        if(timecheckjump >= 0.2f)
        {
          if (PlayerMoving.instance.rb2d.velocity.y < -0.5f)
            {
                checkjump = false;
                PlayerMoving.instance._alowjump = false;
                if (PlayerMoving.instance.rb2d.velocity.y < -1f)
                {
                }
                timecheckjump = 0;
            }
           if (!PlayerMoving.instance._alowjump)
            {
                timecheckjump = 0;
                checkjump = false;
                PlayerMoving.instance._alowjump = false;
            }
        }
       
    }
    /// <summary>
    /// The block rises at speed until it reaches checktdmax, then moves down to checktdmin. There
    /// it spawns the item for its tag 0.25 above itself and snaps to checktdmin. At the end both
    /// bounds are zeroed and speed is made positive, so the bounds must be set again before
    /// checkupblock is raised.
    /// </summary>
    public void UpBlock()
    {
        block.transform.Translate(0, speed * Time.deltaTime, 0);
        if (block.transform.position.y >= checktdmax)
        {
            speed = Mathf.Abs(speed);
            speed = -speed;
        }
        if (block.transform.position.y <= checktdmin)
        {
            if(block.gameObject.tag == "itemnam")
            {
                ItemManager.Instance.Getitemnam(new Vector3(block.transform.position.x, block.transform.position.y + 0.25f, block.transform.position.z));
            }
             if (block.gameObject.tag == "getneverdie")
            {
                ItemManager.Instance.GetitemNeverdie(new Vector3(block.transform.position.x, block.transform.position.y + 0.25f, block.transform.position.z));
            }
            block.transform.position = new Vector3(block.transform.position.x,checktdmin , block.transform.position.z);
           PlayerMoving.instance.alowblok = true;
            PlayerMoving.instance.killenamy.SetActive(false);
            speed = Mathf.Abs(speed);
            checktdmin = 0;
            checktdmax = 0;
            checkupblock = false;
        }
    }
}
