/*
 * Walks a crab sideways and mirrors it when the line from st to en finds no "title" collider, or
 * when its trigger meets anything other than the player, "sowanimation" or a coin.
 */
using UnityEngine;

public class Crab : MonoBehaviour {
    public Transform st, en;
    public float speed;

	void FixedUpdate () {
        transform.Translate(speed * Time.deltaTime, 0, 0);
        bool ischeck = Physics2D.Linecast(st.position, en.position, 1 << LayerMask.NameToLayer("title"));
        if (!ischeck) {
            transform.localScale = new Vector3 (transform.localScale.x * -1, 1, 1);
        }
    }
    void OnTriggerEnter2D (Collider2D collision) {
        // Every other trigger contact mirrors the crab.
        if (collision.gameObject.tag != "Player" && collision.gameObject.tag != "sowanimation" && collision.gameObject.tag != "coin") {
            transform.localScale = new Vector3(transform.localScale.x * -1, 1, 1);
        }
    }
}
