/*
 * Checks the race start: the online matchmaking messages and countdown, the counted or instant
 * solo start, and the force AI_Manager gives each of the seven rivals by level and try count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceStartTests
{
    /// <summary>
    /// A rival counts as shown when its car's parent object is active.
    /// </summary>
    static int RivalsShown()
    {
        return AI_Manager.instance._AI_cars.Count(c => c.transform.parent.gameObject.activeSelf);
    }

    /// <summary>
    /// Rounds each force to four places and sorts it high to low, so the checks don't depend on
    /// which car got which speed.
    /// </summary>
    static float[] Speeds()
    {
        return AI_Manager.instance._AI_cars.Select(c => (float)System.Math.Round(c.force_amount, 4)).OrderByDescending(f => f).ToArray();
    }

    [Fact]
    public void StartInitialTimer_Online_MatchesPlayersThenCountsDownAndStartsOnGo()
    {
        TestGame.Launch(() => PlayerPrefs.SetInt("modeSelect", 1));
        Player.Run(1f);
        Countdown_Timer timer = Countdown_Timer.instance;
        timer.StartInitial_Timer();
        Player.Run(0.3f);
        Assert.Equal("Connecting...", timer.lbl_statusMessage.text);
        Assert.Equal(0, RivalsShown());
        Assert.True(Car.instance.infoPlayer.lbl_PlayerName.gameObject.activeSelf);

        Player.Run(2.2f);
        Assert.Equal("Searching...", timer.lbl_statusMessage.text);
        // Mid-search only part of the seven rivals is shown, so the count is only bounded between
        // 1 and 6.
        Assert.InRange(RivalsShown(), 1, 6);
        Player.Run(0.6f);
        Assert.Equal("Players Found!", timer.lbl_statusMessage.text);
        Player.Run(0.6f);
        Assert.Equal("3", timer.lbl_counter.text);
        Assert.Equal(7, RivalsShown());
        Assert.False(GameData.isStarted);

        Player.Run(1.8f);
        Assert.Equal("GO!", timer.lbl_counter.text);
        Assert.True(GameData.isStarted);
        Assert.Equal(new[] { 1.1124f, 1.0712f, 1f, 0.96f, 0.92f, 0.88f, 0.84f }, Speeds());
        Player.Run(0.5f);
        Assert.False(timer.rd_Counter_Window.gameObject.activeSelf);
    }

    [Fact]
    public void StartInitialTimerSinglePlayer_CountsDownOrStartsAtOnce()
    {
        TestGame.Launch();
        Player.Run(1f);
        Countdown_Timer timer = Countdown_Timer.instance;
        timer.StartInitial_Timer_SinglePlayer(false);
        Player.Run(0.1f);
        Assert.Equal("3", timer.lbl_counter.text);
        Assert.False(timer.gob_MathchMaking.activeSelf);
        Player.Run(1.1f);
        Assert.Equal("1", timer.lbl_counter.text);
        Assert.False(GameData.isStarted);
        Player.Run(0.6f);
        Assert.Equal("GO!", timer.lbl_counter.text);
        Assert.True(GameData.isStarted);

        TestGame.Restart();
        Player.Run(1f);
        // Passing true skips the countdown: the race has started within 0.05 seconds and the
        // counter window is hidden.
        Countdown_Timer.instance.StartInitial_Timer_SinglePlayer(true);
        Player.Run(0.05f);
        Assert.True(GameData.isStarted);
        Assert.False(Countdown_Timer.instance.rd_Counter_Window.gameObject.activeSelf);
    }

    [Fact]
    public void StartGame_RivalSpeedsFollowSlotTryCountAndFirstLevels()
    {
        TestGame.Launch();
        Player.Run(1f);
        AI_Manager ai = AI_Manager.instance;

        Inventory_Manager.currentLevel = 2;
        ai.LeveTryCount = 1;
        ai.StartGame();
        // Compared with the online test's set, level 2 after one try lowers the five slowest by
        // 0.03 and the top two by 0.0309. Level 3 after nine tries lowers them by 0.11 and 0.1133.
        // In each set the five slowest are 0.04 apart and the top two 0.0412 apart.
        Assert.Equal(new[] { 1.0815f, 1.0403f, 0.97f, 0.93f, 0.89f, 0.85f, 0.81f }, Speeds());

        Inventory_Manager.currentLevel = 3;
        ai.LeveTryCount = 9;
        ai.StartGame();
        Assert.Equal(new[] { 0.9991f, 0.9579f, 0.89f, 0.85f, 0.81f, 0.77f, 0.73f }, Speeds());
        // A try count of 9 must come back as 5 after StartGame.
        Assert.Equal(5, ai.LeveTryCount);
    }
}
