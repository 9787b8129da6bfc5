/*
 * Scores the final flag by distin, shows the bonus on the flag's canvas text, adds it through
 * Uimanager and sets iswin, which stops the timer in Uimanager.Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Win : MonoBehaviour
{
    public float distin;
    int score;
    public void win()
    {
        // A distin of zero or less matches no branch, so score keeps its last value. For example,
        // 1.7 gives 1500.
        if (distin > 0 && distin < 1.5f)
        {
            score = 1000;
        }
        if (distin >= 1.5f && distin < 2)
        {
            score = 1500;
        }
        if (distin >= 2)
        {
            score = 2000;
        }
        GameObject.Find("Map1").gameObject.transform.FindChild("flag_stand").transform.FindChild("Canvas").GetChild(0).gameObject.GetComponent<Text>().text = score.ToString();
        Uimanager.instance.UpDateData(score, 0);
        if (Soundmanager.instance != null)
        {
            Soundmanager.instance.SetSoundBackground("levelclear");
        }
        Camerafolow.instance.inbosst = true;
        PlayerMoving.instance.iswin = true;
    }
    
}
