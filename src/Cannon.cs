/*
 * Fires one reused bullet, made once in Start as a child of the cannon. GetBuleet resets the
 * bullet to the muzzle, and FixedUpdate keeps it flying and spinning while it is active.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
    public GameObject bullet;
    GameObject getbulet;
    public bool down;
    // Use this for initialization
    void Start () {
        // A single bullet is created here, and every later shot reuses it.
        getbulet = Instantiate(bullet, transform.position, transform.rotation) as GameObject;
        getbulet.SetActive(true);
        getbulet.transform.SetParent(gameObject.transform);
        GetComponent<Animator>().SetInteger("ban", 1);
        // PlayerPrefs returns 0 when "mfx" has never been saved, which mutes the cannon.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("mfx");
    }
    void Repead () {
        transform.GetChild (0).gameObject.SetActive (false);
        GetComponent<Animator> ().SetInteger ("ban", 1);
    }
    public void GetBuleet () {
        GetComponent<AudioSource>().Play();
        // The bullet goes back to the cannon's position before each shot, with its collider on
        // again.
        getbulet.transform.position = transform.position;
        getbulet.GetComponent<CircleCollider2D>().enabled = true;
        getbulet.SetActive(true);
        down = false;
        transform.GetChild(0).gameObject.SetActive(true);
        GetComponent<Animator>().SetInteger("ban", 0);
        // After 4 s, Repead hides the first child and sets "ban" back to 1.
        Invoke("Repead", 4);
    }
    void FixedUpdate () {
        if (getbulet != null) {
            if (getbulet.active) {
                if (down) {
                    // With down set, the bullet falls at 6 units/s; otherwise it flies left at 6
                    // units/s. It turns 16 degrees each physics step.
                    getbulet.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -6);
                } else {
                    getbulet.GetComponent<Rigidbody2D>().velocity = new Vector2(-6, 0);
                }
                getbulet.transform.Rotate(0, 0, 16);
            }
        }
    }
}
