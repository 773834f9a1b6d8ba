/*
 * Checks reward-video buttons while ADS_NO_FILL is set: each click shows a preloader, and after
 * about three seconds it closes and a single sorry popup appears while the owning window stays
 * open. The launch seeds TotalEarnCounter 1 and an offline time three hours back, so the offline
 * bonus window and the video-gated double collect are both offered.
 */
using System;
using UnityEngine;
using Xunit;

public class RewardTests
{
    static void LaunchWithoutVideos()
    {
        TestGame.Launch(() =>
        {
            Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
            PlayerPrefs.SetInt("TotalEarnCounter", 1);
            PlayerPrefs.SetString("offlineCurrentTime", DateTime.Now.AddHours(-3).ToBinary().ToString());
        });
        Player.Run(2f);
    }

    static void AssertSorry(Action click)
    {
        // The preloader must appear at once and be gone by 3.2 s. Pressing OK empties the popup
        // list, so the next Assert.Single sees only the new popup.
        click();
        Assert.True(MNP.preloaderShown);
        Player.Run(3.2f);
        Assert.False(MNP.preloaderShown);
        Assert.Equal("Sorry, video not available right now", Assert.Single(MNPopup.open).title);
        Assert.True(MNPopup.Press("OK"));
    }

    [Fact]
    public void Rewards_WithoutAVideoSaySorryAfterThePreloader()
    {
        LaunchWithoutVideos();
        AssertSorry(Offline_Manager.instance.OFFLINEBONUS_Double_Collect_Click);
        Assert.True(Offline_Manager.instance.window.gameObject.activeSelf);

        AssertSorry(Characters_cls.instance.VideoEarn_Click);

        Coin_Earn_Manager.instance.ShowWindow();
        AssertSorry(Coin_Earn_Manager.instance.COINEARN_Double_Collect_Click);
        Assert.True(Coin_Earn_Manager.instance.window.gameObject.activeSelf);
        // Coins stay at the starting 30 because no reward was granted.
        Assert.Equal(30f, Inventory_Manager.coinCount);
    }

    [Fact]
    public void Rewards_AVideoArrivingDuringTheWaitIsShownAtOnce()
    {
        LaunchWithoutVideos();
        Offline_Manager.instance.OFFLINEBONUS_Double_Collect_Click();
        Player.Run(1f);
        // Clearing the switch one second into the wait lets a video fill before the timeout. The
        // test expects it to play with no sorry popup and to credit 90 coins within 0.1.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        Player.Run(4f);

        Assert.False(MNP.preloaderShown);
        Assert.Empty(MNPopup.open);
        Assert.Equal(Custom_Advertisment.REWARD_TYPE.OFFLINE_EARN, Custom_Advertisment.instance.rewardType);
        Assert.Equal(90f, Inventory_Manager.coinCount, 0.1f);
    }
}
