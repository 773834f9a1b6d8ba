/*
 * Offers a revive after a game over. ShowContinue opens the window and drains two fill bars from 1
 * to 0. If the drain runs out, Cancel_Click ends the run through Car.Continue_Un_Successfull. The
 * continue button spends the free revive, which CheckFreeRevive arms only while the saved counter
 * is below 1, or it requests a rewarded video. The video's result comes back through static ad
 * events, filtered by REWARD_TYPE.CONTINUE. isContinuePressed blocks a second press in the same
 * offer.
 */
using UnityEngine;
using DG.Tweening;    //Ease
using UnityEngine.UI;

// Class which respanes when gameOver as per Countinue

public class Continue_Manager : MonoBehaviour
{
    public static         Continue_Manager     instance;

    public                ContinueSetup        continueSetup;

    /// <summary>
    /// Kept so continue and cancel can stop the drain before it fires Cancel_Click.
    /// </summary>
    private               Tweener              sliderDT;    //Assigned In Script

    private               bool                 isContinuePressed;    //Assigned In Script
    /// <summary>
    /// Static so other scripts can read it; ShowContinue resets it for each new offer.
    /// </summary>
    public static         bool                 isCancelPressed;    //Assigned In Script
    private               float                sliderAmount = 1f;    //Assigned In Script

    public static bool    isFreeRevive;
    public static int     TotalContinueCounter;


    #region "Build_In Function"
    public void Awake()
    {
        instance = this;
        ReadData();


        Custom_Advertisment.a_onRewardVideoComplete += Sucessfull_video;
        Custom_Advertisment.a_onRewardVideoInComplete += UnSuccessfull_video;
    }

    void OnDestroy()
    {
        Custom_Advertisment.a_onRewardVideoComplete -= Sucessfull_video;
        Custom_Advertisment.a_onRewardVideoInComplete -= UnSuccessfull_video;
    }

    /// <summary>
    /// Only arms the flag; ContinueButton_Click is what clears it.
    /// </summary>
    public void CheckFreeRevive()
    {
        if (TotalContinueCounter < 1)
        {
            isFreeRevive = true;
        }
    }
    /// <summary>
    /// A free revive answers true without asking the ad layer; otherwise the result of the ad check
    /// is returned.
    /// </summary>
    public bool isContinueAvailable(bool requestIfMissing)
    {
        if (isFreeRevive)
        {
            return true;
        }
        else
        {
            if (Custom_Advertisment.instance.isRewardVideoAvailable(requestIfMissing))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region "Main Function"

    //====   Used by Car.cs   =====
    public void ShowContinue()
    {
        isCancelPressed = false;
        continueSetup.window.gameObject.SetActive(true);

        isContinuePressed = false;
        sliderAmount = 1;
        continueSetup.slider.fillAmount = sliderAmount;
        continueSetup.slider_energy.fillAmount = sliderAmount;
        // The duration is multiplied by Time.timeScale because the tween runs on scaled time. At a
        // timeScale of 0.5, the 2-unit duration takes about 4 real seconds. The 1 s delay is not
        // compensated this way.
        sliderDT= DOTween.To(x => sliderAmount = x, sliderAmount, 0, 4f*Time.timeScale)
            .SetEase(Ease.Linear).SetDelay(1).OnUpdate(
        () =>
        {
            continueSetup.slider.fillAmount = sliderAmount;
            continueSetup.slider_energy.fillAmount = sliderAmount;
            
        }).OnComplete(() =>
        {
            // Letting the bars run out counts as declining the revive.
            Cancel_Click();
        });

    }

    ///Button Funciton------------------
    // Continue_Button In Editor
    public void ContinueButton_Click()
    {
        if (isContinuePressed)
        {
            return;
        }
        isContinuePressed = true;
        // Killing stops the drain so its completion cannot cancel a revive in progress.
        sliderDT.Kill();
        if (isFreeRevive)
        {
            isFreeRevive = false;

            TotalContinueCounter++;
            WriteData();

            // Setting rewardType by hand lets Sucessfull_video's filter pass with no ad shown.
            Custom_Advertisment.instance.rewardType = Custom_Advertisment.REWARD_TYPE.CONTINUE;
            Sucessfull_video();
        }
        else
        {
            // The outcome arrives later through Sucessfull_video or UnSuccessfull_video.
            Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.CONTINUE);

            //Analytic Added
            Custom_FB.instance.Log_Event("Continue_Reward_Video");
            Custom_AppFlyer.instance.Log_Event("RV_Continue");
            Custom_FireBase.instance.Log_Event("RV_Continue");
        }
    }

    ///Frim Functon----------------
    public void UnSuccessfull_video()
    {
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.CONTINUE)
        {
            return;
        }
        // A video that fails or is skipped ends the offer the same way as pressing cancel.
        continueSetup.window.gameObject.SetActive(false);
        Cancel_Click();
    }
    public void Sucessfull_video()
    {
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.CONTINUE)
        {
            return;
        }
        continueSetup.window.gameObject.SetActive(false);
        Car.instance.Continue_Successfull();
    }

    // Cancel_Button In Editor
    public void Cancel_Click()
    {
        // Killing the drain here keeps its OnComplete from calling this method a second time.
        isCancelPressed = true;
        sliderDT.Kill();
        continueSetup.window.CustomDisable();
        Car.instance.Continue_Un_Successfull();
    }
    #endregion

    #region "Structure"
    /// <summary>
    /// Serializable so the window and both bars can be set in the inspector.
    /// </summary>
    [System.Serializable]
    public class ContinueSetup
    {
        public  RD_Events        window;    //Assigned in editor
        public  Image            slider;    //Assigned in editor
        public  Image            slider_energy;    //Assigned in editor
    }

    #endregion

    #region "Data Base"
    public void WriteData()
    {
        PlayerPrefs.SetInt("TotalContinueCounter", TotalContinueCounter);
    }
    public void ReadData()
    {
        TotalContinueCounter = PlayerPrefs.GetInt("TotalContinueCounter", TotalContinueCounter);
    }
    #endregion

}
