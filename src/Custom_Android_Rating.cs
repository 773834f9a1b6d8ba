/*
 * Decides when to ask for a rating. CheckForRating raises a saved counter, shows the main-menu
 * rate button once it reaches 6, and opens the star window at 20 or more when online. StarClick
 * records the rating and colours the stars. On submit, 4 or more stars opens the store rating link
 * and sets the counter to -1000; fewer stars open a mail draft and set it to -100. Not Now resets
 * the counter to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class   Custom_Android_Rating : MonoBehaviour
{

    /// <summary>
    /// Spelled instace; set in Awake.
    /// </summary>
    public static Custom_Android_Rating instace;

    public static int ActiveRating;    // Assigned In Script
    public static int ratingCounter;


    public RD_Events rd_window;     //Assigned in editor

    public GameObject mainMenuRateBtn;        // Assigned in editor
    public Color activeStarColor;       // Assigned in editor
    public Color deActiveStarColor;     // Assigned in editor

    public Image[] stars;
    public Text submitLbl;


    #region "Built_In Function"
    void Awake()
    {
        instace = this;

        ReadData();
        // On load, the button appears only at a saved count of 10 or more, a higher threshold than
        // the 6 CheckForRating uses.
        if(ratingCounter>=10)
        {
            mainMenuRateBtn.SetActive(true);
        }
        else
        {
            mainMenuRateBtn.SetActive(false);
        }
    }

    #endregion

    #region "Main Function"
    public void CheckForRating(bool isDirect)
    {
        // A direct request opens the window unless the counter is negative, which is the case
        // after any submit.
        if (isDirect && ratingCounter >= 0)
        {
            ShowWindow();
            return;
        }

        // Starting from -100, it takes 106 calls to show the button again and 120 to reach the
        // window.
        ratingCounter++;
        WriteData();
        if (ratingCounter >= 6)
        {
            mainMenuRateBtn.SetActive(true);
        }
        else
        {
            mainMenuRateBtn.SetActive(false);
        }

        // When offline, the count still rises, but the window is held back.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if (ratingCounter >=20)
        {
            ShowWindow();
        }


    }

    public void ShowWindow()
    { 
        submitLbl.color = deActiveStarColor;
        rd_window.gameObject.SetActive(true);

        // A reset to 0 makes Submit_Click ignore presses until a star is clicked. The star colours
        // themselves are not reset here.
        ActiveRating =0;

    }

    public void StarClick(int number)
    {
        ActiveRating = number;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].color = deActiveStarColor;
        }
        // number must not exceed stars.Length. For example, 3 lights stars[0] to stars[2].
        for (int i = 0; i < number; i++)
        {
            stars[i].color = activeStarColor;
        }

        submitLbl.color = activeStarColor;
    }

    public void NotNow_Click()
    {
        ratingCounter = 0;
        WriteData();

        rd_window.gameObject.SetActive(false);
        mainMenuRateBtn.SetActive(false);
    }

    public void Submit_Click()
    {
        if (ActiveRating == 0)
        {
            return;
        }

        if (ActiveRating >= 4)
        {
            ratingCounter = -1000;
            WriteData();
            OpenRating_Playstore();
        }
        else
        {
            ratingCounter = -100;
            WriteData();
            RedirectMail();
        }

        //--------------
        mainMenuRateBtn.SetActive(false);
        rd_window.gameObject.SetActive(false);
    }

    #endregion

    #region "IN Function"
    string MyEscapeURL(string url)
    {
        // EscapeURL encodes spaces as '+', which mailto bodies show literally, so each one is
        // replaced with %20.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    public void RedirectMail()
    {
        string email = "support@studio.example";// Your Email Address
        string subject = MyEscapeURL("Flip Rush Issues");
        string body = MyEscapeURL("Tell us what you didn't like  ");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    public void OpenRating_Playstore()
    {
        WriteData();
        Application.OpenURL(Custom_ID.android_RatingLink);
    }
    #endregion

    #region "Data Base"
    public void WriteData()
    {
        PlayerPrefs.SetInt("ratingCounter", ratingCounter);
    }
    public void ReadData()
    {
        // When the key is missing, the current static value is kept.
        ratingCounter = PlayerPrefs.GetInt("ratingCounter", ratingCounter);
    }
    #endregion
}
