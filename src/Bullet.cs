/*
 * The shot of a player in fire mode: flies along Style, knocks out the enemy it touches (100
 * score), and goes on touching anything solid other than the player, or after 3 seconds.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public enum Stylemoving {
        left, right
    }
    public Stylemoving Style;
    public float speed = 8;
    // Use this for initialization
    void Start () {
        Destroy(gameObject, 3);
    }
    // Update is called once per frame
    void Update () {
        transform.Translate((Style == Stylemoving.right ? speed : -speed) * Time.deltaTime, 0, 0);
    }
    void OnTriggerEnter2D (Collider2D other) {
        switch (other.gameObject.tag) {
            case "saudo":
            case "snail":
            case "frog":
            case "bird":
            case "crab":
            case "fish":
            case "octopus":
                Destroy(other.gameObject);
                Uimanager.instance.UpDateData(100, 0);
                Uimanager.instance.nowenmylength++;
                Gone();
                break;
            case "Player":
                break;
            default:
                if (!other.isTrigger) {
                    Gone();
                }
                break;
        }
    }
    void Gone () {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
