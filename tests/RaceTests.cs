/*
 * Drives an online race by holding and releasing the touch, checking distance, fuel and rank
 * labels. It also checks CalculateRanking's order on hand-set distances and finish times.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void HeldTouch_DrivesBurnsFuelAndRanksWithLeaderCrowned()
    {
        TestGame.Launch(() => PlayerPrefs.SetInt("modeSelect", 1));
        Player.Run(1f);
        Countdown_Timer.instance.StartInitial_Timer();
        Player.Run(5.5f);
        playerInfo me = Car.instance.infoPlayer;
        Assert.Equal(0f, me.player_Distance);
        Assert.Equal("100", Doozy_Manager.instance.mainMenu.lbl_fuelAmount.text);

        Doozy_Manager.instance.OnTouchDetect(true);
        Player.Run(2f);
        // Two seconds of holding give about 20 distance and burn 20 of 100 fuel, so about 10 of
        // each per second.
        Assert.InRange(me.player_Distance, 19.5f, 20.5f);
        Assert.Equal("80", Doozy_Manager.instance.mainMenu.lbl_fuelAmount.text);
        Assert.Equal(0.8f, Doozy_Manager.instance.mainMenu.progress_fuel.fillAmount, 2);

        Doozy_Manager.instance.OnTouchDetect(false);
        // Fuel is spent only while the touch is held.
        Player.Run(1f);
        Assert.Equal("80", Doozy_Manager.instance.mainMenu.lbl_fuelAmount.text);
        // The leader gets a crown and an empty rank label. Every other racer gets rankString at
        // rank − 1, so last place reads 8th.
        foreach (playerInfo p in AI_Manager.instance.playersInfo)
        {
            Assert.Equal(p.player_Rank == 1, p.crown.activeSelf);
            Assert.Equal(p.player_Rank == 1 ? "" : AI_Manager.instance.rankString[p.player_Rank - 1], p.lbl_PlayerRank_ugui.text);
        }
        Assert.Equal("8th", me.lbl_PlayerRank_ugui.text);
    }

    [Fact]
    public void CalculateRanking_FinishedByTimeFirstThenRunningByDistance()
    {
        TestGame.Launch();
        Player.Run(1f);
        AI_Manager ai = AI_Manager.instance;
        playerInfo[] rivals = new playerInfo[7];
        for (int i = 0; i < 7; i++)
        {
            rivals[i] = ai._AI_cars[i].infoPlayer;
            rivals[i].player_Distance = 10 * i;
        }
        Car.instance.infoPlayer.player_Distance = 35;
        rivals[1].statusGame = rivals[4].statusGame = playerInfo.GAME_STATUS.LEVEL_FINISH;
        rivals[1].player_Finish_Time = 9;
        rivals[4].player_Finish_Time = 8;

        ai.CalculateRanking();

        // Finished racers come first by time, rival 4 at 8 and rival 1 at 9. The rest follow by
        // distance: 60, 50, the player's 35, then 30, 20 and 0, which makes the player 5th.
        Assert.Equal(new[] { rivals[4], rivals[1], rivals[6], rivals[5], Car.instance.infoPlayer, rivals[3], rivals[2], rivals[0] }, ai.playersInfo);
        Assert.Equal(5, Car.instance.infoPlayer.player_Rank);
        // Only the overall leader wears the crown, not the top racer who is still running.
        Assert.True(rivals[4].crown.activeSelf);
        Assert.False(rivals[6].crown.activeSelf);
    }
}
