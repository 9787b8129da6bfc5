/*
 * Runs one level's HUD and flow. Start seeds the maxscore0 to maxscore50 prefs if missing and
 * resets the static score, timer and gold unless PlayerMoving.continued is set. It then starts
 * DelayStartleave, which picks a loading panel from the level number in the scene name, reapplies
 * power-up flags saved in PlayerPrefs, freezes enemies, slides the start panels away and only then
 * sets isplay. Update counts the timer down while playing and calls OnDie at zero; UpDateData adds
 * to score and gold. OnDie and Win add the run's gold to the saved "gold" pref, and NeckLevel
 * saves mushroom flags that the next scene's DelayStartleave reads and clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Uimanager : MonoBehaviour
{

    //khai báo các biến
    public static Uimanager instance;
    /// <summary>
    /// Filled by CheckStar with every object found under the seven enemy tags at that moment.
    /// </summary>
    public List<GameObject> enamy = new List<GameObject>();
    /// <summary>
    /// Holds objects tagged "coin" and "itemblock", while coinlenth counts only "coin".
    /// </summary>
    public List<GameObject> coin = new List<GameObject>();
    /// <summary>
    /// Children of list, added on each OpenShop(true) and emptied by Exitshop.
    /// </summary>
    public List<GameObject> ani = new List<GameObject>();
    /// <summary>
    /// Static, so the value outlives a scene load; Start resets score, timer and gold only when
    /// PlayerMoving.continued is false.
    /// </summary>
    public static int score;
    public static float timer;
    /// <summary>
    /// Gold earned in this run only; the HUD shows it added to the saved "gold" pref.
    /// </summary>
    public static int gold;
    //hiển thị số score,time,gold ở màng hình
    public Text scoretxt;
    public Text timetxt;
    public Text goldtxt;
    public GameObject PanelLost;
    public GameObject PanelShowinfor;
    public Text Showlost;
    public GameObject Startlv;
    /// <summary>
    /// Win turns nowcoinlenth/coinlenth and nowenmylength/enmylength into star percentages;
    /// coinlenth is set in CheckStar.
    /// </summary>
    public int coinlenth;
    public int nowcoinlenth;
    public int enmylength;
    public int nowenmylength;
    /// <summary>
    /// One-shot guard so the low-time pulse is started only once per scene.
    /// </summary>
    bool timeourt;
    //hình ảnh của các hiện đồ bên cửa hàng
    public Transform list;
    public static bool die;
    public static bool isplay;
    public static bool ispause;
    /// <summary>
    /// Index into ani that Callanimation moves forward.
    /// </summary>
    int check;
    int gettexint;
    int add = 1;
    public Text SHOW;
    /// <summary>
    /// Exponentially smoothed frame time used for the FPS text.
    /// </summary>
    float deltaTime;
    float time;
    public GameObject Coiibuy;
    public GameObject Moneybuy;
    static  Dictionary<string, int> bi;

    void Awake()
    {
        instance = this;
        // Keeps Update from running the timer until DelayStartleave finishes its intro.
        isplay = false;
        timeourt = true;
    }
    void Start()
    {
        SHOW = transform.FindChild("Text").gameObject.GetComponent<Text>();
        // If maxscore1 is absent, writes 0 to the 51 keys maxscore0 through maxscore50.
        if (!PlayerPrefs.HasKey("maxscore1"))
        {
            for (int i = 0; i <= 50; i++)
            {
                PlayerPrefs.SetInt("maxscore" + i, 0);
                PlayerPrefs.Save();
            }
        }
        // When continued is set, score, timer and gold keep the values from the previous scene.
        if (!PlayerMoving.continued)
        {
            SetDataOnPlay();
        }
        scoretxt.text = score.ToString();
        goldtxt.text = (PlayerPrefs.GetInt("gold") + gold).ToString();
        StartCoroutine(DelayStartleave());
    }
    /// <summary>
    /// Freezes the level's enemies before play starts. "Bost" stays active only while the tags are
    /// gathered, because FindGameObjectsWithTag returns only active objects.
    /// </summary>
    void CheckStar()
    {
        GameObject.Find("Bost").gameObject.SetActive(true);
        enamy.AddRange(GameObject.FindGameObjectsWithTag("saudo"));
        enamy.AddRange(GameObject.FindGameObjectsWithTag("snail"));
        enamy.AddRange(GameObject.FindGameObjectsWithTag("frog"));
        enamy.AddRange(GameObject.FindGameObjectsWithTag("fish"));
        enamy.AddRange(GameObject.FindGameObjectsWithTag("crab"));
        enamy.AddRange(GameObject.FindGameObjectsWithTag("octopus"));
        enamy.AddRange(GameObject.FindGameObjectsWithTag("bird"));
        coin.AddRange(GameObject.FindGameObjectsWithTag("coin"));
        coin.AddRange(GameObject.FindGameObjectsWithTag("itemblock"));
        coinlenth = GameObject.FindGameObjectsWithTag("coin").Length;
        GameObject.Find("Bost").gameObject.SetActive(false);
        if (Soundmanager.instance != null)
        {
            Soundmanager.instance.Loadingleveagain();
        }
        // Each tag turns off its own behaviour script. Saudo, snail, frog and octopus also lose
        // their Rigidbody2D, and snail, frog and bird stop their Animator. Fish and crab keep
        // their bodies.
        for (int i = 0; i < enamy.Count; i++)
        {
            switch (enamy[i].gameObject.tag)
            {
                case "saudo":
                    enamy[i].GetComponent<BugsEnamy>().enabled = false;
                    Destroy(enamy[i].GetComponent<Rigidbody2D>());
                    break;
                case "snail":
                    enamy[i].GetComponent<SnailEnamy>().enabled = false;
                    enamy[i].GetComponent<Animator>().enabled = false;
                    Destroy(enamy[i].GetComponent<Rigidbody2D>());
                    break;
                case "frog":
                    enamy[i].GetComponent<FlogEnamy>().enabled = false;
                    enamy[i].GetComponent<Animator>().enabled = false;
                    Destroy(enamy[i].GetComponent<Rigidbody2D>());
                    break;
                case "fish":
                    enamy[i].GetComponent<Fish>().enabled = false;
                    break;
                case "crab":
                    enamy[i].GetComponent<Crab>().enabled = false;
                    break;
                case "octopus":
                    enamy[i].GetComponent<Octopus>().enabled = false;
                    Destroy(enamy[i].GetComponent<Rigidbody2D>());
                    break;
                case "bird":
                    enamy[i].GetComponent<Animator>().enabled = false;
                    // Bird-tagged objects can carry a Dragon or a Bird script, so each is disabled
                    // only if present.
                    if (enamy[i].gameObject.GetComponent<Dragon>())
                    {
                        enamy[i].gameObject.GetComponent<Dragon>().enabled=false;
                    }
                    if (enamy[i].gameObject.GetComponent<Bird>())
                    {
                        enamy[i].gameObject.GetComponent<Bird>().enabled = false;
                    }
                    if (enamy[i].gameObject.GetComponent<Spider>())
                    {
                    }
                    
                    break;
                default:
                    break;
            }
        }
        for (int i = 0; i < coin.Count; i++)
        {

        }
    }

    public void SetDataOnPlay()
    {
        score = 0;
        timer = 400;
        gold = 0;
    }
    /// <summary>
    /// Reads the level number as everything after the first two characters of the scene name;
    /// int.Parse throws if that part is not a number.
    /// </summary>
    IEnumerator DelayStartleave()
    {
        ItemManager.Instance.isbigmushroom = false;
        ItemManager.Instance.isbigmushroomfile = false;
        string getlevw = Application.loadedLevelName;
        string Str1 = getlevw.Substring(2);
        int checkvalue = int.Parse(Str1);
        // Empty fallback object, so the later SetActive calls always have a target, even for
        // numbers above 60 that are not multiples of 10.
        GameObject loading = new GameObject();
        // Multiples of 10 get panel child 3; otherwise 1 to 20 get child 0, 21 to 40 child 1, and
        // 41 to 60 child 2. For example 30 picks child 3 and 25 picks child 1.
        if (checkvalue % 10 == 0)
        {
            loading = Startlv.transform.FindChild("Panel_loading").gameObject.transform.GetChild(3).gameObject;
            loading.SetActive(true);
        }
        else
        {
            if (checkvalue <= 20)
            {
                loading = Startlv.transform.FindChild("Panel_loading").gameObject.transform.GetChild(0).gameObject;
                loading.SetActive(true);
            }
            if(checkvalue > 20 && checkvalue<=40)
            {
                loading = Startlv.transform.FindChild("Panel_loading").gameObject.transform.GetChild(1).gameObject;
                loading.SetActive(true);
            }
            if (checkvalue > 40 && checkvalue<=60)
            {
                loading = Startlv.transform.FindChild("Panel_loading").gameObject.transform.GetChild(2).gameObject;
                loading.SetActive(true);
            }
        }
        // NeckLevel sets "str" when isbigmushroom was true; DelayAniBig runs once here and the
        // flag is reset so it applies to one load only.
        if (PlayerPrefs.GetInt("str") == 1)
        {
            PlayerPrefs.SetInt("str", 0);
            PlayerPrefs.Save();
            PlayerMoving.instance.StartCoroutine(PlayerMoving.instance.DelayAniBig());
        }
        else
        {
            ItemManager.Instance.isbigmushroom = false;
        }
        // Each flag is cleared before its effect starts, so a later load does not repeat it.
        if (PlayerPrefs.GetInt("show") == 1)
        {
            PlayerPrefs.SetInt("show", 0);
            PlayerPrefs.Save();
            ItemManager.showbox = true;
            ItemManager.Instance.StartCoroutine(ItemManager.Instance.ShowBOxHide());
        }
        // "loll" comes from isbigmushroomfile and starts DelayAniBig twice, where "str" starts it
        // once.
        if (PlayerPrefs.GetInt("loll")==1)
        {
            PlayerPrefs.SetInt("loll", 0);
            PlayerPrefs.Save();
            PlayerMoving.instance.StartCoroutine(PlayerMoving.instance.DelayAniBig());
            PlayerMoving.instance.StartCoroutine(PlayerMoving.instance.DelayAniBig());
        }

        if (PlayerPrefs.GetInt("shi") == 1)
        {
            PlayerPrefs.SetInt("shi", 0);
            PlayerPrefs.Save();
            ItemManager.Instance.StartCoroutine(ItemManager.Instance.EnambeItemNotdie());
        }
        if (PlayerPrefs.GetInt("sho")==1)
        {
            PlayerPrefs.SetInt("sho", 0);
            PlayerPrefs.Save();
            ItemManager.Instance.StartCoroutine(ItemManager.Instance.ShowBOxHide());
        }
        Startlv.SetActive(true);
        GameObject up = Startlv.transform.FindChild("Panel_start _up").gameObject;
        GameObject down = Startlv.transform.FindChild("Panel_start _down").gameObject;
        GameObject inforlv = Startlv.transform.FindChild("Text_infor").gameObject;
         
        Text inforlvnow = Startlv.transform.FindChild("Text_infor").gameObject.transform.FindChild("Text_Pause (3)").gameObject.GetComponent<Text>();
        string leve = Application.loadedLevelName;
        // Parsing and printing again drops leading zeros, so a trailing "05" shows as "Level 5".
        leve = (int.Parse(leve.Substring(2))).ToString();
        inforlvnow.text = "Level " + leve;
        yield return new WaitForSeconds(0.5f);
        loading.SetActive(false);
        // Enemies are gathered and frozen only after the half-second loading wait.
        CheckStar();
        up.SetActive(true);
        down.SetActive(true);
        inforlv.SetActive(true);
        loading.SetActive(false);
        yield return new WaitForSeconds(0.2f);

        // 25 steps of 20 units move each panel 500 units apart, taking at least one frame per
        // step.
        for (int i = 0; i < 25; i++)
        {
            yield return new WaitForSeconds(0.01f);
            up.transform.Translate(0, 20, 0);
            down.transform.Translate(0, -20, 0);
        }
        // The timer is set to 400 again here even for a continued run; score and gold are left as
        // they are.
        timer = 400;
        PlayerMoving.isplay = true;
        isplay = true;
        Startlv.SetActive(false);
    }

    /// <summary>
    /// Starts the pop animation only when a value goes up, so zero or negative amounts just refresh
    /// the text. For example, score 100 plus 50 gives 150 and one pulse.
    /// </summary>
    public void UpDateData(int _score, int _gold)
    {
        int showcurruntscore = score;
        score += _score;
        if (showcurruntscore < score)
        {
            StartCoroutine(delayscore(scoretxt.gameObject.transform.parent.gameObject));
        }
        showcurruntscore = gold;
        gold += _gold;
        if (showcurruntscore < gold)
        {
            StartCoroutine(delayscore(goldtxt.gameObject.transform.parent.gameObject));
        }
        scoretxt.text = score.ToString();
        goldtxt.text = (PlayerPrefs.GetInt("gold") + gold).ToString();
    }

    void Update()
    {
        if (isplay && !PlayerMoving.instance.iswin)
        {
            // Drops 2 units per scaled second, so 400 lasts about 200 seconds; with timeScale 0
            // the timer does not move.
            timer -= Time.deltaTime * 2;
            timetxt.text = ((int)timer).ToString();
            // Below 40, the timer text pulses every 0.2 seconds.
            if (timer < 40 && timeourt)
            {
                timeourt = false;
                InvokeRepeating("DelayTimeOurt", 0f, 0.2f);
            }

            // isplay is cleared before OnDie, so this branch fires once.
            if (timer <= 0)
            {
                isplay = false;
                OnDie();
            }
        }
        // Moves 10% toward the latest frame time; a steady 0.016 s frame settles near 63 FPS after
        // rounding.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fps = Mathf.Round(fps);
        SHOW.text = "FPS : " + fps.ToString();
    }
    void DelayTimeOurt()
    {
        StartCoroutine(delayscore(timetxt.gameObject.transform.parent.gameObject));
    }
    /// <summary>
    /// Grows the scale by 0.03 four times and shrinks it four times. It then forces the scale to 1,
    /// so overlapping pulses cannot leave it drifted.
    /// </summary>
    IEnumerator delayscore(GameObject delay)
    {
        for (int i = 0; i < 8; i++)
        {
            yield return new WaitForSeconds(0.01f);
            if (i < 4)
            {
                delay.transform.localScale += new Vector3(0.03f, 0.03f, 0.03f);
            }
            else
            {
                delay.transform.localScale += new Vector3(-0.03f, -0.03f, -0.03f);
            }
        }
        delay.transform.localScale = new Vector3(1, 1, 1);

    }

    /// <summary>
    /// Adds the run's gold to the saved total before the lost panel shows. Showlost reads "Time
    /// Ourt" when the timer reached zero and "You Die" otherwise.
    /// </summary>
    public void OnDie()
    {
        GetComponent<Animator>().SetInteger("diead", 1);
        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + gold);
        PlayerPrefs.Save();
        Showlost.text= timer <=0 ?"Time Ourt":"You Die";
        PanelShowinfor.SetActive(false);
        StartCoroutine(DlayShowMenu());
    }
    /// <summary>
    /// Waits one second before the lost panel and the full-screen ad.
    /// </summary>
    IEnumerator DlayShowMenu()
    {
        yield return new WaitForSeconds(1f);
        PanelLost.SetActive(true);
        FindObjectOfType<AdmobControl>().ShowFullBanner();
    }

    /// <summary>
    /// Reloads the current scene and restores timeScale, which Pause or OpenShop may have set to 0.
    /// </summary>
    public void PlayAgain()
    {
        Application.LoadLevel(Application.loadedLevelName);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Clears continued so the next level starts fresh, and destroys the sound manager object.
    /// </summary>
    public void MainMenu()
    {
        Destroy(Soundmanager.instance.gameObject);
        PlayerMoving.continued = false;
        Time.timeScale = 1;
        Application.LoadLevel("Main");
        FindObjectOfType<AdmobControl>().ReshowBanner();
    }

    /// <summary>
    /// The parameter hides the static ispause field, which this method leaves unchanged.
    /// </summary>
    public void Pause(bool ispause)
    {
        Time.timeScale = (ispause) ? 0 : 1;
        FindObjectOfType<AdmobControl>().ShowFullBanner();
    }


    /// <summary>
    /// Level-complete sequence. It saves the unlock, stars and best score, then counts the score up
    /// on the win panel and plays the star animation.
    /// </summary>
    public IEnumerator Win()
    {
        FindObjectOfType<AdmobControl>().ShowFullBanner();
        string getlevw = Application.loadedLevelName;
        string Str1 = getlevw.Substring(2);
        int checkvalue = int.Parse(Str1);
        // Raises openlv by exactly one when this level's number plus one is above it; on level 5
        // with openlv 5 it becomes 6.
        if (checkvalue + 1 > PlayerPrefs.GetInt("openlv"))
        {
            PlayerPrefs.SetInt("openlv", PlayerPrefs.GetInt("openlv") + 1);
        }
        GameObject winpanel = transform.FindChild("Panelplaying").transform.FindChild("Panel_win").gameObject;
        winpanel.SetActive(true);
        var delayscore = winpanel.transform.FindChild("Text_Score").transform.FindChild("Text_Score").gameObject.GetComponent<Text>();
        var maxscore = winpanel.transform.FindChild("Text_hi (1)").gameObject.transform.FindChild("Text_hi").gameObject.GetComponent<Text>();
        maxscore.text = "";

        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + gold);
        PlayerPrefs.Save();
        GetComponent<Animator>().SetTrigger("win");

        yield return new WaitForSeconds(0.5f);
        int delay = score / 20;
        delayscore.text = delay.ToString();
        delayscore.text = score.ToString();
        var showstar = winpanel.transform.FindChild("Star").transform.FindChild("onstar").gameObject;
        showstar.transform.GetChild(0).gameObject.SetActive(true);
        float nowcoin = nowcoinlenth;
        float allcoin = coinlenth;

        // Percentage of coins collected; 9 of 10 gives 90, which earns a star above 80. Float
        // division by zero does not throw.
        float star = (100.0f / allcoin) * nowcoin;
        int x = 0;
        if (star > 80)
        {
            x++;
        }
        float nowenamy = nowenmylength;
        float allenamy = enmylength;

        // The second star needs more than 70% of enemies, so x ends between 0 and 2.
        star = (100.0f / allenamy) * nowenamy;
        if (star > 70)
        {
            x++;
        }
        // The "starlv"+number key only ever grows.
        if (x > PlayerPrefs.GetInt("starlv" + checkvalue))
        {
            PlayerPrefs.SetInt("starlv" + checkvalue, x);
            PlayerPrefs.Save();
        }
        // Best-score keys use the full scene name, not the number.
        bool newbest = score > PlayerPrefs.GetInt("maxscore" + getlevw);
        if (newbest)
        {
            PlayerPrefs.SetInt("maxscore" + getlevw, score);
            PlayerPrefs.Save();
        }
        // Counts up in 20 steps of 0.03 s using integer math; for score 1000 it shows 50, 100 and
        // so on up to 1000.
        for (int i = 0; i < 20; i++)
        {
            yield return new WaitForSeconds(0.03f);
            delay = score * (i + 1) / 20;
            delayscore.text = delay.ToString();
        }
        showstar.transform.parent.gameObject.GetComponent<Animator>().SetInteger("star", x);
        if (newbest)
        {
            Soundmanager.instance.high_score.Play();
            maxscore.text = "" + score;
        }
        else
        {
            maxscore.text = "" + PlayerPrefs.GetInt("maxscore" + getlevw);
        }
        yield return 0;
    }

    /// <summary>
    /// Builds the next scene name from the first two characters plus the number plus one; a
    /// trailing 14 becomes 15 and 09 becomes 10. Mushroom states are carried over in prefs, not on
    /// ItemManager.
    /// </summary>
    public void NeckLevel()
    {
        PlayerMoving.continued = false;
        if (ItemManager.Instance.isbigmushroom)
        {
            PlayerPrefs.SetInt("str",1);
            PlayerPrefs.Save();
        }
        if (ItemManager.Instance.isbigmushroomfile)
        {
            PlayerPrefs.SetInt("loll", 1);
            PlayerPrefs.Save();
        }
        ItemManager.Instance.isbigmushroom = false;
        ItemManager.Instance.isbigmushroomfile = false;
        string getlevw = Application.loadedLevelName;
        string Str = getlevw.Remove(2);
        int st = int.Parse(getlevw.Substring(2));
        string get = (st + 1).ToString();
        getlevw = Str + get;
        Application.LoadLevel(getlevw);
    }


    ////cửa hàng
    public void OpenShop(bool open)
    {
        // A timeScale of 0 pauses gameplay while the shop is open.
        Time.timeScale = (open) ? 0 :1;
        if (open)
        {

            check = 0;
            // ani is not cleared here, so opening twice without Exitshop adds the children again.
            foreach (Transform a in list)
            {
                ani.Add(a.gameObject);
            }
            Callanimation();

        }
        else
        {
            Exitshop();
        }
    }
    /// <summary>
    /// Moves check forward while it is below the last index, so it stops at ani.Count - 1; an empty
    /// list leaves it alone.
    /// </summary>
    public void Callanimation()
    {
        if (ani.Count != 0 && check < (ani.Count - 1))
        {
            check++;
        }

    }


    public void Exitshop()
    {
        for (int i = 0; i < ani.Count; i++)
        {

        }
        ani.Clear();
    }

    public void UiClicSound()
    {
        // Skips the click sound when no Soundmanager exists.
        if (Soundmanager.instance != null)
        {
            Soundmanager.instance.UiClic();
        }
    }

    /// <summary>
    /// These UI hooks only forward to PlayerMoving.instance, so that object must exist when a
    /// button fires.
    /// </summary>
    public void MovingPlayer(int moving)
    {
        PlayerMoving.instance.MuvingPlayer(moving);
    }

    public void StopMovingPlayer()
    {
        PlayerMoving.instance.ExitMuving();
    }

    public void JumpPlayer(bool isjump)
    {
        PlayerMoving.instance.Jump(isjump);
    }
    public void Down(bool isdown)
    {
        PlayerMoving.instance.Down(isdown);
    }

    public void OpenBost()
    {
        PlayerMoving.instance.OpenBost();
    }
    public void X2Speed(bool isx2)
    {
        PlayerMoving.instance.X2SpeedMuving(isx2);
    }
    public void Onx2speed()
    {
        PlayerMoving.instance.Holl();
    }
    public void ExitHoll()
    {
        PlayerMoving.instance.ExitHoll();
    }
    /// <summary>
    /// Enlarges the chosen purchase option to 1.2 and shrinks the other to 0.7.
    /// </summary>
    public void BuyCoin(bool coin)
    {
        if (coin)
        {
            Coiibuy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Moneybuy.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            Moneybuy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            Coiibuy.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
    }
    /// <summary>
    /// Looks up AdmobControl on each call; the scene must contain one.
    /// </summary>
    public void WhachAds()
    {
        FindObjectOfType<AdmobControl>().ShowFullBanner();
    }    
}
