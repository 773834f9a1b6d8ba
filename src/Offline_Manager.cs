/*
 * Grants coins for time spent away from the app. OnAppEnter reads the saved time from PlayerPrefs,
 * turns the gap into capped hours and derives amount from it; test settings may force the amount.
 * Only above 15 coins does the window open and the clock restart. The player either collects
 * amount directly or watches a reward video; the video's completion event, subscribed in Awake,
 * doubles amount before it is credited. Pausing the app saves the current time, so the next entry
 * measures from there.
 */
using System;
using System.Text;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Sirenix.OdinInspector;

public class Offline_Manager : MonoBehaviour
{

    public static Offline_Manager instance;
    [ReadOnly]
    public float amount = 10f;

    public bool IS_FEATURE_ENABLED = true;


    public RD_Events window;
    public RD_Events buttons_window;
    public GameObject _clickPreventer;

    public TextMeshProUGUI lbl_amount;
    public TextMeshProUGUI lbl_double_amount;

    public Coin_Beizer coinBeizer;

    /// <summary>
    /// Seconds since the saved time, filled in by OnAppEnter.
    /// </summary>
    float timeDifference;


    /// <summary>
    /// The value shown during a count-up; each tween starts from it, so the doubling tween
    /// continues from where the first count ended.
    /// </summary>
    float displayAmount;

    void Awake ( )
    {
        instance = this;
        window.gameObject.SetActive(false);

        // Handlers are removed again in OnDestroy, so a reloaded scene holds one subscription.
        Custom_Advertisment.a_onRewardVideoComplete += Sucessfull_video;
        Custom_Advertisment.a_onRewardVideoInComplete += UnSuccessfull_video;
    }

    void OnDestroy()
    {
        Custom_Advertisment.a_onRewardVideoComplete -= Sucessfull_video;
        Custom_Advertisment.a_onRewardVideoInComplete -= UnSuccessfull_video;
    }


    void Start()
    {
        OnAppEnter();
    }

    void Hide_Window()
    {
        window.CustomDisable();
    }

    public void OFFLINEBONUS_Double_Collect_Click()
    {
        
        // If no video is ready, a preloader waits up to RewardWaitDuration and checks again on
        // every tween update. If a video appears, the wait is killed and this method reruns to
        // show it; otherwise a popup reports that no video is available.
        if (Custom_Advertisment.instance.isRewardVideoAvailable(true))
        {
            CustomHaptic.instance.Trigger_Medium();
            Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.OFFLINE_EARN);
            Custom_FB.instance.Log_Event("Offline_Reward_Video");
            Custom_AppFlyer.instance.Log_Event("RV_OfflineVideo",null);
        }
        else
        {
            MNP.ShowPreloader(string.Empty, string.Empty);

            Sequence sq = null;
            sq = DOTween.Sequence().SetDelay(Custom_Advertisment.RewardWaitDuration).OnComplete(() =>
            {
                    MNP.HidePreloader();
                    MNPopup popup = new MNPopup("Sorry, video not available right now", string.Empty);
                    popup.AddAction("OK", () => { });
                    popup.AddDismissListener((MNPopup.MNPopupAction)delegate () { });

                    popup.Show();
                })
                .OnUpdate(() =>
                {
                if (Custom_Advertisment.instance.isRewardVideoAvailable(true))
                    {
                        MNP.HidePreloader();
                        sq.Kill();
                        OFFLINEBONUS_Double_Collect_Click();

                    }
                });
        }

    }

    public void OFFLINEBONUS_collect_Click()
    {
        // Blocks further taps; amount is credited and the window hidden 0.2 seconds after the coin
        // animation starts.
        _clickPreventer.SetActive(true);
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_offlineBtn);
        CustomHaptic.instance.Trigger_Medium();
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);
        coinBeizer.Respwan();
        DOTween.Sequence().SetDelay(0.2f).OnComplete(() =>
        {
            Inventory_Manager.instance.CoinUpdate(amount);
            Hide_Window();
        });

    }

    void GiveDoubleAmount()
    {
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);
        CustomHaptic.instance.Trigger_Medium();
        _clickPreventer.SetActive(true);
        // With amount 40, the label counts from 40 to 80 over 1.5 seconds, and 80 is credited 0.2
        // seconds after the coin animation starts.
        amount = amount * 2;
        DOTween.To(x => { displayAmount = x; }, displayAmount, amount, 1.5f).SetEase(Ease.Linear).OnUpdate(() =>
            {
            lbl_amount.text = "<sprite=0>" + RDGlobal.FormatNumber(displayAmount);
            }).OnComplete(() =>
            {
                coinBeizer.Respwan();
                DOTween.Sequence().SetDelay(0.2f).OnComplete(() =>
                {
                    Hide_Window();
                    Inventory_Manager.instance.CoinUpdate(amount);
                });
            });
    }

    public void Sucessfull_video()
    {
        // This handler receives every reward completion, so it acts only on OFFLINE_EARN rewards.
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.OFFLINE_EARN) return;
        GiveDoubleAmount();
      

    }

    public void UnSuccessfull_video()
    {
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.OFFLINE_EARN) return;

    }

    void Show_Offline_Bonus_Window()
    {
        window.gameObject.SetActive(true);
        // The action buttons stay hidden until the count-up reaches amount.
        buttons_window.gameObject.SetActive(false);
        lbl_double_amount.text = "<sprite=0> " + RDGlobal.FormatNumber(amount * 2);
        DOTween.To(x => { displayAmount = x; }, displayAmount, amount, 1.5f).SetEase(Ease.Linear).OnUpdate(() =>
        {
            lbl_amount.text = "<sprite=0>" + RDGlobal.FormatNumber(displayAmount);
        })
            .OnComplete(() =>
            {
            buttons_window.gameObject.SetActive(true);
            });
    }

    public double Get_Second_Difference()
    {
        DateTime currentDateTime = DateTime.Now;
        DateTime oldDateTime;
        // The time is saved as ToBinary text. A missing key defaults to the current time, which
        // gives a difference near zero.
        long temp = Convert.ToInt64(PlayerPrefs.GetString("offlineCurrentTime", DateTime.Now.ToBinary().ToString()));
        oldDateTime = DateTime.FromBinary(temp);
        TimeSpan difference = currentDateTime.Subtract(oldDateTime);
        return difference.TotalSeconds;
    }

    void Calculate_Offline_Value()
    {
        // 7200 seconds gives 2 hours; any gap over 72 hours counts as 72.
        float totalHours = timeDifference / 3600;

        if (totalHours > 72)
            totalHours = 72;

        amount = XML_CONSTANTS.instance.VARIABLE.local_coin_factor * totalHours *  XML_CONSTANTS.instance.VARIABLE.OFFLINE_FACTOR;
    }

    void Save_Current_Time()
    {
        PlayerPrefs.SetString("offlineCurrentTime", DateTime.Now.ToBinary().ToString());
    }

    void OnAppEnter()
    {
        // On first launch the current time is saved, so the first run measures a near-zero gap.
        if (!PlayerPrefs.HasKey("offlineCurrentTime"))
        {
            Save_Current_Time();
        }

        timeDifference = (float)Get_Second_Difference();

        Calculate_Offline_Value();

        if (Test_Manager.instance._OFFLINE_BONUSE_TEST == Test_Manager.OFFLINE_TESTMODE.MOBILE_FORCED_ON)
        {
            amount = 255;
        }
        if (Test_Manager.instance._OFFLINE_BONUSE_TEST == Test_Manager.OFFLINE_TESTMODE.MOBILE_FORCED_OFF)
        {
            amount = 0;
        }

        // The saved time is reset only when the window is shown, so smaller amounts keep growing
        // from the older saved time until the app is next paused.
        if (amount > 15)
        {
            Show_Offline_Bonus_Window();
            Save_Current_Time();
        }
    
    }

    void OnAppExit()
    {
        Save_Current_Time();
    }


    void OnApplicationPause(bool status)
    {
        // Only pausing, not resuming, saves the time.
        if (status)
        {
            OnAppExit();
        }
    }

}
