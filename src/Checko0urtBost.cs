/*
 * Brings the player back to Map1 behind the same black fade BostUp uses. On the player's entry it
 * zeroes velocity and gravity, disables its collider so this runs once, and starts Delaydown. Map1
 * is cached in Start because GameObject.Find cannot reach it after BostUp switches it off.
 * Delaydown turns Map1 and the water mesh back on, moves the camera 30 left at height 3.36, puts
 * the player at this object's first child with isplay false, fades in, restores gravity and
 * isplay, fades out and hides "bostup", which BostUp's coroutine left active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Checko0urtBost : MonoBehaviour {

    GameObject fien;
    public GameObject DelayOPnen;
    // Use this for initialization
    void Start() {
        fien = GameObject.Find("Map1").gameObject;
        DelayOPnen = Uimanager.instance.gameObject.transform.FindChild("Panelplaying").transform.FindChild("Panel_openbost").gameObject;

    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;


            StartCoroutine(Delaydown());
            GetComponent<BoxCollider2D>().enabled = false;
        }

    }
    IEnumerator Delaydown()
    {
        fien.SetActive(true);
        Water.instance.EnableMesh(true);
        Camerafolow.instance.transform.position = new Vector3(Camerafolow.instance.transform.position.x - 30, 3.36f, Camerafolow.instance.transform.position.z);
        PlayerMoving.instance.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        PlayerMoving.instance.ExitMuving();
        // The first child marks where the player reappears.
        PlayerMoving.instance.transform.position = transform.GetChild(0).transform.position;
        PlayerMoving.isplay = false;
        Color cl;
        cl.r = 0;
        cl.g = 0;
       
        
        cl.b = 0;
        cl.a = 0;
        DelayOPnen.SetActive(true);
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.025f);
            cl.a += 0.05f;
            DelayOPnen.GetComponent<Image>().color = cl;

        }
        PlayerMoving.instance.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        // Gravity comes back from glavity, the same value Scenes.Player gives both the body and
        // that field.
        PlayerMoving.instance.gameObject.GetComponent<Rigidbody2D>().gravityScale = PlayerMoving.instance.glavity;

        PlayerMoving.isplay = true;
        PlayerMoving.instance.gameObject.transform.parent = null;

        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.025f);
            cl.a -= 0.05f;
            DelayOPnen.GetComponent<Image>().color = cl;

        }
        DelayOPnen.SetActive(false);

        // Found by name here, which only works because BostUp's Delaydown made it active again.
        GameObject.Find("bostup").gameObject.SetActive(false);

        yield return 0;
    }
	
}
