/*
 * Exposes Destroids, which destroys this whole game object when it is called.
 */
using UnityEngine;

public class BumBom : MonoBehaviour
{
    GameObject b1, b2, b3, b4;
    // Use this for initialization
    void Start()
    {

    }

    public void Destroids()
    {
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
