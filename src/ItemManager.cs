/*
 * Central singleton that spawns block rewards and short effects: coins that pop up and vanish,
 * mushrooms and stars that rise out of a block, diamonds, and a pooled coin effect. Awake sets
 * Instance before any Start, so blocks can call it from their own Start or later. It also tracks
 * global power-up state: the mushroom choice, and the timed invincibility started by
 * EnambeItemNotdie, which shows the player's neverdie child, swaps the background sound and resets
 * itself after timedelaydie seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ItemManager : MonoBehaviour
{
    public enum Stylemushroom
    {
        big,
        bigred, isnull
    }
    public GameObject coin;
    public GameObject itemnam;
    public GameObject namred;
    public GameObject neverdieoj;
    public GameObject getdiamond;

    public static ItemManager Instance;
    public bool isbigmushroom;
    public bool isbigmushroomfile;
    public bool neverdie;
    /// <summary>
    /// Seconds of invincibility; EnambeItemNotdie resets it to 30 after each use, so a different
    /// value set by other code applies only once.
    /// </summary>
    public float timedelaydie =30;

    bool alowblok = true;
    public bool box;
    /// <summary>
    /// Static, so it is shared by every instance; ShowBOxHide acts only while it is true.
    /// </summary>
    public static bool showbox;
    public GameObject showeffct;
    public GameObject effctcoin;
    /// <summary>
    /// Index of the next slot in the effct pool to reuse.
    /// </summary>
    int value;
    List<GameObject> effct = new List<GameObject>();
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Instantiate(showeffct);
        neverdie = false;
        isbigmushroomfile = false;
        CreateCoin();
    }
    /// <summary>
    /// Runs its work at most once per manager, because box is set true and never cleared here.
    /// Every block tagged itemnam, itemblock or getdiamond whose BoxCollider2D is a trigger gets
    /// its Animator switched on and becomes solid.
    /// </summary>
    public IEnumerator ShowBOxHide()
    {
        if (showbox )
        {
            if (!box)
            {
                box = true;
                List<GameObject> showBox = new List<GameObject>();
                showBox.AddRange(GameObject.FindGameObjectsWithTag("itemnam"));
                showBox.AddRange(GameObject.FindGameObjectsWithTag("itemblock"));
                showBox.AddRange(GameObject.FindGameObjectsWithTag("getdiamond"));
             
                for (int i = 0; i < showBox.Count; i++)
                {
                    if (showBox[i].GetComponent<BoxCollider2D>().isTrigger)
                    {

                        showBox[i].GetComponent<Animator>().enabled = true;
                        showBox[i].GetComponent<BoxCollider2D>().isTrigger = false;
                    }
                   
                
                   
                   }

                // Waiting zero seconds just yields one frame after the work is done.
                yield return new WaitForSeconds(0);
            }
        }
    }
    public void GetCoin(Vector3 poition)
    {
        // The coin appears 0.3 above the given point, so with ItemBlock's 0.25 offset it starts
        // 0.55 above the block.
        GameObject getcoin = Instantiate(coin, new Vector2(poition.x, poition.y + 0.3f), transform.rotation) as GameObject;

        StartCoroutine(UpBlock(getcoin));

    }
    /// <summary>
    /// Throws the coin up at 6 units per second with gravity scale 1.5; at about 14.7 units per
    /// second squared it peaks after roughly 0.41 s and is destroyed at 0.8 s, near its start
    /// height.
    /// </summary>
    public IEnumerator UpBlock(GameObject block)
    {
        block.AddComponent<Rigidbody2D>();
        block.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        block.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 6);
        yield return new WaitForSeconds(0.8f);
        Destroy(block);
    }
    public void Getitemnam(Vector3 poition)
    {
        // isbigmushroom picks namred over itemnam.
        GameObject items = isbigmushroom ? namred : itemnam;

        GameObject initem = Instantiate(items, poition, transform.rotation) as GameObject;

        StartCoroutine(ShowItemnam(initem));
    }
    public void GetitemNeverdie(Vector3 poition)
    {
        GameObject initem = Instantiate(neverdieoj, poition, transform.rotation) as GameObject;

        StartCoroutine(ShowItemNeverDie(initem));
    }
    /// <summary>
    /// Raises the item 12 steps of 0.03, 0.36 units over about 0.48 s, skipping steps if it was
    /// destroyed. It then switches on the collider, mushroomItem and gravity so the item starts
    /// walking. Items without a CircleCollider2D stay as they are.
    /// </summary>
    IEnumerator ShowItemnam(GameObject item)
    {
        for (int i = 0; i < 12; i++)
        {
            yield return new WaitForSeconds(0.04f);
            if (item != null)
            {
                item.transform.Translate(0, 0.03f, 0);
                
            }
        }
        if (item != null && item.GetComponent<CircleCollider2D>())
        {
            item.GetComponent<CircleCollider2D>().enabled = true;
            item.GetComponent<mushroomItem>().enabled = true;
            item.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
    }
    /// <summary>
    /// 30 steps of 0.03 lift the star 0.9 units over about 1.2 s; it gets no further setup here.
    /// </summary>
    IEnumerator ShowItemNeverDie(GameObject item)
    {
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.04f);
            if (item != null)
            {
                item.transform.Translate(0, 0.03f, 0);
            }
        }
    }
    /// <summary>
    /// Guarded by neverdie, so a call while invincibility is active does nothing and does not
    /// extend the timer.
    /// </summary>
    public IEnumerator EnambeItemNotdie()
    {
        if (!neverdie)
        {
            neverdie = true;
            if (Soundmanager.instance != null)
                Soundmanager.instance.SetSoundBackground("star_bonus");
            PlayerMoving.instance.gameObject.transform.FindChild("neverdie").gameObject.SetActive(true);
            yield return new WaitForSeconds(timedelaydie);
            if (timedelaydie!= 30)
            {
                timedelaydie = 30;
            }
            PlayerMoving.instance.gameObject.transform.FindChild("neverdie").gameObject.SetActive(false);

            // Stores shi as 0 when invincibility ends.
            PlayerPrefs.SetInt("shi", 0);

            if (Soundmanager.instance != null)
                Soundmanager.instance.Loadingleveagain();

            PlayerPrefs.Save();
            neverdie = false;

            yield return new WaitForSeconds(0.1f);
            // NeverDie(false) on the player comes 0.1 s after neverdie is cleared.
            PlayerMoving.instance.NeverDie(false);
        }
    }
    /// <summary>
    /// Lifts the diamond 0.9 units over about 0.6 s and stops early if it is destroyed; it runs
    /// only when started with StartCoroutine.
    /// </summary>
    public IEnumerator Getdiamond(Vector3 position)
    {
        GameObject item =  Instantiate(getdiamond, position, transform.rotation) as GameObject;
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(0.02f);
            if (item != null)
            {
                item.transform.Translate(0, 0.03f, 0);
            }
            else break;
        }
        yield return 0;
    }
    /// <summary>
    /// Builds a pool of 10 inactive effect objects at the manager's position; Effctcoin relies on
    /// this pool, which Start fills.
    /// </summary>
    public void CreateCoin()
    {
        for (int i = 0; i < 10; i++)
        {
           effct.Add(  Instantiate(effctcoin, transform.position, Quaternion.identity)as GameObject);
        }
        for(int i=0; i < effct.Count; i++)
        {
            effct[i].SetActive(false);
        }
    }
    /// <summary>
    /// Round-robin reuse: for example the 11th call moves slot 0 again. If more than 10 effects are
    /// shown within 0.9 s, a still-visible effect is moved, and the earlier Delay will hide it on
    /// its own schedule.
    /// </summary>
    public void Effctcoin(Vector2 position)
    {
        effct[value].gameObject.transform.position = position;
        effct[value].SetActive(true);
        StartCoroutine(Delay(effct[value]));
        value++;
        if (value == effct.Count)
        {
            value = 0;
        }
    }
    /// <summary>
    /// Hides the effect 0.9 s after it was shown.
    /// </summary>
    IEnumerator Delay(GameObject et)
    {
        yield return new WaitForSeconds(0.9f);
        et.SetActive(false);
    }
}
