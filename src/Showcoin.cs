/*
 * While isshow is true, spawns a copy of fct 0.5 units below this object every timedelay seconds.
 */
using UnityEngine;

public class Showcoin : MonoBehaviour
{

   public float timedelay;

    float time;

    public bool isshow;
    public GameObject fct;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isshow)
        {
            time += Time.deltaTime;
            // Resetting time to 0 drops any overshoot, so with long frames the intervals run
            // slightly longer than timedelay.
            if (time >= timedelay)
            {
                time = 0;
                Instantiate(fct, new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z), Quaternion.identity);
            }
        }
    }
}
