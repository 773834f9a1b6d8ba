/*
 * Exercises the solo/online mode toggle: the one-time coin price of unlocking online play, what
 * each mode shows and sets, the saved choice across a restart, and the path to the shop when the
 * player is short of coins.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ModeTests
{
    [Fact]
    public void Mode_Toggle_UnlocksOnlineOnceForItsPriceAndIsSaved()
    {
        TestGame.Launch(() => EncryptedPlayerPrefs.SetFloat("coinCount", 2000));
        Player.Run(3f);
        ModeSelector mode = ModeSelector.instance;
        Assert.True(mode.spr_OnlineLocked.activeSelf);

        // 2000 coins drop to 500, so the unlock costs 1500. The button stays locked until the
        // one-second switch ends.
        mode.Mode_Toggle_Click();
        Assert.False(mode.modeBtn.interactable);
        Player.Run(1f);
        Assert.True(mode.modeBtn.interactable);
        Assert.Equal(Game_Manager._GAMEMODE.MULTI_PLAYER, Game_Manager.instance.mode_game);
        Assert.Equal("<sprite=0>500", Doozy_Manager.instance.mainMenu.lbl_coinCount.text);
        Assert.True(mode.spr_OnlineUnLocked.activeSelf);
        Assert.True(mode.spr_OnlineActive.activeSelf);
        Assert.False(mode.spr_SoloActive.activeSelf);
        Assert.False(Doozy_Manager.instance.mainMenu.lbl_score.gameObject.activeSelf);
        Assert.Equal(8, Path_Manager.NUMBER_OF_LANES);
        Text carName = Car.instance.infoPlayer.lbl_PlayerName;
        Assert.False(carName.gameObject.activeSelf);
        Assert.True(Car.instance.infoPlayer.lbl_PlayerRank_ugui.gameObject.activeSelf);
        // In online mode the car's name label sits 1.25 up on its parent, while the car itself
        // stays at height 0.
        Assert.Equal(1.25f, carName.transform.parent.localPosition.y, 3);
        Assert.Equal(0f, Car.instance.transform.localPosition.y);

        mode.Mode_Toggle_Click();
        Player.Run(1f);
        Assert.Equal(Game_Manager._GAMEMODE.SINGLE_PLAYER, Game_Manager.instance.mode_game);
        Assert.True(Doozy_Manager.instance.mainMenu.lbl_score.gameObject.activeSelf);
        Assert.Equal(1, Path_Manager.NUMBER_OF_LANES);
        Assert.False(carName.gameObject.activeSelf);
        Assert.False(Car.instance.infoPlayer.lbl_PlayerRank_ugui.gameObject.activeSelf);
        // Switching to online a second time charges nothing, because the unlock is kept and coins
        // stay at 500.
        mode.Mode_Toggle_Click();
        Player.Run(1f);
        Assert.Equal(500f, Inventory_Manager.coinCount);

        // The restart must bring back the mode that was chosen last.
        TestGame.Restart();
        Player.Run(1f);
        Assert.Equal(Game_Manager._GAMEMODE.MULTI_PLAYER, Game_Manager.instance.mode_game);
        Assert.True(ModeSelector.instance.spr_OnlineActive.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("onlineUnlockStatus", 0));
    }

    [Fact]
    public void Mode_Toggle_ShortOfCoins_WarnsAndOpensTheBundleOrCoinShop()
    {
        // 1499 is one coin short of the 1500 price. The toggle must then neither charge nor
        // switch, and must warn with the error sound.
        TestGame.Launch(() => EncryptedPlayerPrefs.SetFloat("coinCount", 1499));
        Player.Run(3f);
        ModeSelector mode = ModeSelector.instance;
        mode.Mode_Toggle_Click();
        Player.Run(1f);
        Assert.Equal(Game_Manager._GAMEMODE.SINGLE_PLAYER, Game_Manager.instance.mode_game);
        Assert.Equal(1499f, Inventory_Manager.coinCount);
        Assert.True(mode.coinWarning_rd.gameObject.activeSelf);
        Assert.Same(AudioManager.instance.clip_Error.audioClip, AudioManager.instance.effect_AudioSource.lastClip);

        Doozy_Manager.SHOP shop = Doozy_Manager.instance.shop;
        mode.CoinWarning_Yes_Click();
        Assert.True(TestGame.Find<RD_Events>("Shop_Window").gameObject.activeSelf);
        Assert.True(shop.bundle_Window.gameObject.activeSelf);
        Assert.False(shop.coin_Window.gameObject.activeSelf);

        // With four of the five bundles owned, the warning still opens the bundle window. Only
        // once the Epic pack is owned too does it open the coin window.
        Game_Manager.isStarterKitInapp = Game_Manager.isNicePackInapp = Game_Manager.isHolidayInapp = Game_Manager.isMegaPackInapp = true;
        mode.CoinWarning_Yes_Click();
        Assert.True(shop.bundle_Window.gameObject.activeSelf);
        Game_Manager.isEpicPackInapp = true;
        mode.CoinWarning_Yes_Click();
        Assert.False(shop.bundle_Window.gameObject.activeSelf);
        Assert.True(shop.coin_Window.gameObject.activeSelf);
    }
}
