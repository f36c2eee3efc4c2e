/*
 * Drives the main menu scene. On start it loads the saved record array and builds the shop from a
 * prefab under a hidden panel. It also shows the saved coin count and plays music, and outside the
 * editor it asks the Service component to check pending orders again. Button handlers load game
 * scenes, switch between the menu and shop panels, or swap which game buttons are visible. Two of
 * the scenes stay behind the Lock overlay until Service's comment callback hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {
    public GameObject MenuPanel;

    public Service service;
    public Button CdkeyBtn;

    public GameObject ShopPanel;
    public GameObject MainMenuShop;
    public Text CoinShowText;
    public Button CoinAddBtn;
    private int _Coin;

    public GameObject Lock;
    public GameObject RegouBtn;
    public GameObject OtherBtn;
    public GameObject StickHeroBtn;
    public GameObject SnakeBtn;
    public GameObject KnifeBtn;
    public GameObject QiuBtn;
    public GameObject NaoLiBtn;
    public GameObject BackBtn;

    // Use this for initialization
    void Start () {
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);
        MenuPanel.SetActive (true);

        //兑换CDKEY
        CdkeyBtn.onClick.AddListener(() => {
            service.CallCdkey();
        });
        // Setting transform.parent keeps the clone's world placement, so local position and scale
        // are reset to put it at the panel's origin at unit size. The clone keeps Unity's
        // "(Clone)" suffix, which Service.GetPayCallback relies on in its lookup path.
        GameObject g = GameObject.Instantiate(MainMenuShop);
        g.transform.parent = ShopPanel.transform;
        g.transform.localPosition = Vector3.zero;
        g.transform.localScale = Vector3.one;
        ShopPanel.SetActive(false);

        // The coin text is filled once here from the stored value; later coin changes are written
        // into CoinShowText by Service.
        _Coin = PlayerPrefs.GetInt("Coin", 0);
        CoinShowText.text = _Coin.ToString();
        CoinAddBtn.onClick.AddListener(() => {
            OpenShop();
        });

        AudioController.instance.PlayBgm();

        //true : 正式
        if (!Service.UnityEditor) {
            //检测补单情况
            service.CallCheckAgain();
        }

        // CheckLock runs once after a short wait; after that, Lock is hidden only by
        // Service.GetCmCallback.
        StartCoroutine(CheckLock());
    }

    IEnumerator CheckLock()
    {
        yield return new WaitForSeconds(0.05f);
        // Lock shows only when the comment flag equals 1 and record slot 6 is still 0. Service
        // sets slot 6 to 1 and saves it after a successful comment, so the overlay stays hidden on
        // later launches.
        if (GlobalValue.CommentAppear == 1 && GlobalValue.TheRecordNumber[6] == 0)
        {
            Lock.SetActive(true);
        }
        else
        {
            Lock.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 刀刀刀按钮被单击
    /// </summary>
    public void OnKnifeBtnClick()
    {
        SceneManager.LoadScene("Knife");
    }

    /// <summary>
    /// StickHero按钮被单击
    /// </summary>
    public void OnStickHeroBtnClick()
    {
        SceneManager.LoadScene("StickHero");

    }

    /// <summary>
    /// Snake按钮被单击
    /// </summary>
    public void OnSnakeBtnClick()
    {
        SceneManager.LoadScene("Snake");
    }

    /// <summary>
    /// hopin按钮被单击
    /// </summary>
    public void OnBlockBtnClick()
    {
        // While Lock is visible, the click requests a comment with order 2 instead of loading the
        // scene; Service.GetCmCallback with that order hides Lock.
        if (Lock.activeSelf)
        {
            service.CallComment(2);
        }
        else
        {
            SceneManager.LoadScene("HopIn");
        }
    }

    /// <summary>
    /// 吃热狗按钮被单击
    /// </summary>
    public void OnChiReGouBtnClick()
    {
        SceneManager.LoadScene("Chidouren");
    }

    /// <summary>
    /// 超级篮球按钮被单击
    /// </summary>
    public void OnQiuBtnClick()
    {
        if (Lock.activeSelf)
        {
            service.CallComment(2);
        } else
        {
            SceneManager.LoadScene("Qiuqiu");
        }
        
    }

    /// <summary>
    /// 扔鸡蛋按钮被单击
    /// </summary>
    public void OnNaoLiBtnClick()
    {
        SceneManager.LoadScene("Naoli");
    }
    
    public void OpenShop()
    {
        MenuPanel.SetActive(false);
        ShopPanel.SetActive(true);
    }

    public void ExitShop()
    {
        MenuPanel.SetActive(true);
        ShopPanel.SetActive(false);
    }

    public void MusicClick()
    {
    }

    /// <summary>
    /// 其他游戏
    /// </summary>
    public void OnOtherBtnClick()
    {
        // Hides the two first-level buttons and shows the game list with its back button.
        // OnBackBtnClick reverses the same eight objects, and Service.GameExit calls it on the
        // main menu when its ReGou object is inactive.
        RegouBtn.SetActive(false);
        OtherBtn.SetActive(false);

        StickHeroBtn.SetActive(true);
        SnakeBtn.SetActive(true);
        KnifeBtn.SetActive(true);
        QiuBtn.SetActive(true);
        NaoLiBtn.SetActive(true);
        BackBtn.SetActive(true);
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void OnBackBtnClick()
    {
        RegouBtn.SetActive(true);
        OtherBtn.SetActive(true);

        StickHeroBtn.SetActive(false);
        SnakeBtn.SetActive(false);
        KnifeBtn.SetActive(false);
        QiuBtn.SetActive(false);
        NaoLiBtn.SetActive(false);
        BackBtn.SetActive(false);
    }


}
