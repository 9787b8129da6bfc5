/*
 * Moves the first child down 1.2 units and back up again in an endless cycle that starts whenever
 * this object is enabled. The child's Animator runs only while the child is up.
 */
using UnityEngine;
using System.Collections;

public class Cactus : MonoBehaviour {
    IEnumerator ShowObect (bool down, GameObject move) {
        // The int range 2 to 8 excludes 8, so the wait lasts 2 to 7 whole seconds.
        yield return new WaitForSeconds(Random.Range(2, 8));
        // Eighty steps of 0.015 move the child 1.2 units over about 1.6 s.
        for (int i = 0; i < 80; i++) {
            yield return new WaitForSeconds(0.02f);
            if (move != null) {
                move.transform.Translate(0, down ? -0.015f : 0.015f, 0);
            }
        }
        if (down) {
           
            // The child stays hidden 3 s longer before it rises.
            yield return new WaitForSeconds(3);
        }
        if(move != null) {
            move.GetComponent<Animator>().enabled = !down;
            StartCoroutine (ShowObect(!down, transform.GetChild (0).gameObject));
        }
        
    }
    void OnEnable () {
        StartCoroutine (ShowObect(true, transform.GetChild (0).gameObject));
    }
}
