/*
 * Carries the player by moving this object in small steps, then moves the player and camera
 * elsewhere behind a black fade. Start detaches the parent to the scene root, caches the
 * Panel_openbost overlay and the "bostup" object, and hides "bostup"; GameObject.Find only sees
 * active objects, so "bostup" must be active then and is later reached through the cached field.
 * When the player enters the trigger, it is stopped, loses its gravity and is parented here so it
 * rides Delaydown(false), which then fades in, places the player, fades out and switches Map1 off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BostUp : MonoBehaviour {

    GameObject fien;
    public GameObject DelayOPnen;

    // Use this for initialization
    void Start() {
        // The parent, not this object, moves to the scene root, so this object's own local offset
        // under it is kept.
        gameObject.transform.parent.transform.SetParent(null);

        DelayOPnen = Uimanager.instance.gameObject.transform.FindChild("Panelplaying").transform.FindChild("Panel_openbost").gameObject;

        fien = GameObject.Find("bostup").gameObject;
        fien.SetActive(false);
    }

    // Update is called once per frame
    void Update() {

    }

    public void GetDeLay(bool up)
    {
        StartCoroutine(Delaydown(up));
    }
    public IEnumerator Delaydown(bool up)
    {
        Water.instance.EnableMesh(false);

        fien.SetActive(true);

        // With up true, 80 steps of -0.05 move it 4 units down over about 1.6 s; with up false the
        // break after i 51 stops it at 52 steps, 2.6 units up.
        for (int i = 0; i < 80; i++)
        {
            yield return new WaitForSeconds(0.02f);
            transform.Translate(0, (up ? -1 : 1) * 0.05f, 0);
            if (!up && i > 50) break;


        }
        if (!up)
        {
            DelayOPnen.SetActive(true);
            Color cl;
            cl.r = 0;
            cl.g = 0;
            cl.b = 0;
            cl.a = 0;
            // 20 steps of 0.05 bring alpha from 0 to 1 in about 0.5 s; the fade out below mirrors
            // this.
            for (int i = 0; i < 20; i++)
            {
                yield return new WaitForSeconds(0.025f);
                cl.a += 0.05f;
                DelayOPnen.GetComponent<Image>().color = cl;

            }
            // The player is still parented here; velocity is zeroed and gravity restored from
            // glavity before it is detached, so it falls normally from its new spot.
            PlayerMoving.instance.transform.Translate(2, 7, 0);
            PlayerMoving.instance.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            PlayerMoving.instance.gameObject.GetComponent<Rigidbody2D>().gravityScale = PlayerMoving.instance.glavity;
            PlayerMoving.instance.gameObject.transform.parent = null;

            Camerafolow.instance.transform.position = new Vector3(Camerafolow.instance.transform.position.x + 5.2f, 15, Camerafolow.instance.transform.position.z);

            for (int i = 0; i < 20; i++)
            {
                yield return new WaitForSeconds(0.025f);
                cl.a -= 0.05f;
                DelayOPnen.GetComponent<Image>().color = cl;

            }
            DelayOPnen.SetActive(false);

            GameObject.Find("Map1").gameObject.SetActive(false);

        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
            collision.gameObject.transform.parent = gameObject.transform;


            StartCoroutine(Delaydown(false));
            // Disabling the collider means later entries do not start a second coroutine.
            GetComponent<BoxCollider2D>().enabled = false;
        }

    }
}
