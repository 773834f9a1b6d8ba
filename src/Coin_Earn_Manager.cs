/*
 * Runs the end-of-race coin reward panel. ShowWindow counts the earned amount up on screen and
 * picks which result banners, status labels and rank list to show for the game mode and outcome.
 * One of two buttons then closes the panel. The plain collect closes the window and hands control
 * to Car.Gameover_Coin_Collect. The double collect credits twice the amount, either for free (only
 * while a saved counter is below 1) or after a rewarded video whose result arrives through static
 * ad events subscribed in Awake. The static fields keep their values for the whole run of the app,
 * not per panel.
 */
using UnityEngine;

using DG.Tweening;    //Ease
using TMPro;            //TMP
using UnityEngine.UI;    // UI

/// <summary>
/// Panel controller reached through the static instance; the ad events and the saved counter tie it
/// to the rest of the game.
/// </summary>
public class Coin_Earn_Manager : MonoBehaviour
{
    public                bool             IS_FEATURE_ENABLED= true;

    /// <summary>
    /// Set in Awake, so any later instance's Awake replaces it.
    /// </summary>
    public static         Coin_Earn_Manager instance;

    public                RD_Events        window; //Assigned in editor

    public                RD_Events        rd_pivot_Window; //Assigned in editor
    public                RD_Events        rd_Placement_Window; //Assigned in editor

    public                TextMeshProUGUI  lbl_placement_Text;    // Assigned in editor
    public                TextMeshProUGUI  lbl_amount;    // Assigned in editor
    public                TextMeshProUGUI  lbl_double_amount;    // Assigned in editor
    public                GameObject       double_Video_Icon;    // Assigned in editor

    public                Text[]           lbl_ranks;    // Assigned in editor

    public                Transform        sprPivot;    // Assigned in editor

    public                GameObject       levelSucessfull;    // Assigned in editor
    public                GameObject       levelFailed;    // Assigned in editor
    public                GameObject       levelGameover;    // Assigned in editor
    public                GameObject       emptyFuel;  // Assigned in editor
    public                GameObject       crashLanding;  // Assigned in editor
    public                TextMeshProUGUI  continueStatus_Sucess;    // Assigned in editor
    public                TextMeshProUGUI  continueStatus_Failed;    // Assigned in editor
    public                TextMeshProUGUI  continueStatus_NoThanks;    // Assigned in editor

    public                Coin_Beizer      coinBeizer;    // Assigned in editor
    public                TextMeshProUGUI  lbl_bezier_coin_Amount;    // Assigned in editor

    /// <summary>
    /// Coins earned this run. ShowWindow turns 0 into 5 before showing it, and GiveDoubleAmount
    /// credits twice this value.
    /// </summary>
    public                float            amount = 10f;

    /// <summary>
    /// Set true by ShowWindow and never cleared in this class.
    /// </summary>
    public static bool     wasActive;    // Assigned in IN-Script
    /// <summary>
    /// Tweened from 0 up to amount and written to both amount labels on every update.
    /// </summary>
    private       float    displayAmount;    // Assigned in IN-Script

    /// <summary>
    /// Number of free doubles used, saved under "TotalEarnCounter". While it is below 1, ShowWindow
    /// offers the double for free.
    /// </summary>
    public static int      TotalEarnCounter;    // Assigned in IN-Script
    /// <summary>
    /// Once ShowWindow sets this true, it stays true until a double collect consumes it.
    /// </summary>
    public static bool     isFreeDoubleEarn;    // Assigned in IN-Script

    #region "Built_In Function"
    /// <summary>
    /// Reads the saved counter before any ShowWindow can test it, then starts with every window
    /// hidden and every rank label blank, so nothing from a prior run shows.
    /// </summary>
    void Awake()
    {
        instance = this;
        ReadData();
        window.gameObject.SetActive(false);
        // The events are static, so they hold this object until OnDestroy removes the same
        // handlers.
        Custom_Advertisment.a_onRewardVideoComplete += Sucessfull_video;
        Custom_Advertisment.a_onRewardVideoInComplete += UnSuccessfull_video;

        for (int i = 0; i < lbl_ranks.Length; i++)
        {
            lbl_ranks[i].text = string.Empty;
        }
        rd_Placement_Window.gameObject.SetActive(false);
        rd_pivot_Window.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Without this, the static events would keep calling handlers on a destroyed panel.
        Custom_Advertisment.a_onRewardVideoComplete -= Sucessfull_video;
        Custom_Advertisment.a_onRewardVideoInComplete -= UnSuccessfull_video;
    }

    void Start()
    {
        RefreshPosition();
    }

    /// <summary>
    /// Start applies this only once, so call it again after Game_Manager.isRemoveAd changes. With
    /// the flag set, the pivot sits at the origin at full scale; otherwise it is raised 192 units
    /// and scaled to 0.7.
    /// </summary>
    public void RefreshPosition()
    {

        if (Game_Manager.isRemoveAd)
        {
            sprPivot.transform.localPosition = Vector3.zero;
            sprPivot.localScale = Vector3.one;
        }
        else
        {
            sprPivot.transform.localPosition = new Vector3(0, 192, 0);
            sprPivot.localScale = new Vector3(0.7f , 0.7f, 0.7f);
        }
    }

    #endregion

    #region "Custom Function"
    public void ShowPlacementWindow()
    {
        rd_Placement_Window.gameObject.SetActive(true);
        // player_Rank is 1-based, so rank 1 reads rankString[0]. The rank must lie from 1 to
        // rankString's length.
        lbl_placement_Text.text = AI_Manager.instance.rankString[Car.instance.infoPlayer.player_Rank-1] + " Place";
    }
    public void HidePlacementWindow()
    {
        rd_Placement_Window.CustomDisable();
    }



    public void ShowPivottWindow()
    {
        rd_pivot_Window.gameObject.SetActive(true);
    }
    public void HidePivottWindow()
    {
        rd_pivot_Window.CustomDisable();
    }
    #endregion

    #region "Main Function"
    /// <summary>
    /// Sets defaults first (success banner, success status, counting labels), then lets the
    /// multiplayer or single-player branch override the banners and rank list.
    /// </summary>
    public void ShowWindow()
    {
        // A zero reward is shown and paid as 5.
        if (amount == 0f)
        {
            amount = 5f;
        }

        if (TotalEarnCounter < 1)
        {
            isFreeDoubleEarn = true;
        }
        // The video icon shows only when the double needs a video.
        double_Video_Icon.SetActive(!isFreeDoubleEarn);

        displayAmount = 0;
        wasActive = true;



        lbl_bezier_coin_Amount.gameObject.SetActive(false);
        lbl_bezier_coin_Amount.text = string.Empty;

        window.gameObject.SetActive(true);

        emptyFuel.gameObject.SetActive(false);
        crashLanding.gameObject.SetActive(false);

        // Both labels start at 0 so the tween below counts up from a visible zero.
        lbl_amount.text = "<sprite=0>" + RDGlobal.FormatNumber(displayAmount);
        lbl_double_amount.text = "<sprite=0>" + RDGlobal.FormatNumber(displayAmount * 2);

        Color c1 = RDGlobal.HexToColor("787878FF");
        Color c2 = RDGlobal.HexToColor("E8E8E8FF");



        // After a 1 s delay, the tween runs linearly for 1.5 s. For example, with amount 10,
        // halfway through the labels read 5 and 10. The labels only display the count; no coins
        // are credited here.
        DOTween.To(x => displayAmount = x, displayAmount, amount, 1.5f)
            .SetEase(Ease.Linear).SetDelay(1f).OnUpdate(
        () =>
        {
            lbl_amount.text = "<sprite=0>" + RDGlobal.FormatNumber(displayAmount);
            lbl_double_amount.text = "<sprite=0>" + RDGlobal.FormatNumber(displayAmount * 2);
        }).OnComplete(() =>
        {

        });

        // Success is the default; the mode checks below may replace it.
        levelSucessfull.gameObject.SetActive(true);
        levelFailed.gameObject.SetActive(false);
        levelGameover.gameObject.SetActive(false);

        continueStatus_Sucess.gameObject.SetActive(true);
        continueStatus_Failed.gameObject.SetActive(false);
        continueStatus_NoThanks.gameObject.SetActive(false);

        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER)
        {
            // A larger rank number is a worse place. With MinimumRank 3, finishing 4th, or not
            // finishing at all, switches to the failed banner and status.
            if (Car.instance.infoPlayer.player_Rank > AI_Manager.instance.MinimumRank
                || Car.instance.infoPlayer.statusGame != playerInfo.GAME_STATUS.LEVEL_FINISH)
            {
                continueStatus_Sucess.gameObject.SetActive(false);
                continueStatus_Failed.gameObject.SetActive(true);
                levelSucessfull.gameObject.SetActive(false);
                levelFailed.gameObject.SetActive(true);
            }

            // Running out of fuel before the finish blanks the rank list and shows the empty-fuel
            // notice; every other case lists the players in order.
            if (Car.instance.infoPlayer.statusGame != playerInfo.GAME_STATUS.LEVEL_FINISH
                && Car.instance.gameOverType == Car.GameOverType.FUEL)
            {
                for (int i = 0; i < AI_Manager.instance.playersInfo.Count; i++)
                {
                    lbl_ranks[i].text = string.Empty;
                }
                emptyFuel.gameObject.SetActive(true);
            }
            else
            {
                for (int i = 0; i < AI_Manager.instance.playersInfo.Count; i++)
                {
                    int nameLength = AI_Manager.instance.playersInfo[i].player_Name.Length;
                    // lbl_ranks needs at least as many entries as playersInfo. Names are cut to 12
                    // characters, and Mathf.Min keeps Substring within shorter names: a 5-letter
                    // name shows whole, a 15-letter one shows its first 12.
                    lbl_ranks[i].text = (i + 1).ToString() + ". " + AI_Manager.instance.playersInfo[i].player_Name.Substring(0, Mathf.Min(12, nameLength));
                    lbl_ranks[i].color = c1;
                    // Every entry gets the darker colour c1, and the entry whose type is
                    // SINGLE_PLAYER is repainted with the lighter c2.
                    if (AI_Manager.instance.playersInfo[i].typePlayer == AI_Manager.TYPE_PLAYER.SINGLE_PLAYER)
                    {
                        lbl_ranks[i].color = c2;
                    }
                }
            }
        }

        // In single-player mode, the game-over banner and no-thanks status always win. The rank
        // list is blanked, and the fuel or crash notice is chosen by gameOverType.
        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER)
        {
            continueStatus_Sucess.gameObject.SetActive(false);
            continueStatus_Failed.gameObject.SetActive(false);
            continueStatus_NoThanks.gameObject.SetActive(true);

            levelSucessfull.gameObject.SetActive(false);
            levelFailed.gameObject.SetActive(false);
            levelGameover.gameObject.SetActive(true);

            for (int i = 0; i < AI_Manager.instance.playersInfo.Count; i++)
            {
                lbl_ranks[i].text = string.Empty;
            }

            if (Car.instance.gameOverType == Car.GameOverType.FUEL)
            {
                emptyFuel.gameObject.SetActive(true);
            }
            else
            {
                crashLanding.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The window closes after a 0.1 s empty-sequence delay, but Car.Gameover_Coin_Collect runs at
    /// once. No coins are credited in this class on this path.
    /// </summary>
    public void COINEARN_collect_Click()
    {
        CustomHaptic.instance.Trigger_Medium();
        DOTween.Sequence().SetDelay(0.1f).OnComplete(() =>
        {
            window.CustomDisable();
        });

        Car.instance.Gameover_Coin_Collect();
    }




    /// <summary>
    /// Credits the coins and shows the floating label at once, but closes the window now and calls
    /// Car.Gameover_Coin_Collect only after 1 s. For amount 10, it credits 20 and shows "+20"
    /// followed by the coin sprite.
    /// </summary>
    void GiveDoubleAmount()
    {
        CustomHaptic.instance.Trigger_Medium();
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin, 0.7f);
        window.CustomDisable();
        DOTween.Sequence().SetDelay(1).OnComplete(()=>
        {
            Car.instance.Gameover_Coin_Collect();
        });

        Inventory_Manager.instance.CoinUpdate(amount*2f);
        lbl_bezier_coin_Amount.gameObject.SetActive(true);
        lbl_bezier_coin_Amount.text =  "+"+RDGlobal.FormatNumber_Without_Decimal_Zero(2f * amount) + "<sprite=0>";
        coinBeizer.Respwan();
    }

    public void COINEARN_Double_Collect_Click()
    {
        // Clears the flag and saves the raised counter before granting, so ShowWindow in this or
        // any later session offers the free double only while the saved count is still 0.
        if (isFreeDoubleEarn)
        {
            isFreeDoubleEarn = false;

            TotalEarnCounter++;
            WriteData();

            GiveDoubleAmount();
        }
        else
        {
            if (Custom_Advertisment.instance.isRewardVideoAvailable(true))
            {
                CustomHaptic.instance.Trigger_Medium();
                // The doubling happens later, in Sucessfull_video, when the ad reports completion
                // for GAMEOVER_COIN_EARN.
                Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.GAMEOVER_COIN_EARN);

                //Analytic Added
                Custom_FB.instance.Log_Event("CoinEarn_Reward_Video");
                Custom_AppFlyer.instance.Log_Event("RV_DoubleCoin");
                Custom_FireBase.instance.Log_Event("RV_DoubleCoin");
            }
            else
            {
                // With no video ready, shows a preloader and waits RewardWaitDuration. On every
                // tween update it checks again, and if a video turns up it hides the preloader,
                // kills the sequence without running OnComplete, and re-enters this method, which
                // then takes the video path. If no video turns up, the wait ends with a popup.
                MNP.ShowPreloader(string.Empty, string.Empty);
                // Declared before assignment so the OnUpdate lambda can refer to its own sequence.
                Sequence failSeq = null;
                failSeq = DOTween.Sequence().SetDelay(Custom_Advertisment.RewardWaitDuration).OnComplete(() =>
                {
                    MNP.HidePreloader();
                    MNPopup popup = new MNPopup("Sorry, video not available right now", string.Empty);
                    popup.AddAction("OK", () =>
                    {
                    });
                    popup.AddDismissListener(() =>
                    {
                    });
                    popup.Show();
                }).OnUpdate(() =>
                {
                    if (Custom_Advertisment.instance.isRewardVideoAvailable(true))
                    {
                        MNP.HidePreloader();
                        failSeq.Kill(false);
                        COINEARN_Double_Collect_Click();
                    }
                });
            }
        }
    }

    /// <summary>
    /// The ad events are shared with other listeners such as Continue_Manager, so only a video
    /// requested as GAMEOVER_COIN_EARN doubles the coins.
    /// </summary>
    public void Sucessfull_video()
    {
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.GAMEOVER_COIN_EARN)
        {
            return;
        }
        GiveDoubleAmount();
    }
    public void UnSuccessfull_video()
    {
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.GAMEOVER_COIN_EARN)
        {
            return;
        }
    }
    #endregion

    #region "Data Base"
    public void WriteData()
    {
        PlayerPrefs.SetInt("TotalEarnCounter", TotalEarnCounter);
    }
    public void ReadData()
    {
        // When the key is missing, the current static value is kept, which is 0 on a fresh run.
        TotalEarnCounter = PlayerPrefs.GetInt("TotalEarnCounter", TotalEarnCounter);
    }
    #endregion

}
