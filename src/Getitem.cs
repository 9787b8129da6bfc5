/*
 * Keeps an effect sprite on the player's position every frame and lets other code show or hide it
 * by switching its Animator and SpriteRenderer together. The static instance holds the most
 * recently started copy.
 */
using UnityEngine;

public class Getitem : MonoBehaviour
{

    Transform taget;
    public static Getitem instance;
    // Use this for initialization
    void Start()
    {
        // PlayerMoving.instance must already be set when this Start runs.
        taget = PlayerMoving.instance.gameObject.transform;
        instance = this;
    }
    public void OnEnableefct()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;
    }
    public void offatip()
    {
        GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
    }
    // Update is called once per frame
    void Update()
    {
        transform.position = taget.position;
    }
}
