/*
 * Checks the Android rating prompt and the link helpers: the stars chosen and what submitting
 * opens, and the ratingCounter values that show the menu button and the window. It also checks the
 * fallback from app links to web pages, and the play-count and time gate in NGUI_Links.
 */
using System;
using UnityEngine;
using Xunit;

public class RatingTests
{
    static Custom_Android_Rating LaunchRating()
    {
        TestGame.Launch();
        Player.Run(1f);
        return Custom_Android_Rating.instace;
    }

    [Fact]
    public void Rating_FourStarsOpenTheStorePage()
    {
        Custom_Android_Rating rating = LaunchRating();
        rating.ShowWindow();
        rating.StarClick(4);
        // Choosing 4 stars lights stars[0] to stars[3] and leaves the fifth dim.
        Assert.Equal(rating.activeStarColor, rating.stars[3].color);
        Assert.Equal(rating.deActiveStarColor, rating.stars[4].color);

        rating.Submit_Click();

        Assert.Equal(Custom_ID.android_RatingLink, Application.lastOpenedURL);
        Assert.False(rating.rd_window.gameObject.activeSelf);
        // A store-page submit parks the counter at -1000.
        Assert.Equal(-1000, PlayerPrefs.GetInt("ratingCounter", 0));
    }

    [Fact]
    public void Rating_SubmitWithoutStarsWaitsAndLowStarsSendMail()
    {
        Custom_Android_Rating rating = LaunchRating();
        rating.ShowWindow();
        rating.Submit_Click();
        Assert.True(rating.rd_window.gameObject.activeSelf);
        Assert.Null(Application.lastOpenedURL);

        rating.StarClick(3);
        // Three stars send a feedback mail instead of opening the store, and the counter drops to
        // -100.
        rating.Submit_Click();
        Assert.StartsWith("mailto:support@studio.example?subject=Flip%20Rush%20Issues", Application.lastOpenedURL);
        Assert.Equal(-100, Custom_Android_Rating.ratingCounter);

        rating.ShowWindow();
        rating.NotNow_Click();
        Assert.False(rating.rd_window.gameObject.activeSelf);
        // Not now resets the stored counter to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("ratingCounter", -1));
    }

    [Fact]
    public void Rating_CounterShowsTheButtonAt6AndTheWindowAt20()
    {
        TestGame.Launch(() => PlayerPrefs.SetInt("ratingCounter", 9));
        Custom_Android_Rating rating = Custom_Android_Rating.instace;
        Assert.False(rating.mainMenuRateBtn.activeSelf);
        // Each CheckForRating(false) adds one to the counter. Here 9 becomes 10 and shows the menu
        // button, although a stored 9 did not show it at launch.
        rating.CheckForRating(false);
        Assert.True(rating.mainMenuRateBtn.activeSelf);
        Assert.False(rating.rd_window.gameObject.activeSelf);

        Custom_Android_Rating.ratingCounter = 18;
        // Setting UNITY_INTERNET_REACHABILITY to none takes the connection away, so 18 counts up
        // to 19 with no window. With the variable cleared, the next check reaches 20 and opens the
        // window.
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "none");
        rating.CheckForRating(false);
        Assert.False(rating.rd_window.gameObject.activeSelf);
        Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
        rating.CheckForRating(false);
        Assert.True(rating.rd_window.gameObject.activeSelf);
        Assert.Equal(20, PlayerPrefs.GetInt("ratingCounter", 0));

        // After a submit a direct request counts instead of opening the window.
        rating.rd_window.gameObject.SetActive(false);
        Custom_Android_Rating.ratingCounter = -100;
        rating.CheckForRating(true);
        Assert.False(rating.rd_window.gameObject.activeSelf);
        Assert.Equal(-99, Custom_Android_Rating.ratingCounter);

        // A stored 10 shows the button straight from launch.
        TestGame.Restart(() => PlayerPrefs.SetInt("ratingCounter", 10));
        Assert.True(Custom_Android_Rating.instace.mainMenuRateBtn.activeSelf);
    }

    [Fact]
    public void Links_SocialPagesFallBackToTheWebUnlessTheAppLeft()
    {
        LaunchRating();
        NGUI_Links links = NGUI_Links.instance;
        links.SendFeedBackMail();
        Assert.Equal("mailto:support@studio.example?subject=Flip%20Rush%20FeedBack&body=", Application.lastOpenedURL);

        links.NonGamePlay_Setting_facebookLike_Click();
        Assert.Equal(Custom_ID.android_FacebookLink, Application.lastOpenedURL);
        // The Facebook app link is tried first, and with the game not left within 0.2 seconds the
        // web page opens instead. For Twitter the game is paused in that time, so its app link
        // stays.
        Player.Run(0.2f);
        Assert.Equal(Custom_ID.pc_FacebookLink, Application.lastOpenedURL);

        links.NonGamePlay_Setting_Twitter_Click();
        Player.Pause(true);
        Player.Run(0.2f);
        Player.Pause(false);
        Assert.Equal(Custom_ID.android_TwitterLink, Application.lastOpenedURL);

        links.NonGamePlay_MainMenu_info_Rate_Click();
        Assert.Equal(Custom_ID.android_RatingLink, Application.lastOpenedURL);
        links.NonGamePlay_Setting_website_Click();
        Assert.Equal(Custom_ID.ios_StoreLink, Application.lastOpenedURL);
    }

    [Fact]
    public void Links_RatingNeedsTwoPlaysAnd180Seconds()
    {
        LaunchRating();
        NGUI_Links links = NGUI_Links.instance;
        links.GameOver();
        // One game over and a check before 180 seconds leave the play count at 2.
        links.CheckForRating();
        Assert.Equal(2, NGUI_Links.global_gameplay_Count);

        Player.Run(180f);
        links.CheckForRating();
        // After 180 seconds the check passes and stores -2. Four more game overs then bring the
        // count back to 2.
        Assert.Equal(-2, PlayerPrefs.GetInt("global_gameplay_Count", 0));
        links.GameOver();
        links.GameOver();
        links.GameOver();
        links.GameOver();
        links.CheckForRating();
        Assert.Equal(2, NGUI_Links.global_gameplay_Count);
    }
}
