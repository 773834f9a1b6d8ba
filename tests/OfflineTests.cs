/*
 * Checks the offline bonus paid for the time since the stored offlineCurrentTime. The expected
 * amounts work out to 10 coins an hour, added to the 30 starting coins.
 */
using System;
using UnityEngine;
using Xunit;

public class OfflineTests
{
    static Offline_Manager LaunchAway(double hours)
    {
        TestGame.Launch(() => PlayerPrefs.SetString("offlineCurrentTime", DateTime.Now.AddHours(-hours).ToBinary().ToString()));
        Player.Run(2f);
        return Offline_Manager.instance;
    }

    [Fact]
    public void OfflineBonus_DoubleWithVideoCreditsTwiceTheCoinsAway()
    {
        Offline_Manager offline = LaunchAway(3);
        Assert.True(offline.buttons_window.gameObject.activeInHierarchy);
        Assert.Equal("<sprite=0>30", offline.lbl_amount.text);
        // 3 hours give 30 coins and the doubled offer is 60, so taking it leaves 30 + 60 = 90.
        Assert.Equal("<sprite=0> 60", offline.lbl_double_amount.text);

        offline.OFFLINEBONUS_Double_Collect_Click();
        Player.Run(2.5f);

        Assert.Equal("<sprite=0>60", offline.lbl_amount.text);
        Assert.False(offline.window.gameObject.activeSelf);
        Assert.Equal(90f, Inventory_Manager.coinCount, 0.1f);
    }

    [Fact]
    public void OfflineBonus_CapsAt72HoursAndSkipsSmallAmounts()
    {
        Offline_Manager offline = LaunchAway(100);
        // 100 hours are capped at 72, which pays 720 coins, for 750 in all.
        Assert.Equal(720f, offline.amount, 0.1f);
        offline.OFFLINEBONUS_collect_Click();
        Player.Run(1f);
        Assert.Equal(750f, Inventory_Manager.coinCount, 0.1f);

        // 1.4 hours would pay 14 coins. That is too small to show the window, so nothing is paid.
        string away = DateTime.Now.AddHours(-1.4).ToBinary().ToString();
        TestGame.Restart(() => PlayerPrefs.SetString("offlineCurrentTime", away));
        Player.Run(2f);
        Assert.False(Offline_Manager.instance.window.gameObject.activeSelf);
        Assert.Equal(750f, Inventory_Manager.coinCount, 0.1f);
        // No window keeps the stored time, so the time away keeps adding up.
        Assert.Equal(away, PlayerPrefs.GetString("offlineCurrentTime"));
    }
}
