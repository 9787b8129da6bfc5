/*
 * Forwards NecAni to Uimanager.Callanimation, moving the shop index forward.
 */
using UnityEngine;

public class anishop : MonoBehaviour {

    public void NecAni()
    {
        Uimanager.instance.Callanimation();
    }
}
