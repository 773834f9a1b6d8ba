/*
 * Holds the game's identifiers and links as public static strings: store product and leaderboard
 * IDs, per-platform social, store and rating links, and two settings-file URLs built from the game
 * name and code.
 */
using UnityEngine;

public class Custom_ID : MonoBehaviour
{
    /// <summary>
    /// Keep GameName and GameCode above the settings paths: static initializers run in textual
    /// order, and those paths read them.
    /// </summary>
    public static string GameName = "Bitcoin";
    public static string GameCode = "029";
    public static string HeyZapID = "YOUR_HEYZAP_PUBLISHER_ID";

    /// <summary>
    /// Fields are static and not readonly, so any code can reassign them at runtime.
    /// </summary>
    public static string android_INAPP_Key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public static string android_Easy_LeaderboardID = "YOUR_ANDROID_LEADERBOARD_ID";
    public static string android_Level_LeaderboardID = "YOUR_ANDROID_LEADERBOARD_ID";
    public static string purchase_removeadID_Android = "bitcoin.removead";

    /// <summary>
    /// iOS has a third leaderboard for challenges that has no Android counterpart here.
    /// </summary>
    public static string ios_Easy_LeaderboardID = "carrush.leaderboard";
    public static string ios_Level_LeaderboardID = "carrush.leaderboard1";
    public static string ios_Challenges_LeaderboardID = "carrush.challenges";
    public static string purchase_removeadID_IOS = "carrush.removead";

    /// <summary>
    /// Mobile variants use app URI schemes, while the pc variants are plain web URLs.
    /// </summary>
    public static string android_FacebookLink = "fb://page/1000000000000001";
    public static string iOS_FacebookLink = "fb://profile/1000000000000001";
    public static string pc_FacebookLink = "https://www.facebook.com/1000000000000001";

    public static string android_TwitterLink = "twitter://user?screen_name=LorvoRix";
    public static string iOS_TwitterLink = "twitter://user?screen_name=LorvoRix";
    public static string pc_TwitterLink = "https://twitter.com/LorvoRix";

    public static string android_InstaLink = "instagram://user?username=lorvorix";
    public static string iOS_InstaLink = "instagram://user?username=lorvorix";
    public static string pc_InstaLink = "http://instagram.com/lorvorix";

    public static string ios_StoreLink = "http://lorvorix.example";
    public static string android_StoreLink = "http://lorvorix.example";
    public static string iOS_RatingLink = "itms-apps://itunes.apple.com/us/app/itunes-u/idYOUR_APP_STORE_ID?action=write-review";
    public static string android_RatingLink = "market://details?id=com.LorvoRix.FlipRush";

    public static string PlayStore_Game_URL = "https://play.google.com/store/apps/details?id=com.LorvoRix.FlipRush";
    public static string AppStore_Game_URL = "https://itunes.apple.com/app/bitcoin/idYOUR_APP_STORE_ID";
    public static string GameShareName = "/FlipRush.png";
    public static string GameHashTag = "#FlipRush !";

    /// <summary>
    /// Built once when the class initializes; for example, name Bitcoin and code 029 give
    /// Bitcoin_Android_GTA029.txt. Changing GameName or GameCode later does not rebuild these
    /// paths.
    /// </summary>
    public static string SettingPath_Android = "http://ixvera.example/GameManager/response/" + GameName + "_Android_GTA" + GameCode + ".txt";
    public static string SettingPath_iOS = "http://ixvera.example/GameManager/response/" + GameName + "_iOS_GTI" + GameCode + ".txt";
}
