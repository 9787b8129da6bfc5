/*
 * Sells power-ups for gold saved in PlayerPrefs under the "gold" key, and keeps the text on child
 * 3 showing that balance. A buy button passes an item key to BuyCoinoffline, which checks an
 * ItemManager flag and the balance, deducts and saves, then starts the effect coroutine on
 * PlayerMoving or ItemManager. ShowInforBuyItem fades the "PanelshowInfor" child in and out with
 * the result, and BuyCoin switches between the coin and money tabs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Shop : MonoBehaviour {
    public bool buystr = true;
    public GameObject btnbuylcoin;
    public GameObject btnbuylmoney;
    public GameObject bgcoin;
    public GameObject bgmoney;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BuyCoinoffline(string name)
    {
        // Looked up by name on every purchase and handed to ShowInforBuyItem as the panel to fade.
        GameObject s = transform.FindChild("PanelshowInfor").gameObject;
        switch (name)
        {
            case "str":
                // The else below binds to the inner gold check, so when isbigmushroom is already
                // true nothing is charged and no message appears.
                if(!ItemManager.Instance.isbigmushroom)
                if (PlayerPrefs.GetInt("gold") >= 200)
                {
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 200);
                    PlayerPrefs.Save();
                    StartCoroutine(ShowInforBuyItem("You got Strawberry success !",s));
                    // Started on PlayerMoving's instance rather than the shop, so the coroutine
                    // runs on that object.
                    PlayerMoving.instance.StartCoroutine(PlayerMoving.instance.DelayAniBig());
                }
                else
                    StartCoroutine(ShowInforBuyItem("you do not have enough money !", s));
                break;
            case "loll":
                if (!ItemManager.Instance.isbigmushroomfile)
                if (PlayerPrefs.GetInt("gold") >= 300)
                {
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 300);
                    PlayerPrefs.Save();
                    StartCoroutine(ShowInforBuyItem("You got Lollipop success !",s));
                    PlayerMoving.instance.StartCoroutine(PlayerMoving.instance.DelayAniBig());
                    // DelayAniBig is started twice for the 300 offer, against once for the 200
                    // offer.
                    PlayerMoving.instance.StartCoroutine(PlayerMoving.instance.DelayAniBig());
                }
                else
                    StartCoroutine(ShowInforBuyItem("you do not have enough money !", s));
                break;
            case "shi":
                if (!ItemManager.Instance.neverdie)
                if (PlayerPrefs.GetInt("gold") >= 250)
                {
                    PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 250);
                    PlayerPrefs.Save();
                    StartCoroutine(ShowInforBuyItem("You got Shield success !", s));
                    ItemManager.Instance.StartCoroutine(ItemManager.Instance.EnambeItemNotdie());
                }
                else
                    StartCoroutine(ShowInforBuyItem("you do not have enough money !", s));
                break;
            case "sho":
                // Unlike the other cases, no message is shown here, whether the purchase goes
                // through or gold is short.
                if (!ItemManager.Instance.box)
                {
                    if (PlayerPrefs.GetInt("gold") >= 250)
                    {
                        PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - 250);
                        PlayerPrefs.Save();
                        // The static flag is set before ShowBOxHide starts.
                        ItemManager.showbox = true;
                        ItemManager.Instance.StartCoroutine(ItemManager.Instance.ShowBOxHide());
                    }
                }
                break;
        }
        // Runs after every case, including an unknown name, so the display always matches the
        // saved balance.
        transform.GetChild(3).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("gold").ToString();
            
    }

    void OnEnable()
    {
        // Refreshes the balance each time the shop is enabled.
        transform.GetChild(3).gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt("gold").ToString();
    }

    public IEnumerator ShowInforBuyItem(string infor, GameObject _object)
    {
        _object.transform.GetChild(0).gameObject.GetComponent<Text>().text = infor;
        _object.SetActive(true);
        Color cl = _object.GetComponent<Image>().color;
        // Alpha starts at 0 whatever the image's current color is.
        cl.a = 0;
        // 80 steps of 0.05 s last about 4 s. Forty rises of 0.025 take alpha to 1, then forty
        // falls bring it back to 0 before the panel is hidden.
        for (int i = 0; i < 80; i ++)
        {
            yield return new WaitForSeconds(0.05f);
            if (i < 40)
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
    /// <summary>
    /// True enlarges the coin tab to 1.2 and shows the coin background. False does the same for the
    /// money tab, and the other tab returns to scale 1.
    /// </summary>
    public void BuyCoin(bool iscoin)
    {
        if (iscoin)
        {
            btnbuylcoin.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            btnbuylmoney.transform.localScale = new Vector3(1f, 1f, 1f);
            bgcoin.SetActive(true);
            bgmoney.SetActive(false);

        }
        else
        {
            bgcoin.SetActive(false);
            bgmoney.SetActive(true);
            btnbuylmoney.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            btnbuylcoin.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
