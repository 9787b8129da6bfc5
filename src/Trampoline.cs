/*
 * Starts the trampoline animation when the player enters its trigger; UpPlayer then plays the
 * sound, stops the animation and throws the player upward.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Volume comes from the mfx preference, which is 0 when it was never saved.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("mfx");
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerMoving.instance.amin3D.GetComponent<Animator>().SetBool("jump", false);
            GetComponent<Animator>().SetBool("play", true);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            GetComponent<Animator>().SetBool("play", false);
        }
    }
    public void UpPlayer()
    {

        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().SetBool("play", false);
        PlayerMoving.instance.amin3D.GetComponent<Animator>().SetBool("jump", true);
        // Keeps horizontal speed and sets vertical speed to 18, replacing any fall speed.
        PlayerMoving.instance.GetComponent<Rigidbody2D>().velocity = new Vector2(PlayerMoving.instance.GetComponent<Rigidbody2D>().velocity.x, 18);
    }
}
