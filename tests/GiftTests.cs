/*
 * Checks the timed retention gifts. Each case seeds an install time some hours back and the gifts
 * already claimed, launches, then reads the gift button, its number label and the scheduled
 * notifications. The expected numbers place the three gifts at 24, 48 and 72 hours after install.
 */
using System;
using UnityEngine;
using Xunit;

public class GiftTests
{
    /// <summary>
    /// A claimed gift is marked by takenstatus plus its index set to 1, and the install time is
    /// kept as the text of DateTime.ToBinary.
    /// </summary>
    static Gift_Manager LaunchInstalled(double hoursAgo, params int[] taken)
    {
        TestGame.Launch(() =>
        {
            PlayerPrefs.SetString("appInstallTime", DateTime.Now.AddHours(-hoursAgo).ToBinary().ToString());
            foreach (int i in taken)
                PlayerPrefs.SetInt("takenstatus" + i, 1);
        });
        Player.Run(1.5f);
        return Gift_Manager.instance;
    }

    [Fact]
    public void Gift_ClaimingUnlocksTheVehicle()
    {
        Gift_Manager gifts = LaunchInstalled(25);
        Character_Item vehicle = gifts.retention_gift[0].giftItem;
        Assert.True(gifts.gift_Button.activeSelf);
        Assert.Equal("1", gifts.gift_Number.text);
        Assert.False(vehicle.gameObject.activeSelf);

        gifts.GiftClick();
        Player.Run(1f);

        Assert.True(vehicle.gameObject.activeSelf);
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("ScS" + vehicle.Index, 0));
        Assert.Equal(1, PlayerPrefs.GetInt("takenstatus0", 0));
        Assert.False(gifts.gift_Button.activeSelf);
    }

    [Fact]
    public void Gift_OffersTheFirstDueUnclaimedGiftAndNotifiesTheRest()
    {
        Gift_Manager gifts = LaunchInstalled(23);
        Assert.False(gifts.gift_Button.activeSelf);
        // At 23 hours nothing is due, so all three gifts are scheduled, and the first is one hour
        // (3600 seconds) away.
        Assert.Equal(3, LocalNotification.schedule.Count);
        Assert.InRange(LocalNotification.schedule[0].delayMs / 1000, 3590, 3600);

        gifts = LaunchInstalled(49);
        Assert.Equal("1", gifts.gift_Number.text);
        Assert.Equal(new[] { 2 }, LocalNotification.schedule.Keys);
        // At 49 hours gifts 0 and 1 are due, but only the first unclaimed one is offered; only
        // gift 2 is still ahead, 72 − 49 = 23 hours, or 82800 seconds.
        Assert.InRange(LocalNotification.schedule[2].delayMs / 1000, 82790, 82800);

        gifts = LaunchInstalled(49, 0);
        Assert.Equal("2", gifts.gift_Number.text);

        gifts = LaunchInstalled(80, 0, 1);
        Assert.Equal("3", gifts.gift_Number.text);
        Assert.Empty(LocalNotification.schedule);

        LaunchInstalled(80, 0, 1, 2);
        Assert.False(Gift_Manager.instance.gift_Button.activeSelf);
    }
}
