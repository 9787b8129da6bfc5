/*
 * Follows the player on x, forward only as a rule; both ways in a bonus room or on the way to the
 * castle (inbosst) and while riding a left-right platform (Onbarie). Its own y and z stay as they
 * are set. While FolowOnBost, the background handed to FlowBackGroudBost keeps the camera's x.
 */
using UnityEngine;

public class Camerafolow : MonoBehaviour
{
    public static Camerafolow instance;
    public bool inbosst, Onbarie, FolowOnBost;
    GameObject bostbg;

    void Awake()
    {
        instance = this;
    }
    void LateUpdate()
    {
        float x = PlayerMoving.instance.transform.position.x;
        if (inbosst || Onbarie || x > transform.position.x)
        {
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
        if (FolowOnBost && bostbg != null)
        {
            bostbg.transform.position = new Vector3(transform.position.x, bostbg.transform.position.y, bostbg.transform.position.z);
        }
    }
    public void FlowBackGroudBost(GameObject bost)
    {
        bostbg = bost;
        FolowOnBost = true;
    }
    public void OuretBost()
    {
        transform.position = new Vector3(PlayerMoving.instance.transform.position.x, transform.position.y, transform.position.z);
    }
    public void GetViBer()
    {
        Handheld.Vibrate();
    }
}
