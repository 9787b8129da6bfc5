/*
 * Makes a puff rise, grow and fade, then deactivates the object once its first child's sprite is
 * fully transparent.
 */
using UnityEngine;

public class Smoke : MonoBehaviour
{
    public float speed;
    public float upscale;
    public float speecolol;
    Color cl;
    // Use this for initialization
    void Start()
    {
        cl = transform.GetChild(0).GetComponent<SpriteRenderer>().color;
    }

    void FixedUpdate()
    {
        // Alpha drops by speecolol per physics step, so 0.02 fades from 1 to 0 in 50 steps, one
        // second at the default rate; the growth in Update is per frame, not per second.
        cl.a -= speecolol;
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = cl;
        if (cl.a <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    void Update()
    {
        transform.Translate(0, speed * Time.deltaTime, 0);
        transform.localScale += new Vector3(upscale, upscale, upscale);
    }
}
