/*
 * Uses this object's BoxCollider2D as a trigger zone that wakes level objects as they enter it.
 * Entering enemies, platforms and hazards get their scripts and Animators enabled, and physics
 * bodies are added where needed. Coins and item blocks that hold no item have their Animator
 * turned off instead. A coroutine started in Start reshapes the collider during the first seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowObject : MonoBehaviour {
    /*
     Script nay dùng để hiển thị các vật phẩm nhằm dễ quản lí giải phong tài nguyên
         không sử dụng vật phẩm tránh bị lag máy 
      */
    public static ShowObject instance;
	// Use this for initialization
	void Start () {
        instance = this;
        StartCoroutine(ShowBoxCollider2D());
    }
    /// <summary>
    /// After 1 s the box is switched off for 1 s. It then comes back as a wide 15×10 box at offset
    /// (2.6, -1.5) for 0.5 s, and finally narrows to 8.89×10 at (5.65, -1.5). Its right edge stays
    /// almost fixed, moving from 10.1 to 10.095 local units, while the left edge moves from -4.9 to
    /// about 1.2.
    /// </summary>
    public IEnumerator ShowBoxCollider2D()
    {
        yield return new WaitForSeconds(1);
        GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(1);
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<BoxCollider2D>().offset = new Vector2(2.6f, -1.5f);
        GetComponent<BoxCollider2D>().size = new Vector2(15 , 10);
        yield return new WaitForSeconds(0.5f);
        GetComponent<BoxCollider2D>().offset = new Vector2(5.65f, -1.5f);
        GetComponent<BoxCollider2D>().size = new Vector2(8.89f, 10);
    }
    /// <summary>
    /// Wakes each object by its tag. A Rigidbody2D is added only when one is missing, so a second
    /// entry does not try to add another, and freezeRotation keeps the body upright.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.gameObject.tag)
        {
            case "saudo":
                collision.GetComponent<BugsEnamy>().enabled = true;
                if(collision.gameObject.GetComponent<Rigidbody2D>() == null)
                {
               collision.gameObject.AddComponent<Rigidbody2D>();
                }
                collision.GetComponent<Rigidbody2D>().freezeRotation = true;
                break;
            case "snail":
                collision.GetComponent<SnailEnamy>().enabled = true;
                collision.GetComponent<Animator>().enabled = true;
                if (collision.gameObject.GetComponent<Rigidbody2D>() == null)
                {
                    collision.gameObject.AddComponent<Rigidbody2D>();
                }
                // The snail falls at double gravity; the octopus, further down, uses 0.4.
                collision.GetComponent<Rigidbody2D>().gravityScale = 2;
                collision.GetComponent<Rigidbody2D>().freezeRotation = true;
                break;
            case "frog":
                collision.GetComponent<FlogEnamy>().enabled = true;
                collision.GetComponent<Animator>().enabled = true;
                if (collision.gameObject.GetComponent<Rigidbody2D>() == null)
                {
                    collision.gameObject.AddComponent<Rigidbody2D>();
                }
                collision.GetComponent<Rigidbody2D>().freezeRotation = true;
                break;
            case "fish":
                collision.GetComponent<Fish>().enabled = true;
                break;
            case "crab":
                collision.GetComponent<Crab>().enabled = true;
                if (collision.gameObject.GetComponent<Rigidbody2D>() == null)
                {
                    collision.gameObject.AddComponent<Rigidbody2D>();
                }
                collision.GetComponent<Rigidbody2D>().freezeRotation = true;
                break;
            case "octopus":
                collision.GetComponent<Octopus>().enabled = true;
                if (collision.gameObject.GetComponent<Rigidbody2D>() == null)
                {
                    collision.gameObject.AddComponent<Rigidbody2D>();
                }
                collision.GetComponent<Rigidbody2D>().freezeRotation = true;
                collision.GetComponent<Rigidbody2D>().gravityScale = 0.4f;
                break;
            // Objects tagged "bird" may carry either Dragon or Bird, and whichever is present gets
            // enabled.
            case "bird":
                collision.GetComponent<Animator>().enabled = true;
                if (collision.gameObject.GetComponent<Dragon>())
                {
                    collision.gameObject.GetComponent<Dragon>().enabled = true;
                }
                if (collision.gameObject.GetComponent<Bird>())
                {
                    collision.gameObject.GetComponent<Bird>().enabled = true;
                }
                break;
        }

        // Component.name returns the GameObject's name, so the object named "itemblocktanghinh" is
        // left alone. Other coins and item blocks whose ItemBlock has no item stop animating.
        if (collision.gameObject.tag == "coin" || collision.gameObject.tag == "itemblock")
        {
            if (collision.gameObject.GetComponent<Animator>().name != "itemblocktanghinh")
            {
                if (collision.GetComponent<ItemBlock>())
                {
                    if (collision.GetComponent<ItemBlock>().haveitem)
                    {

                    }
                    else
                    {
                        collision.GetComponent<Animator>().enabled = false;
                    }
                }
            }
            else
            {
              
            }
        }
        switch (collision.gameObject.tag)
        {
            case "cactus":
                // The Cactus script lives on the parent, while the Animator is on the entering
                // child.
                collision.gameObject.transform.parent.gameObject.GetComponent<Cactus>().enabled = true;
                collision.gameObject.GetComponent<Animator>().enabled = true;
                break;
            case "ptatformledown":
                if (collision.gameObject.GetComponent<ScrollbarObject>())
                {
                    collision.gameObject.GetComponent<ScrollbarObject>().enabled = true;
                }
                break;
            case "ptatformledownup":
                if (collision.gameObject.GetComponent<Updown>())
                {
                    collision.gameObject.GetComponent<Updown>().enabled = true;
                }
                break;
            case "ptatformleftright":
                // Objects with this tag must carry ScrollbarObject, because this case does not
                // check for it.
                collision.gameObject.GetComponent<ScrollbarObject>().enabled = true;
                break;
            case "chong":
                if (collision.gameObject.GetComponent<CastleFireball>())
                {
                    collision.gameObject.GetComponent<CastleFireball>().enabled = true;
                    // The fireball script is enabled before ShowPatical is called on it.
                    collision.gameObject.GetComponent<CastleFireball>().ShowPatical();
                }
                break;
            case "cannon":
                if (collision.gameObject.GetComponent<Cannon>())
                {
                    collision.gameObject.GetComponent<Cannon>().enabled = true;
                }
                break;
        }

    }
    void OnTriggerExit2D(Collider2D collision)
    {
        switch (collision.gameObject.tag)
        {
           
        }
    }
}
