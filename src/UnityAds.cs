/*
 * Button handler that shows a full-screen ad through AdmobControl.
 */
using UnityEngine;

public class UnityAds : MonoBehaviour {
	public void clicadd()
    {
        FindObjectOfType<AdmobControl>().ShowFullBanner();
    }
}
