/*
 * Spawns one copy of instance at each object tagged dm, but only when posittion was left empty in
 * the inspector. A list filled in beforehand spawns nothing. Each spawn uses the tagged object's
 * position and no rotation.
 */
using UnityEngine;
using System.Collections.Generic;
public class Createtuket : MonoBehaviour {
    public GameObject instance;
    public List<GameObject> posittion = new List<GameObject>();
    // Use this for initialization
    void Start () {
	    if(posittion.Count == 0)
        {
            posittion.AddRange(GameObject.FindGameObjectsWithTag("dm"));
            for (int i = 0; i < posittion.Count; i++)
            {
                Instantiate(instance, posittion[i].transform.position, Quaternion.identity);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
