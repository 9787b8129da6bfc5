/*
 * Holds the state of one item block and picks its reward type from its tag, then plays the hit
 * animation. The reward flags are cleared on first use, so later hits fall through to releasing a
 * coin through ItemManager.
 */
using UnityEngine;

public class ItemBlock : MonoBehaviour
{
    public bool haveitem;
    public int coin;
    public bool itembig;
    public bool neverdie;
    public bool diamond;
    void Start()
    {
        haveitem = true;
        itembig = false;
        neverdie = false;
        if (gameObject.tag == "getneverdie")
        {
            neverdie = true;
        }
        if (gameObject.tag == "diamond")
        {
            diamond = true;
        }
        if (gameObject.tag == "itemnam")
        {
            itembig = true;
        }
        // Only itemblockcoin and bostup blocks get 5 in coin; this class never changes it
        // afterwards.
        if (gameObject.tag == "itemblockcoin" || gameObject.tag == "bostup")
        {
            coin = 5;
        }
        else coin = 0;

    }

    /// <summary>
    /// For a big or neverdie block the first hit only clears the flag here; any hit after that, or
    /// on any other block, spawns a coin 0.25 above the block.
    /// </summary>
    public void HideAnimation()
    {
        if (itembig)
        {
            itembig = false;
        }
       
        else if(neverdie)
        {
            neverdie = false;
        }
        else
        {
            ItemManager.Instance.GetCoin(new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z));
        }
        GetComponent<Animator>().SetTrigger("getitem");

        Invoke("Hide", 0.5f);
    }
    public void ShowBoxItemInvisible()
    {
        GetComponent<Animator>().SetTrigger("getitem");

        Invoke("Hide", 0.1f);
    }
    public void HideAnimationmoritem()
    {
        ItemManager.Instance.GetCoin(new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z));
    }
    /// <summary>
    /// Replays the trigger only when haveitem is false; Start sets it true, so this does nothing
    /// until other code clears it.
    /// </summary>
    void Hide()
    {
        if (!haveitem)
        {
            GetComponent<Animator>().SetTrigger("getitem");
        }
    }
    void OnEnable()
    {
        // Every enable schedules a Hide check 0.1 s later.
        Invoke("Hide", 0.1f);
    }
}
