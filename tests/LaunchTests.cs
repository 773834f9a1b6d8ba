using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void Launch_RestoresProgressAndHidesTheLoadingBar()
    {
        TestGame.Launch();
        Player.Run(3f);

        Assert.False(TestGame.Find<Custom_ScreenLoader>("Custom_ScreenLoader").loadingWindow.activeSelf);
        Assert.Equal(30f, Inventory_Manager.coinCount);
        Assert.Equal("<sprite=0>30", Doozy_Manager.instance.mainMenu.lbl_coinCount.text);
        Assert.Equal("1", Doozy_Manager.instance.mainMenu.lbl_currentLevel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("seassionCount", 0));
        Assert.Equal(1.1f, Time.timeScale);
    }
}
