/*
 * Launches the game and checks the first session: the loading screen finishing, 30 starting coins
 * at level 1, a saved session count, the time scale and a delayed banner. It then checks that
 * coins and the session count carry across a restart, and that removed ads keep the banner away.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void Launch_RestoresProgressAppliesConfigAndShowsBanner()
    {
        TestGame.Launch();
        Custom_ScreenLoader loader = TestGame.Find<Custom_ScreenLoader>("Custom_ScreenLoader");
        Assert.True(loader.loadingWindow.activeSelf);
        Player.Run(3f);

        Assert.False(loader.lbl_Percentage.gameObject.activeInHierarchy);
        Assert.Equal("100%", loader.lbl_Percentage.text);
        Assert.Equal("<sprite=0>30", Doozy_Manager.instance.mainMenu.lbl_coinCount.text);
        Assert.Equal("1", Doozy_Manager.instance.mainMenu.lbl_currentLevel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("seassionCount", 0));
        Assert.Equal(1.1f, Time.timeScale);
        Assert.True(Doozy_Manager.instance.settings.btn_Feedback.gameObject.activeSelf);
        Assert.False(Custom_Advertisment.instance.bannerShown);
        // The banner is still hidden 3 seconds in and shown by 8.5 seconds.
        Player.Run(5.5f);
        Assert.True(Custom_Advertisment.instance.bannerShown);

        Inventory_Manager.instance.CoinUpdate(70);
        // 70 added to the 30 starting coins must read 100 after the restart, and the session count
        // must reach 2.
        TestGame.Restart();
        Player.Run(3f);
        Assert.Equal("<sprite=0>100", Doozy_Manager.instance.mainMenu.lbl_coinCount.text);
        Assert.Equal(2, PlayerPrefs.GetInt("seassionCount", 0));
    }

    [Fact]
    public void Banner_StaysHiddenWhenAdsAreRemovedBeforeOrDuringTheDelay()
    {
        TestGame.Launch(() => EncryptedPlayerPrefs.SetInt("isRemoveAd", 1));
        Player.Run(9f);
        Assert.False(Custom_Advertisment.instance.bannerShown);

        TestGame.Launch();
        Player.Run(4f);
        // Ads removed 4 seconds in must keep the banner hidden at 9 seconds, later than the 8.5 by
        // which the first test sees it.
        Game_Manager.instance.OnInAppSuccessfull(Custom_Unity_Purchase.PROUDCT_NAME.REMOVE_AD);
        Player.Run(5f);
        Assert.False(Custom_Advertisment.instance.bannerShown);
    }
}
