/*
 * Keeps one audio object alive across scenes and stores volumes in PlayerPrefs under "sfx" and
 * "mfx", both defaulting to 1. Start gathers effect sources from the second child and background
 * tracks from the first, applies the saved volumes, and plays "backgrod" in the Main scene.
 * SetSoundBackground plays only the tracks with a given name, and Loadingleveagain chooses that
 * name from the level number. The two slider handlers change the live volumes and save them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Soundmanager : MonoBehaviour {
    public List<AudioSource> audi = new List<AudioSource>();
   
    public List<AudioSource> audibg = new List<AudioSource>();
    private AudioSource backgroupsound;
    public AudioSource uiclic;
    public static Soundmanager instance;
    public AudioSource jump;
    public AudioSource killenamysaudo;
    public AudioSource over;
    public AudioSource coin;
    public AudioSource hitblock;
    public AudioSource mushroom_appear;
    public AudioSource mushroom_catch;
    public AudioSource falling_block;
    public AudioSource killed_by_bullet;
    public AudioSource pipe_enter;
    public AudioSource levelclear;
    public AudioSource flag_down;
    public AudioSource shot;
    public AudioSource high_score;
    // Use this for initialization
    void Start()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        // The first child's first child; its volume follows the "sfx" slider.
        backgroupsound = gameObject.transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<AudioSource>();
        if (!PlayerPrefs.HasKey("sfx"))
        {
            PlayerPrefs.SetFloat("sfx", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("mfx"))
        {
            PlayerPrefs.SetFloat("mfx", 1);
            PlayerPrefs.Save();
        }
        // Child 1 holds the effect sources and child 0 the background tracks, each in hierarchy
        // order.
        foreach (Transform trs in transform.GetChild(1).transform)
        {
            audi.Add(trs.GetComponent<AudioSource>());
        }
        foreach (Transform trsbg in transform.GetChild(0).transform)
        {
            audibg.Add(trsbg.GetComponent<AudioSource>());
        }
        SetSoundStart();
        if (Application.loadedLevelName == "Main")
        {
            SetSoundBackground("backgrod");
        }
        
        else
        {

        }
    }
    /// <summary>
    /// The level number is the scene name from index 2 onward, so names look like "lv15". Levels
    /// 10, 20 and 30 get "castle_music", and levels 1–9 and 11–19 get "backgrod". Any other number
    /// leaves the current track unchanged, and a non-numeric suffix makes int.Parse throw.
    /// </summary>
    public void Loadingleveagain()
    {
        string namesence = Application.loadedLevelName;
        string nub = namesence.Substring(2);
        int numberscene = int.Parse(nub);
        if (numberscene <=30)
        {
            
            if ( numberscene < 10 || (numberscene > 10 && numberscene < 20))
            {
                SetSoundBackground("backgrod");
            }
            else if(numberscene == 10 || numberscene == 20 || numberscene == 30)
            {
                SetSoundBackground("castle_music");
            }
        }
        else
        {

        }
    }
    /// <summary>
    /// Matches tracks by GameObject name and deactivates every other track, so when no name
    /// matches, all tracks go silent.
    /// </summary>
    public void SetSoundBackground(string namesound)
    {
      
        for (int i = 0; i < audibg.Count; i++)
        {
            if(audibg[i].gameObject.name == namesound)
            {
                audibg[i].gameObject.SetActive(true);
                audibg[i].Play();
            }
            else
            {
                audibg[i].gameObject.SetActive(false);

            }
        }
    }
    public void UiClic()
    {
        uiclic.Play();
    }
    /// <summary>
    /// Effect sources in audi take "mfx" and background tracks in audibg take "sfx", the same
    /// pairing the slider handlers below use.
    /// </summary>
    void SetSoundStart()
    {
        for (int i = 0; i < audi.Count; i++)
        {
                audi[i].volume = PlayerPrefs.GetFloat("mfx");
        }
        for (int j = 0; j < audibg.Count; j++)
        {
                audibg[j].volume = PlayerPrefs.GetFloat("sfx");
        }
    }
    public void SetdataSoundsfx(Slider getvavue)
    {
   
        backgroupsound.volume = getvavue.value;
        for (int j = 0; j < audibg.Count; j++)
        {
            audibg[j].volume = getvavue.value;
        }
        PlayerPrefs.SetFloat("sfx", getvavue.value);
        PlayerPrefs.Save();
    }
    public void SetdataSoundmfx(Slider getvavue)
    {
        for (int i = 0; i < audi.Count; i++)
        {
            audi[i].volume = getvavue.value;
        }
        PlayerPrefs.SetFloat("mfx", getvavue.value);
        PlayerPrefs.Save();
    }
}
