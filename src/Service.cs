/*
 * Links the games to the Android activity. Each Call method fetches the current activity through
 * UnityPlayer and invokes a Java method by name, and the matching public callbacks take a string
 * result, parse it and apply rewards. Purchases, rewarded videos and comment dialogs store their
 * pending order number in a static field before calling out, so the callback knows which reward to
 * grant; after a success it resets that number to 99. Rewards go to PlayerPrefs and GlobalValue
 * and are pushed into the scene's UI. Several callbacks expect a MainMenuController on the same
 * GameObject.
 */
using HopIn;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Service : MonoBehaviour {
    public static Service instance;
    public static bool UnityEditor;
	private int _Coin;
    private GameObject Home;
    private GameObject MainMenu;
    private GameObject MainMenuGui;
    /// <summary>
    /// Pending purchase index read by GetPayCallback. CallPay and GetBudanCallback set it, and it
    /// is reset to 99 after a success is handled.
    /// </summary>
    private static int order_num = 99;
    /// <summary>
    /// Works the same way for rewarded videos: CallVideo sets it and GetVideoCallback reads it,
    /// resetting it only after a successful result.
    /// </summary>
    public static int order_num1 = 99;//视频
    /// <summary>
    /// Works the same way for comment dialogs, used by CallComment and GetCmCallback.
    /// </summary>
    public static int order_num2 = 99;//评论

    public QMenuManager HopInQMenuManager;

    public GameObject ReGou;

    // Use this for initialization
    void Awake () {        
        // Loaded in Awake so that the callbacks which index into the array, such as GetPayCallback
        // and GetCmCallback, find it filled.
        GlobalValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);



        // Outside the editor the pending-order check runs only in the MainMenu scene. The video
        // and comment visibility queries run in every scene that holds this component.
        if (!UnityEditor) {
            //补单
            if (SceneManager.GetActiveScene().name == "MainMenu") {
                CallBudan();
            }
            //视频
            CallVideoAppeared();
            //评论
            CallCommentAppeared();
        }
    }

    // Use this for initialization
    void Start () {
        // Caches each scene's home panel so GameExit can tell whether the player is on that game's
        // start screen. In other scenes these fields stay null, and GameExit only reads them after
        // matching the scene name.
        if (SceneManager.GetActiveScene().name == "StickHero") {
            GameObject _UIRoot = GameObject.Find("UI Root");
            Home = _UIRoot.transform.Find("Camera/Anchor/Panel - Home").gameObject;
        }
        if (SceneManager.GetActiveScene().name == "Snake") {
            GameObject _Canvas = GameObject.Find("Canvas");
            MainMenu = _Canvas.transform.Find("MainMenu").gameObject;
        }
        if (SceneManager.GetActiveScene().name == "Block")
        {
            GameObject _GUI = GameObject.Find("GUI");
            MainMenuGui = _GUI.transform.Find("MainMenuGui").gameObject;
        }
    }

    // Update is called once per frame
    void Update () {
    }


    /// <summary>
    /// 询问支付
    /// </summary>
    /// <param name="index"></param>
    public void CallPay(int index,int _order_num)
    {
        // UnityPlayer.currentActivity is Unity's handle to the running Android activity; every
        // Call method repeats this lookup and then calls a method on the activity by name.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Stored before the Java call so that GetPayCallback can match the result to this product.
        order_num = _order_num;
        jo.Call("SDKPay", new object[] { index, order_num });
    }

    /// <summary>
    /// 询问支付回调获得支付结果
    /// </summary>
    /// <param name="str"></param>
	public void GetPayCallback(string str)
	{
		// bool.Parse accepts "true" or "false" in any case and throws FormatException on anything
		// else. A false result leaves order_num untouched.
		bool flag = bool.Parse(str);
		if (flag == true) {
            _Coin = PlayerPrefs.GetInt("Coin", 0);
            // Order 1 adds 500 coins, sets record slot 0 and hides that product's Buy1 button.
            // Orders 2 to 5 add 1000, 5000, 10000 or 20000; for example, 1200 stored coins and
            // order 3 give 6200. Any other order adds nothing but still refreshes the text.
            if (order_num == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
                GlobalValue.TheRecordNumber[0] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

                // The path runs through the shop prefab clone created by MainMenuController.Start,
                // so this branch needs the main menu scene.
                GameObject _Canvas = GameObject.Find("Canvas");
                GameObject button = _Canvas.transform.Find("MainMenuBackground/Shop/MainMenuShop(Clone)/Commodity1/Buy1").gameObject;
                button.SetActive(false);
            }
            else if (order_num == 2)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 3)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 4)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 10000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            else if (order_num == 5)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 20000;
                PlayerPrefs.SetInt("Coin", _Coin);
            }
            // Needs a MainMenuController on this same GameObject.
            gameObject.GetComponent<MainMenuController>().CoinShowText.text = _Coin.ToString();

            // Reset only after a success, so a failed result leaves the pending order in place.
            order_num = 99;
		}
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void GameExit()
    {
        // Back handling depends on the scene. Knife always returns to MainMenu, while StickHero,
        // Snake and Block return only when their cached home panel is active. On MainMenu an
        // active ReGou asks the Java side to exit; otherwise the game list is folded back through
        // OnBackBtnClick. In any other case nothing happens.
        if (SceneManager.GetActiveScene().name == "Knife")
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "StickHero" && Home.activeSelf)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "Snake" && MainMenu.activeSelf)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "Block" && MainMenuGui.activeSelf)
        {
            SceneManager.LoadScene("MainMenu");
        }
        else if (SceneManager.GetActiveScene().name == "MainMenu" && ReGou.activeSelf)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("gameExit", new object[] { });
        }
        else if (SceneManager.GetActiveScene().name == "MainMenu" && !ReGou.activeSelf)
        {
            gameObject.GetComponent<MainMenuController>().OnBackBtnClick();
        }
    }

    /// <summary>
    /// 重新发送充值失败信息
    /// </summary>
    public void CallCheckAgain()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("checkSendFlag_Again", new object[] { });
    }

    /// <summary>
    /// 游戏开始加载，尝试获取广告
    /// </summary>
    public void CallShowAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Inter_Ad", new object[] { });
    }

    /// <summary>
    /// 视频按钮是否显示
    /// </summary>
    public void CallVideoAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Video_Button", new object[] { });
    }

    /// <summary>
    /// 视频按钮是否显示
    /// </summary>
    public void GetValueOfVideoCallback(string str)
    {
        int flag = int.Parse(str);
        GlobalValue.VideoAppear = flag;

    }

    /// <summary>
    /// 询问观看视频
    /// </summary>
    public void CallVideo(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Remembered before the ad is shown so that GetVideoCallback can pick the reward.
        order_num1 = num;
        jo.Call("show_Inter_Video_Ad", new object[] { order_num1 });
    }

    /// <summary>
    /// 视频回调
    /// </summary>
    public void GetVideoCallback(string str)
    {
        Debug.Log("+++++++++++" + str);
        bool flag = bool.Parse(str);
        if (flag == true)
        {
            // Order 1 adds 500 coins and refreshes Snake's coin display when that scene is active.
            // Order 3 continues play through GamePlayManager, and order 4 flags a relive and
            // reloads StickHero. Order 5 sets relifeTimer to -1 before calling _Continue, and
            // order 7 adds 50 to GlobalValue.Apple and refreshes it. The other numbers grant
            // nothing.
            if (order_num1 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
                PlayerPrefs.SetInt("Coin", _Coin);
                if (SceneManager.GetActiveScene().name == "Snake")
                {
                    GameObject _PlayerManager = GameObject.Find("PlayerManager");
                    _PlayerManager.GetComponent<PlayerMovment>()._UpdateCoin();
                }
            }
            else if (order_num1 == 2)
            {

            }
            else if (order_num1 == 3)
            {
                GameObject _GamePlayManager = GameObject.Find("GamePlayManager");
                _GamePlayManager.GetComponent<GamePlayManager>().ContinuePlay();
            }
            else if (order_num1 == 4)
            {
                HomePanelView.isReliveClicked = true;
                SceneManager.LoadScene("StickHero");
            }
            else if(order_num1 == 5)
            {
                PlayerMovment _PlayerMovment = GameObject.Find("PlayerManager").GetComponent<PlayerMovment>();
                _PlayerMovment.relifeTimer = -1;
                _PlayerMovment._Continue();
            }
            else if (order_num1 == 6)
            {

            }
            else if (order_num1 == 7)
            {
                GlobalValue.Apple = GlobalValue.Apple + 50;
                GameObject _GeneralFunction = GameObject.Find("GeneralFunction");
                _GeneralFunction.GetComponent<GeneralFunction>().UpdateApple();
            }else if(order_num1 == 9)
            {

                // PlayerPrefs.GetInt without a default returns 0 for a missing key, so the first
                // reward stores 100 acorns.
                PlayerPrefs.SetInt("acorns", PlayerPrefs.GetInt("acorns")+ 100);
                HopInQMenuManager.CallBackOnVideoIsRewardBtnClick();
                HopInQMenuManager.UpdatextAcornQty();


            }
            order_num1 = 99;
        }
    }




    /// <summary>
    /// 评论按钮是否显示
    /// </summary>
    public void CallCommentAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Cm_Button", new object[] { });
    }

    /// <summary>
    /// 评论按钮是否显示
    /// </summary>
    public void GetValueOfCommentCallback(string str)
    {
        // int.Parse throws on non-numeric text. The parsed value becomes
        // GlobalValue.CommentAppear, which MainMenuController.CheckLock compares with 1.
        int flag = int.Parse(str);
        Debug.Log("***********"+ flag);
        GlobalValue.CommentAppear = flag;

    }

    /// <summary>
    /// 询问弹出评论框
    /// </summary>
    public void CallComment(int num)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Remembered before the dialog opens so that GetCmCallback can pick the reward.
        order_num2 = num;
        jo.Call("show_Cm_Dialog", new object[] { order_num2 });
    }

    /// <summary>
    /// 评论回调
    /// </summary>
    public void GetCmCallback(string str)
    {
        bool flag = bool.Parse(str);
        if (flag == true)
        {
            // Order 1 adds 5000 coins and sets record slot 6, while order 2 hides the main menu
            // Lock and sets slot 6. Saving slot 6 keeps CheckLock from showing Lock again on later
            // launches.
            if (order_num2 == 1)
            {
                _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
                PlayerPrefs.SetInt("Coin", _Coin);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);

                if (SceneManager.GetActiveScene().name == "Snake")
                {
                    GameObject _PlayerManager = GameObject.Find("PlayerManager");
                    _PlayerManager.GetComponent<PlayerMovment>()._UpdateCoin();
                }
            }
            else if (order_num2 == 2)
            {
                gameObject.GetComponent<MainMenuController>().Lock.SetActive(false);
                GlobalValue.TheRecordNumber[6] = 1;
                PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobalValue.TheRecordNumber);
            }
            order_num2 = 99;
            // After a successful comment the visibility flag is queried again, so
            // GetValueOfCommentCallback can update CommentAppear.
            CallCommentAppeared();
        }
    }

    /// <summary>
    /// 询问弹出兑换码输入框
    /// </summary>
    public void CallCdkey()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("show_Ex_Dialog", new object[] { });
    }

    /// <summary>
    /// 获得兑换码
    /// </summary>
    public void GetEx_ID(string str)
    {
        // Flags 1 to 10 add 500 times the flag; for example, flag 4 with 300 stored coins gives
        // 2300. Any other number writes the stored count back unchanged and still updates the
        // text.
        int flag = int.Parse(str);
        _Coin = PlayerPrefs.GetInt("Coin", 0);
        if (flag == 1)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 500;
        }
        else if (flag == 2)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1000;
        }
        else if (flag == 3)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 1500;
        }
        else if (flag == 4)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2000;
        }
        else if (flag == 5)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 2500;
        }
        else if (flag == 6)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3000;
        }
        else if (flag == 7)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 3500;
        }
        else if (flag == 8)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4000;
        }
        else if (flag == 9)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 4500;
        }
        else if (flag == 10)
        {
            _Coin = PlayerPrefs.GetInt("Coin", 0) + 5000;
        }
        

        PlayerPrefs.SetInt("Coin", _Coin);
        // Like GetPayCallback, this needs a MainMenuController on this GameObject.
        gameObject.GetComponent<MainMenuController>().CoinShowText.text = _Coin.ToString();
    }

    /// <summary>
    /// 进入主界面 (游戏行为分析)
    /// </summary>
    public void CallInMenu()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Maps_Screen", new object[] { });
    }

    /// <summary>
    /// 进入游戏 (游戏行为分析)
    /// </summary>
    public void CallInGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("in_Game_Screen", new object[] { });
    }

    /// <summary>
    /// 检测是否补单
    /// </summary>
    public void CallBudan()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("check_Budan_Now", new object[] { });
    }

    public void GetBudanCallback(string str)
    {
        // A nonzero result becomes order_num and is replayed through GetPayCallback with "true",
        // which grants that order's reward. Zero does nothing.
        int flag = int.Parse(str);
        if (flag != 0)
        {
            order_num = flag;
            GetPayCallback("true");
        }
    }

    /// <summary>
    /// 互推按钮是否显示
    /// </summary>
    public void CallHutuiAppeared()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Hutui_Button", new object[] { });
    }

    /// <summary>
    /// 互推按钮是否显示
    /// </summary>
    public void GetValueOfHutuiCallback(string str)
    {
        int flag = int.Parse(str);
    }

    /// <summary>
    /// 获得无测试B量
    /// </summary>
    public void CallGetNoTest_BL()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_NoTest_BL", new object[] { });
    }

    public void GetPercentCallback(string str)
    {
        int flag = int.Parse(str);
        GlobalValue.GetNoTest_BL = flag;
    }

    /// <summary>
    /// 获得等级B量
    /// </summary>
    public void CallShowAdsLevel()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("get_Show_Ad_Level", new object[] { });
    }


    public void GetShowAdsLevel(string str)
    {
        int flag = int.Parse(str);
        GlobalValue.GetShowAdsLevel = flag;
    }



    /// <summary>
    /// 显示提示信息
    /// </summary>
    public void CallShowToast(string str0)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showToast", new object[] { str0 });
    }

    /// <summary>
    /// 更多游戏
    /// </summary>
    public void OpenMoreGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("JD_MoreGame", new object[] { });
    }

    //打开游戏说明界面
    public void OpenInfo()
    {
        GameObject _Canvas = GameObject.Find("Canvas");
        Transform _InformationTransform = _Canvas.transform.Find("Information");
        // Shows the Canvas child named Information when one exists; otherwise it does nothing.
        if (_InformationTransform != null)
        {
            _InformationTransform.gameObject.SetActive(true);
        }
    }

    



}
