/*
 * Checks the main menu's controller and the Service messages that answer the Android side. The
 * tests cover start-up state, the game buttons and the two button rows, the shop, back-key
 * handling, purchases and unfinished orders, reviews, redeem codes, settings and the Android
 * calls. Each test reads the saved coins and records through Play's helpers, and each checks the
 * Android calls in the order they were made.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    MainMenuController Menu()
    {
        return GameObject.Find("Service").GetComponent<MainMenuController>();
    }

    [Fact]
    public void MenuStartShowsSavedCoinsHidesTheShopAsksAndroidAndLocks()
    {
        // The coins are saved before the load, so the menu shows them when it starts.
        PlayerPrefs.SetInt("Coin", 300);
        Load("MainMenu");
        MainMenuController menu = Menu();
        Assert.Equal("300", menu.CoinShowText.text);
        Assert.True(menu.MenuPanel.activeSelf);
        Assert.NotNull(menu.ShopPanel.transform.Find("MainMenuShop(Clone)/Commodity1/Buy1"));
        Assert.False(menu.ShopPanel.activeSelf);
        Assert.True(AudioController.instance.bgm.isPlaying);
        // The Android queries must be sent in exactly this order when the menu starts.
        Assert.Equal(new[] { "check_Budan_Now()", "get_Show_Video_Button()", "get_Show_Cm_Button()", "checkSendFlag_Again()" },
            AndroidActivity.Calls);
        Assert.False(menu.Lock.activeSelf);
        // The lock is off at first and turns on after three frames, about 0.05 seconds.
        Wait(0.05f);
        Assert.True(menu.Lock.activeSelf);
    }

    [Fact]
    public void GameButtonsLoadTheirScenesAndLockedOnesAskForAReview()
    {
        Load("MainMenu");
        // The Knife button is on the second row, so OtherBtn is clicked first.
        Click("OtherBtn");
        Click("KnifeBtn");
        Assert.Equal("Knife", Scene());

        Load("MainMenu");
        // The wait lets the lock turn on, so BlockBtn asks for a review instead of loading. The
        // review sets record 6 to 1 and clears the lock, so the second click loads HopIn.
        Wait(0.1f);
        Click("BlockBtn");
        Assert.Equal("MainMenu", Scene());
        Assert.Contains("show_Cm_Dialog(2)", AndroidActivity.Calls);
        Assert.False(Menu().Lock.activeSelf);
        Assert.Equal(1, Records()[6]);
        Click("BlockBtn");
        Assert.Equal("HopIn", Scene());
    }

    [Fact]
    public void OtherShowsTheSecondRowAndBackReturns()
    {
        Load("MainMenu");
        Click("OtherBtn");
        MainMenuController menu = Menu();
        Assert.False(menu.RegouBtn.activeSelf || menu.OtherBtn.activeSelf);
        Assert.True(menu.StickHeroBtn.activeSelf && menu.SnakeBtn.activeSelf && menu.KnifeBtn.activeSelf
            && menu.QiuBtn.activeSelf && menu.NaoLiBtn.activeSelf && menu.BackBtn.activeSelf);
        Click("BackBtn");
        Assert.True(menu.RegouBtn.activeSelf && menu.OtherBtn.activeSelf);
        Assert.False(menu.StickHeroBtn.activeSelf || menu.SnakeBtn.activeSelf || menu.KnifeBtn.activeSelf
            || menu.QiuBtn.activeSelf || menu.NaoLiBtn.activeSelf || menu.BackBtn.activeSelf);
    }

    [Fact]
    public void ShopOpensInsteadOfTheMenuAndExits()
    {
        Load("MainMenu");
        Click("CoinAddBtn");
        Assert.True(Menu().ShopPanel.activeSelf);
        Assert.False(Menu().MenuPanel.activeSelf);
        Click("ExitShop");
        Assert.False(Menu().ShopPanel.activeSelf);
        Assert.True(Menu().MenuPanel.activeSelf);
    }

    [Fact]
    public void BackKeyLeavesAGameThenGoesBackARowThenAsksAndroidToExitAndEscapeQuits()
    {
        Load("Knife");
        Send("GameExit");
        Assert.Equal("MainMenu", Scene());
        Click("OtherBtn");
        // From the second row, the back key first returns to the first row. Only the next press
        // asks Android to exit, and that alone does not quit.
        Send("GameExit");
        Assert.True(Menu().RegouBtn.activeSelf);
        Assert.DoesNotContain("gameExit()", AndroidActivity.Calls);
        Send("GameExit");
        Assert.Contains("gameExit()", AndroidActivity.Calls);
        Assert.False(Engine.QuitCalled);
        Engine.PressKey(KeyCode.Escape);
        // Escape quits only once a frame has run after the key press.
        Wait(1 / 60f);
        Assert.True(Engine.QuitCalled);
    }

    [Fact]
    public void BuyingGrantsNothingUnpaidAndTheFirstOrderOnce()
    {
        Load("MainMenu");
        Click("CoinAddBtn");
        Click("Buy1");
        Assert.Contains("SDKPay(1, 1)", AndroidActivity.Calls);
        // While payment fails, SDKPay is called but no coins are granted and the Buy1 button
        // stays.
        Assert.Equal(0, Coins());
        Assert.NotNull(GameObject.Find("Buy1"));

        AndroidActivity.PaymentSucceeds = true;
        Click("Buy1");
        Assert.Equal(500, Coins());
        Assert.Equal("500", Menu().CoinShowText.text);
        Assert.Null(GameObject.Find("Buy1"));
        // A paid first order grants 500 coins, hides Buy1 and sets record 0, so it can be bought
        // only once.
        Assert.Equal(1, Records()[0]);
    }

    [Fact]
    public void PaidOrdersAndUnfinishedOrdersGrantTheirCoins()
    {
        PlayerPrefs.SetInt("Coin", 300);
        Load("MainMenu");
        Service().GetBudanCallback("6");
        Assert.Equal(300, Coins());
        Assert.Equal("300", Menu().CoinShowText.text);
        AndroidActivity.PaymentSucceeds = true;
        // Orders 2 to 5 add 1000, 5000, 10000 and 20000 coins, giving running totals of 1300,
        // 6300, 16300 and 36300 from the starting 300.
        int[] coins = { 0, 0, 1300, 6300, 16300, 36300 };
        for (int order = 2; order <= 5; order++)
        {
            Service().CallPay(order, order);
            Assert.Equal(coins[order], Coins());
        }
        // An unfinished-order answer of "0" or "6" adds nothing here, while "3" adds order 3's
        // 5000, bringing 36300 to 41300.
        Service().GetBudanCallback("0");
        Assert.Equal(36300, Coins());
        Service().GetBudanCallback("3");
        Assert.Equal(41300, Coins());
        Assert.Equal("41300", Menu().CoinShowText.text);
    }

    [Fact]
    public void ReviewOrderOneGivesCoinsAndSavesTheRecord()
    {
        Load("MainMenu");
        Service().CallComment(1);
        Assert.Contains("show_Cm_Dialog(1)", AndroidActivity.Calls);
        Assert.Equal(5000, Coins());
        Assert.Equal(1, Records()[6]);
    }

    [Fact]
    public void RedeemCodeIsRefusedByTheServerAndACodeAddsItsCoins()
    {
        PlayerPrefs.SetInt("Coin", 300);
        Load("MainMenu");
        Click("CdkeyBtn");
        Assert.Contains("show_Ex_Dialog()", AndroidActivity.Calls);
        Assert.Equal(300, Coins());
        Service().GetEx_ID("0");
        Assert.Equal(300, Coins());
        Service().GetEx_ID("3");
        // Code "3" adds 1500 coins, taking 300 to 1800, while "0" is refused.
        Assert.Equal(1800, Coins());
        Assert.Equal("1800", Menu().CoinShowText.text);
    }

    [Fact]
    public void SettingsFromAndroidAreStoredAndReviewSettingZeroLeavesTheLockOff()
    {
        Load("MainMenu");
        Service().GetPercentCallback("7");
        Service().GetShowAdsLevel("4");
        Service().GetValueOfVideoCallback("0");
        Service().GetValueOfCommentCallback("0");
        // The wait is long enough for the lock to turn on, so it staying off is due to the review
        // setting of "0".
        Wait(0.1f);
        Assert.Equal(7, GlobalValue.GetNoTest_BL);
        Assert.Equal(4, GlobalValue.GetShowAdsLevel);
        Assert.Equal(0, GlobalValue.VideoAppear);
        Assert.False(Menu().Lock.activeSelf);
    }

    [Fact]
    public void CallsReachAndroidWithTheirArgumentsAndQueriesGetAnswers()
    {
        Load("MainMenu");
        AndroidActivity.Calls.Clear();
        Service service = Service();
        service.CallShowAds();
        service.CallInMenu();
        service.CallInGame();
        service.CallShowToast("hello");
        service.OpenMoreGame();
        service.CallCheckAgain();
        service.CallHutuiAppeared();
        service.CallGetNoTest_BL();
        service.CallShowAdsLevel();
        Assert.Equal(new[] { "show_Inter_Ad()", "in_Maps_Screen()", "in_Game_Screen()", "showToast(hello)", "JD_MoreGame()",
            "checkSendFlag_Again()", "get_Show_Hutui_Button()", "get_NoTest_BL()", "get_Show_Ad_Level()" }, AndroidActivity.Calls);
        // The stubbed Android answers the two queries with 30 and 3, and those answers land in
        // GlobalValue.
        Assert.Equal(30, GlobalValue.GetNoTest_BL);
        Assert.Equal(3, GlobalValue.GetShowAdsLevel);
    }

    [Fact]
    public void OpenInfoShowsTheInformation()
    {
        Load("MainMenu");
        Assert.Null(GameObject.Find("Information"));
        Service().OpenInfo();
        Assert.NotNull(GameObject.Find("Information"));
    }

    [Fact]
    public void SavedIntArrayIsReadBackAndAnUnsavedOneIsTheDefault()
    {
        PlayerPrefsExtend.SetIntArray("key", new[] { 4, 0, 12 });
        Assert.Equal(new[] { 4, 0, 12 }, PlayerPrefsExtend.GetIntArray("key", 1, 10));
        // An unsaved key gives an array of the requested length filled with the default. A saved
        // array keeps its own length, so it comes back with 3 items, not 10.
        Assert.Equal(new[] { 7, 7, 7 }, PlayerPrefsExtend.GetIntArray("other", 7, 3));
    }
}
