/*
 * Drives the level-select and shop menu, and keeps all progress in PlayerPrefs. Start seeds the
 * default keys and builds the level buttons through HandingListButton, which reads "openlv" and
 * the per-level "starlvN" keys to lock buttons and show stars. PlayLevel writes "nowlv" and loads
 * the level scene. BuyCoinoffline spends "gold" on one-time items, then calls Updadecoin to
 * refresh the gold label and replay the shop entry animations. Exitshop undoes those animations
 * and empties the list that Updadecoin fills, so the two pair up for each shop visit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MainMenuManger : MonoBehaviour {
    public GameObject Listbutton;
    /// <summary>
    /// Assigned in Start, so other code can reach the menu without holding a reference.
    /// </summary>
    public static MainMenuManger instance;
    /// <summary>
    /// Level buttons in hierarchy order; index i is level i+1.
    /// </summary>
    public List<GameObject> allbtn = new List<GameObject>();
    /// <summary>
    /// Shop items queued for Callanimation; Updadecoin fills it and Exitshop empties it.
    /// </summary>
    public List<GameObject> ani = new List<GameObject>();
    public Text Godd; 
    public Transform list;
    /// <summary>
    /// Index of the next item in ani that Callanimation will play.
    /// </summary>
    int check;
    public GameObject Coiibuy;
    public GameObject Moneybuy;
    public List<GameObject> bglevel = new List<GameObject>();
    public Transform tr;
    // Use this for initialization
    void Start () {
        instance = this;
        HandingListButton();
        // The presence of "str" alone decides whether all three item flags get their defaults; 0
        // means not owned.
        if (!PlayerPrefs.HasKey("str"))
        {
              PlayerPrefs.SetInt("str" , 0);
            PlayerPrefs.SetInt("loll", 0);
            PlayerPrefs.SetInt("shi", 0);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("gold"))
        {
            PlayerPrefs.SetInt("gold" ,  0);
            PlayerPrefs.Save();
        }
        // Background images are taken in the child order of tr, so the lv passed to ShowBgSeled is
        // a child index.
        foreach (Transform trs in tr)
        {
            bglevel.Add(trs.gameObject);
        }
    }
    public void HandingListButton()
    {
        // Buttons sit two levels below Listbutton: first the groups, then the buttons inside them.
        foreach (Transform sgi in Listbutton.transform)
        {
            foreach (Transform sg in sgi.transform)
            {
                allbtn.Add(sg.gameObject);
            }
        }
        // Stars for every level are seeded only when "starlv1" is missing; for example, 30 buttons
        // give starlv1 to starlv30, all set to 0.
        if (!PlayerPrefs.HasKey("starlv1"))
        {
            for (int i = 1; i <= allbtn.Count; i++)
            {
                PlayerPrefs.SetInt("starlv" + i.ToString(), 0);
                PlayerPrefs.Save();
            }
        }
        // The default of 1 leaves only the first button unlocked.
        if (!PlayerPrefs.HasKey("openlv"))
        {
            PlayerPrefs.SetInt("openlv", 1);
            PlayerPrefs.Save();
        }
        Debug.Log("thees giowis " +  PlayerPrefs.GetInt("starlv" + 1.ToString()));
        for (int i = 0; i < allbtn.Count; i++)
        {
            // Button i is unlocked while i < openlv. With openlv 3, indices 0–2 (levels 1–3) show
            // their number and the rest show the "hide" cover.
            if(i < PlayerPrefs.GetInt("openlv"))
            {
                allbtn[i].transform.FindChild("hide").gameObject.SetActive(false);
                allbtn[i].transform.FindChild("Text").gameObject.SetActive(true);
            }
            else
            {
                allbtn[i].transform.FindChild("hide").gameObject.SetActive(true);
                allbtn[i].transform.FindChild("Text").gameObject.SetActive(false);
            }
            allbtn[i].transform.FindChild("Text").gameObject.GetComponent<Text>().text = (i + 1).ToString();
            // A star count of 1 to 3 turns on that many children of "onstar", and 0 hides both
            // star groups. Any other value matches no case and leaves the stars as they were
            // placed in the scene.
            switch (PlayerPrefs.GetInt("starlv" + (i + 1).ToString()))
            {
                case 0:
                    allbtn[i].transform.FindChild("offstar").gameObject.SetActive(false);
                    allbtn[i].transform.FindChild("onstar").gameObject.SetActive(false);
                    break;
                case 1:
                    allbtn[i].transform.FindChild("offstar").gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(0).gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(1).gameObject.SetActive(false);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(2).gameObject.SetActive(false);
                    break;
                case 2:
                    allbtn[i].transform.FindChild("offstar").gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(0).gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(1).gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(2).gameObject.SetActive(false);
                    break;
                case 3:
                    allbtn[i].transform.FindChild("offstar").gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(0).gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(1).gameObject.SetActive(true);
                    allbtn[i].transform.FindChild("onstar").transform.GetChild(2).gameObject.SetActive(true);
                    break;
            }
        }
    }
    /// <summary>
    /// The level number comes from the button's own text, so the label must stay a plain integer or
    /// int.Parse throws. For example, text "5" with openlv 7 stores nowlv 5 and loads scene "lv5",
    /// while text "8" with openlv 7 does nothing.
    /// </summary>
    public void PlayLevel(Text lv)
    {
        if(int.Parse(lv.text) <= PlayerPrefs.GetInt("openlv"))
        {
            PlayerPrefs.SetInt("nowlv", int.Parse(lv.text));
            PlayerPrefs.Save();
            Application.LoadLevel("lv" + lv.text);
        }
        else
        {

        }
    }
    public void Ourt()
    {
        Application.Quit();
    }
    /// <summary>
    /// Copies the saved volumes into the two sliders so they open at their stored positions.
    /// </summary>
    public void OpenSetting()
    {
        transform.FindChild("Mainmenu").transform.FindChild("Panel_setting").transform.FindChild("Panel_setting").transform.FindChild("Slider_sfx").GetComponent<Slider>().value = PlayerPrefs.GetFloat("sfx");
        transform.FindChild("Mainmenu").transform.FindChild("Panel_setting").transform.FindChild("Panel_setting").transform.FindChild("Slider_mfx").GetComponent<Slider>().value = PlayerPrefs.GetFloat("mfx");
    }
    public void BuyCoinoffline(string name)
    {
        // One message panel is shared by every purchase outcome.
        GameObject panelshow = transform.FindChild("Panel_shop").transform.FindChild("PanelshowInfor").gameObject;
        switch (name)
        {
            case "str":
                // A flag of 1 means the item is owned. An owned item is skipped without a message,
                // before gold is checked.
                if (PlayerPrefs.GetInt("str") != 1)
                {
                    // Costs are Strawberry 200, Lollipop 300 and Shield 250; for example, 250 gold
                    // buys the Strawberry and leaves 50.
                    if (PlayerPrefs.GetInt("gold") >= 200)
                    {
                        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 200);
                        PlayerPrefs.Save();
                        StartCoroutine(ShowInforBuyItem("You got Strawberry success !", panelshow));
                        PlayerPrefs.SetInt("str", 1);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        StartCoroutine(ShowInforBuyItem("you do not have enough money !", panelshow));
                    }
                }
                break;
            case "loll":
                if (PlayerPrefs.GetInt("loll") != 1)
                {
                    if (PlayerPrefs.GetInt("gold") >= 300)
                    {
                        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 300);
                        PlayerPrefs.Save();
                        StartCoroutine(ShowInforBuyItem("You got Lollipop success !", panelshow));
                        PlayerPrefs.SetInt("loll", 1);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        StartCoroutine(ShowInforBuyItem("you do not have enough money !", panelshow));
                    }
                }
                break;
            case "shi":
                if (PlayerPrefs.GetInt("shi") != 1)
                {
                    if (PlayerPrefs.GetInt("gold") >= 250)
                    {
                        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 250);
                        PlayerPrefs.Save();
                        StartCoroutine(ShowInforBuyItem("You got Shield success !", panelshow));
                        PlayerPrefs.SetInt("shi", 1);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        StartCoroutine(ShowInforBuyItem("you do not have enough money !", panelshow));
                    }
                }
                break;
            // These two cases only write their flags and involve no gold.
            case "sho":
                PlayerPrefs.SetInt("sho", 0);
                PlayerPrefs.Save();
                break;
            case "show":
                PlayerPrefs.SetInt("show", 1);
                PlayerPrefs.Save();
                break;
        }
        // Runs for every name, bought or not, so the gold label always matches the saved value.
        Updadecoin();
    }
    void OnEnable()
    {
     
    }
    /// <summary>
    /// Sets the text first, then fades the panel in and out over 80 steps of 0.05 s, about 4 s.
    /// Alpha rises by 0.025 for 40 steps to 1.0, then falls back to 0 before the panel is hidden.
    /// </summary>
    public IEnumerator ShowInforBuyItem(string infor ,GameObject _object)
    {
        _object.transform.GetChild(0).gameObject.GetComponent<Text>().text = infor;
        _object.SetActive(true);
        Color cl = _object.GetComponent<Image>().color;
        cl.a = 0;
        for (int i = 0; i < 80; i++)
        {
            
            yield return new WaitForSeconds(0.05f);
            if(i < 40)
            {
                cl.a += 0.025f;
            }
            else
            {
                cl.a -= 0.025f;
            }
            _object.GetComponent<Image>().color = cl;
        }
        _object.SetActive(false);
    }
 
    public void Updadecoin()
    {
        Godd.text = "Golds: " + PlayerPrefs.GetInt("gold").ToString();
        // Restarts the sequence at the first item before ani is extended from the children of
        // list.
        check = 0;
        foreach (Transform trf in list)
        {
            ani.Add(trf.gameObject);
        }
        Callanimation();
    }
    /// <summary>
    /// Plays one item per call and schedules itself again 0.15 s later. With 3 items: at check 0 it
    /// schedules and plays item 0; at check 1 it schedules and plays item 1; at check 2, which is
    /// not below 2, it plays item 2 without scheduling, ending the chain.
    /// </summary>
    private void Callanimation()
    {
        if (check < ani.Count - 1)
        {
            Invoke("Callanimation" , 0.15f);
        }
        // Keeps the index valid when list has no children.
        if (ani.Count != 0)
        {
            ani[check].GetComponent<Animator>().enabled = true;
            ani[check].GetComponent<Animator>().Play("shoping" , 0);
            check++;
        }
    }
    /// <summary>
    /// A scale of zero keeps the items hidden until the next animation plays them. Clearing ani
    /// lets Updadecoin rebuild it on the next visit.
    /// </summary>
    public void Exitshop()
    {
        for (int i = 0;i < ani.Count;i ++)
        {
            ani[i].GetComponent<Animator>().enabled = false;
            ani[i].gameObject.transform.localScale = new Vector3(0, 0, 1);
        }
        ani.Clear();
    }
    public void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Enlarges the chosen payment option to 1.2 and shrinks the other to 0.9 to mark the
    /// selection.
    /// </summary>
    public void BuyCoin(bool coin)
    {
        if (coin)
        {
            Coiibuy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Moneybuy.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
        else
        {
            Moneybuy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Coiibuy.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }
    }
    public void ShowBgSeled(int lv)
    {
        StartCoroutine(DelayBgAnPall(lv));
    }
    /// <summary>
    /// Moves the chosen background to sibling index 3, so it draws above siblings 0–2. It then
    /// fades in from transparent white, gaining 0.05 alpha every 0.02 s over 20 steps, and reaches
    /// 1.0 after about 0.4 s.
    /// </summary>
    public IEnumerator DelayBgAnPall(int lv)
    {
        Color clup = Color.white;
        clup.a = 0;
        bglevel[lv].transform.SetSiblingIndex(3);
        for (int i = 0;i < 20; i++)
        {
            clup.a += 0.05f;
            bglevel[lv].GetComponent<Image>().color = clup;
            yield return new WaitForSeconds(0.02f);
        }
    }
}
