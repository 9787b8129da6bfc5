/*
 * Saves a screenshot every frame into a folder, with game time fixed at frameRate frames per
 * second.
 */
using UnityEngine;
using System.IO;
public class ExampleClass : MonoBehaviour
{
    public string folder = "ScreenshotFolder";
    public int frameRate = 25;

    void Start()
    {
        Time.captureFramerate = frameRate;
        Directory.CreateDirectory(folder);
    }

    void Update()
    {
        // With D04, frame 7 gives "ScreenshotFolder/0007 shot.png".
        string name = string.Format("{0}/{1:D04} shot.png", folder, Time.frameCount);
        Application.CaptureScreenshot(name);
    }
   
}
