/*
 * Checks that a name typed into Name_Manager's input is saved to playerName and shown on the car,
 * and that a blank entry falls back to PLAYER.
 */
using UnityEngine;
using Xunit;

public class NameTests
{
    [Fact]
    public void NameOk_SavesAndShowsTheTypedName()
    {
        TestGame.Launch();
        Player.Run(1f);
        Name_Manager.instance.nameInput.text = "Speedy Joe";
        Name_Manager.instance.Name_Ok_Click();

        Assert.Equal("Speedy Joe", Car.instance.infoPlayer.lbl_PlayerName.text);
        Assert.Equal("Speedy Joe", PlayerPrefs.GetString("playerName", ""));

        // No play time runs after the restart, so the stored name must be in place as soon as
        // launch returns.
        TestGame.Restart();
        Assert.Equal("Speedy Joe", Name_Manager.instance.nameInput.text);
        Assert.Equal("Speedy Joe", Car.instance.infoPlayer.lbl_PlayerName.text);
    }

    [Fact]
    public void NameOk_BlankOrSpacesBecomesPlayerAndLeavesTheInputEmpty()
    {
        TestGame.Launch(() => PlayerPrefs.SetString("playerName", "Old"));
        Player.Run(1f);
        Name_Manager.instance.nameInput.text = "   ";
        Name_Manager.instance.Name_Ok_Click();

        Assert.Equal("PLAYER", Car.instance.infoPlayer.lbl_PlayerName.text);
        Assert.Equal("PLAYER", PlayerPrefs.GetString("playerName", ""));

        TestGame.Restart();
        // A stored PLAYER is shown on the car but leaves the input field empty.
        Assert.Equal("", Name_Manager.instance.nameInput.text);
        Assert.Equal("PLAYER", Car.instance.infoPlayer.player_Name);
    }
}
