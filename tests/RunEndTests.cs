/*
 * Covers how a run ends: fuel running out, the continue offer, the coin-earn window and the
 * placement after a finish. StartHeld starts the single-player countdown and holds the touch so
 * the car drives. FinishFrom teleports the car and runs 0.1 s so it reaches the finish. Tests
 * advance time with Player.Run, flip ADS_NO_FILL partway through to switch between the no-video
 * and video paths, and read PlayerPrefs counters to confirm what was recorded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunEndTests
{
    static void StartHeld()
    {
        Countdown_Timer.instance.StartInitial_Timer_SinglePlayer(true);
        Player.Run(0.1f);
        // The touch is pressed 0.1 s after the countdown starts, once the timer has begun.
        Doozy_Manager.instance.OnTouchDetect(true);
    }

    static void FinishFrom(float x)
    {
        Car.instance.transform.position = new Vector3(x, 0, 0);
        Player.Run(0.1f);
    }

    [Fact]
    public void FuelOut_FreeContinueThenFinishAndFreeDouble_BackToMenu()
    {
        TestGame.Launch(() => Environment.SetEnvironmentVariable("ADS_NO_FILL", "1"));
        Player.Run(1f);
        StartHeld();
        // 10.2 s of held driving empties the tank. The continue window opens and
        // GameData.isStarted goes false.
        Player.Run(10.2f);
        Assert.True(Continue_Manager.instance.continueSetup.window.gameObject.activeSelf);
        Assert.False(GameData.isStarted);

        // With TotalContinueCounter at 0 the continue goes through even though no video can fill.
        // The counter moves to 1, so the next continue is no longer free.
        Continue_Manager.instance.ContinueButton_Click();
        Assert.False(Continue_Manager.instance.continueSetup.window.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalContinueCounter", 0));
        Player.Run(5.2f);
        Coin_Earn_Manager earn = Coin_Earn_Manager.instance;
        Assert.True(earn.window.gameObject.activeSelf);
        Assert.Equal("2", Doozy_Manager.instance.mainMenu.lbl_currentLevel.text);
        Assert.True(earn.levelGameover.activeSelf);
        // No video icon on the double button, because this double collect is still the free one.
        Assert.False(earn.double_Video_Icon.activeSelf);
        // The extra 2.6 s lets the amount labels finish at 5 and its double, 10.
        Player.Run(2.6f);
        Assert.Equal("<sprite=0>5", earn.lbl_amount.text);
        Assert.Equal("<sprite=0>10", earn.lbl_double_amount.text);

        earn.COINEARN_Double_Collect_Click();
        Player.Run(1.2f);
        Assert.False(earn.window.gameObject.activeSelf);
        // 30 starting coins plus the doubled 10 gives 40, and TotalEarnCounter records the free
        // double as used.
        Assert.Equal(40f, Inventory_Manager.coinCount);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalEarnCounter", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("global_gameover_Counter", 0));
        Assert.Equal("BEST 150", Doozy_Manager.instance.mainMenu.lbl_bestscore.text);
        Assert.Equal("100", Doozy_Manager.instance.mainMenu.lbl_fuelAmount.text);
        // The car is put back at x 0 for the menu.
        Assert.Equal(0f, Car.instance.transform.position.x);
    }

    [Fact]
    public void Continue_BarRunningOutCancels_NoVideoNoOffer_ThenAVideoRefuels()
    {
        // modeSelect 1 and TotalContinueCounter 1 mean the continue is no longer free. Nothing is
        // clicked, so the offer's bar runs out in 5.5 s and the run ends as a failure with an
        // empty rank label and one lost try.
        TestGame.Launch(() => { PlayerPrefs.SetInt("modeSelect", 1); PlayerPrefs.SetInt("TotalContinueCounter", 1); });
        Player.Run(1f);
        Continue_Manager.ContinueSetup offer = Continue_Manager.instance.continueSetup;
        Coin_Earn_Manager earn = Coin_Earn_Manager.instance;
        StartHeld();
        Player.Run(10.2f);
        Assert.True(offer.window.gameObject.activeSelf);
        Player.Run(5.5f);
        Assert.False(offer.window.gameObject.activeSelf);
        Assert.True(earn.window.gameObject.activeSelf);
        Assert.True(earn.emptyFuel.activeSelf);
        Assert.True(earn.levelFailed.activeSelf);
        Assert.Equal("", earn.lbl_ranks[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("LeveTryCount", 0));

        // With no fill, the next fuel-out skips the continue offer entirely and goes straight to
        // the earn window, counting a second try.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        earn.COINEARN_collect_Click();
        Player.Run(1.2f);
        StartHeld();
        Player.Run(10.2f);
        Assert.False(offer.window.gameObject.activeSelf);
        Assert.True(earn.window.gameObject.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LeveTryCount", 0));

        // With fill back, the continue click requests a CONTINUE video, which refuels to 100 and
        // restarts the run. TotalContinueCounter stays at 1 because this continue was paid for.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        earn.COINEARN_collect_Click();
        Player.Run(1.2f);
        StartHeld();
        Player.Run(10.2f);
        Continue_Manager.instance.ContinueButton_Click();
        Assert.Equal(Custom_Advertisment.REWARD_TYPE.CONTINUE, Custom_Advertisment.instance.rewardType);
        Assert.False(offer.window.gameObject.activeSelf);
        Assert.Equal("100", Doozy_Manager.instance.mainMenu.lbl_fuelAmount.text);
        Assert.True(GameData.isStarted);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalContinueCounter", 0));
    }

    [Fact]
    public void SceneReload_RewardVideosReachOnlyTheNewWindows()
    {
        TestGame.Launch(() => { PlayerPrefs.SetInt("modeSelect", 1); PlayerPrefs.SetInt("TotalContinueCounter", 1); PlayerPrefs.SetInt("TotalEarnCounter", 1); });
        // Loading GamePlay a second time replaces the managers. The reward after the reload must
        // credit the new earn window: coins rise by exactly twice its amount, right after the
        // click.
        SceneManager.LoadScene("GamePlay");
        Player.Run(1f);
        StartHeld();
        Player.Run(10.2f);
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        // With no fill and the free continue used, this click leads straight to the earn window.
        Continue_Manager.instance.ContinueButton_Click();
        Coin_Earn_Manager earn = Coin_Earn_Manager.instance;
        Assert.True(earn.window.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LeveTryCount", 0));

        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        float coins = Inventory_Manager.coinCount;
        earn.COINEARN_Double_Collect_Click();
        Assert.Equal(coins + 2f * earn.amount, Inventory_Manager.coinCount);
    }

    [Fact]
    public void DoubleCollect_AfterTheFreeOneNeedsAVideo()
    {
        TestGame.Launch(() => PlayerPrefs.SetInt("TotalEarnCounter", 1));
        Player.Run(1f);
        Coin_Earn_Manager earn = Coin_Earn_Manager.instance;
        // With TotalEarnCounter already 1, the double button shows the video icon.
        earn.ShowWindow();
        Assert.True(earn.double_Video_Icon.activeSelf);
        // The click only requests a GAMEOVER_COIN_EARN video. Coins stay at 50 and the counter at
        // 1 within the same frame.
        earn.COINEARN_Double_Collect_Click();
        Assert.Equal(Custom_Advertisment.REWARD_TYPE.GAMEOVER_COIN_EARN, Custom_Advertisment.instance.rewardType);
        Assert.Equal(50f, Inventory_Manager.coinCount);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalEarnCounter", 0));
    }

    [Fact]
    public void Finish_Online_WithinMinimumRankLevelsUp_WorseCountsALostTry()
    {
        // Online mode with three lost tries. Finishing alone from x 149 takes first place, raises
        // the saved level to 2 and resets the try count to 0.
        TestGame.Launch(() => { PlayerPrefs.SetInt("modeSelect", 1); PlayerPrefs.SetInt("LeveTryCount", 3); });
        Player.Run(1f);
        Coin_Earn_Manager earn = Coin_Earn_Manager.instance;
        StartHeld();
        FinishFrom(149f);
        Assert.Equal("1st Place", earn.lbl_placement_Text.text);
        Assert.Equal("1. PLAYER", earn.lbl_ranks[0].text);
        Assert.True(earn.levelSucessfull.activeSelf);
        Assert.Equal(2, EncryptedPlayerPrefs.GetInt("currentLevel", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("LeveTryCount", -1));

        earn.COINEARN_collect_Click();
        Player.Run(1.2f);
        Assert.False(earn.rd_Placement_Window.gameObject.activeSelf);
        Assert.False(Car.instance.infoPlayer.lbl_PlayerName.gameObject.activeSelf);
        StartHeld();
        // The rival is marked finished at 0.05 s, ahead of the player. Second place counts as
        // worse than the minimum rank: the level stays 2 and one lost try is recorded.
        playerInfo rival = AI_Manager.instance._AI_cars[0].infoPlayer;
        rival.statusGame = playerInfo.GAME_STATUS.LEVEL_FINISH;
        rival.player_Finish_Time = 0.05f;
        FinishFrom(149f);
        Assert.Equal("2nd Place", earn.lbl_placement_Text.text);
        Assert.Equal("2. PLAYER", earn.lbl_ranks[1].text);
        Assert.True(earn.levelFailed.activeSelf);
        Assert.Equal(2, Inventory_Manager.currentLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("LeveTryCount", -1));
    }
}
