/*
 * Moves a fireball back and forth between the sibling transforms "min" and "max", flipping it
 * vertically at each end. ShowPatical switches on its first child.
 */
using UnityEngine;
using UnityEngine.UI;
public class CastleFireball : MonoBehaviour
{
    Transform min, max, taget;
    public float speed;
    Slider slider;
    // Use this for initialization
    void Start()
    {
        min = transform.parent.transform.FindChild("min").transform;
        max = transform.parent.transform.FindChild("max").transform;
        taget = max;
    }
    public void ShowPatical()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, taget.position, speed * Time.deltaTime);
        // MoveTowards lands exactly on the target, so the Vector3 equality at each end is reached.
        if (transform.position == min.position)
        {
            taget = max;
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        if (transform.position == max.position)
        {
            taget = min;
            transform.localScale = new Vector3(0.5f, -0.5f, 0.5f);
        }

    }
}
