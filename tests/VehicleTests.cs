/*
 * Checks the vehicle shop: unlocking with coins, what selecting a vehicle changes, keeping the
 * choice across a restart, the short-of-coins path, and unlocking by level or by videos. It also
 * checks that a person-type pick switches the fuel mode to energy. Preview opens the Character_N
 * item for an index.
 */
using UnityEngine;
using Xunit;

public class VehicleTests
{
    static void Preview(int index)
    {
        TestGame.Find<Character_Item>("Character_" + index).Preview_Click();
    }

    [Fact]
    public void Vehicles_UnlockWithCoinsSelectAndKeepTheChoiceAcrossARestart()
    {
        TestGame.Launch(() => EncryptedPlayerPrefs.SetFloat("coinCount", 1000));
        Player.Run(3f);
        Characters_cls shop = Characters_cls.instance;
        shop.Character_Window_Click(false);
        Assert.True(shop.character_RD.gameObject.activeSelf);

        Preview(64);
        Assert.True(shop.req_Coin_Btn.activeInHierarchy);
        Assert.Equal("<sprite=0>250", shop.req_Coin_lbl.text);
        // The second click must not charge again. The unlock is still 0 at 0.1 s and 1 by 0.3 s,
        // and 1000 minus 250 leaves 750.
        shop.Coin_Click();
        shop.Coin_Click();
        Player.Run(0.1f);
        Assert.Equal(0, shop.ScS[64]);
        Player.Run(0.2f);
        Assert.Equal(1, shop.ScS[64]);
        Assert.Equal(750f, Inventory_Manager.coinCount);
        Assert.True(shop.select_Btn.activeInHierarchy);

        // Selecting 64 shows its model, hides the default 47, switches the track to the roller,
        // and moves the name input to y 117.
        shop.Select_Click();
        Assert.False(shop.select_Btn.activeInHierarchy);
        Assert.True(Vehicle_Manager.instance.vehicleModels[64].activeSelf);
        Assert.False(Vehicle_Manager.instance.vehicleModels[47].activeSelf);
        Assert.True(Path_Manager.instance.parts[0].rollerTrack.activeSelf);
        Assert.False(Path_Manager.instance.parts[0].roadTrack.activeSelf);
        Assert.Equal(117f, Name_Manager.instance.nameInput.transform.localPosition.y);

        shop.Character_Window_Click(false);
        // Previewing 0 and closing without selecting must not change the saved choice, which is
        // still 64 after the restart.
        Preview(0);
        shop.Close_Click();
        TestGame.Restart();
        Player.Run(1f);
        Assert.Equal(64, Characters_cls.ScurrentSelected);
        Assert.True(Vehicle_Manager.instance.vehicleModels[64].activeSelf);
        Assert.Equal(750f, Inventory_Manager.coinCount);
    }

    [Fact]
    public void Coin_Click_ShortOfCoins_OpensTheShopWithTheErrorSound()
    {
        TestGame.Launch();
        Player.Run(3f);
        Preview(6);
        // The price label is dimmed to 0.65 when the player can't afford the vehicle. The click
        // then opens the shop with the error clip, and coins stay at 30.
        Assert.Equal(0.65f, Characters_cls.instance.req_Coin_lbl.alpha);
        Characters_cls.instance.Coin_Click();
        Player.Run(0.5f);

        Assert.Equal(0, Characters_cls.instance.ScS[6]);
        Assert.Equal(30f, Inventory_Manager.coinCount);
        Assert.True(TestGame.Find<RD_Events>("Shop_Window").gameObject.activeSelf);
        Assert.Same(AudioManager.instance.clip_Error.audioClip, AudioManager.instance.effect_AudioSource.lastClip);
    }

    [Fact]
    public void UnlockRules_FreeLevelAndVideos_AndAPersonRunsOnEnergy()
    {
        // ScS47 is seeded as 0, yet it reads 1 after launch, so item 47 is unlocked at startup
        // regardless of the saved value.
        TestGame.Launch(() => EncryptedPlayerPrefs.SetInt("ScS47", 0));
        Player.Run(3f);
        Characters_cls shop = Characters_cls.instance;
        Assert.Equal(1, shop.ScS[47]);
        Preview(14);
        Assert.Equal("LEVEL 2", shop.req_Level_lbl.text);
        Assert.Equal(0, shop.ScS[14]);

        // Item 14 needs level 2. After UpgradeLevel, reopening the window unlocks it, while item 2
        // stays locked.
        Inventory_Manager.instance.UpgradeLevel();
        shop.Character_Window_Click(false);
        Assert.Equal(1, shop.ScS[14]);
        Assert.Equal(0, shop.ScS[2]);

        Preview(69);
        // Item 69 needs two videos. The first leaves 1 LEFT, the second unlocks it, and the count
        // of 2 is saved.
        shop.VideoEarn_Click();
        Assert.Equal("1 LEFT", shop.req_Video_lbl.text);
        Assert.Equal(0, shop.ScS[69]);
        shop.VideoEarn_Click();
        Assert.Equal(1, shop.ScS[69]);
        Assert.Equal(2, PlayerPrefs.GetInt("watchedVideoAmount69", 0));

        // Selecting this person-type vehicle switches to energy mode and swaps the fuel bar for
        // the energy bar.
        shop.Select_Click();
        Assert.Equal(FuelToggle.FUELMODE.ENERGY, FuelToggle.instance._fuelmode);
        Assert.True(Doozy_Manager.instance.mainMenu.progress_energy.gameObject.activeSelf);
        Assert.False(Doozy_Manager.instance.mainMenu.progress_fuel.gameObject.activeSelf);
    }
}
