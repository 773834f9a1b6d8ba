/*
 * Runs a schedule of retention gifts, each a character that becomes claimable a set number of
 * hours after the first recorded launch. Awake loads the install time, last gift time and per-gift
 * taken status from PlayerPrefs; Start then finds the first due gift not yet taken and shows the
 * numbered gift button, and one second later schedules local notifications for gifts still to
 * come. Claiming through GiftClick fades the screen, marks the gift taken, unlocks and shows its
 * character, and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Sirenix.OdinInspector;
using TMPro;

#pragma warning disable 0219

public class Gift_Manager : MonoBehaviour {
    public static Gift_Manager instance;

    [TitleAttribute("UI Elements",null,TitleAlignments.Centered,true,true)]
    public GameObject gift_Button;
    public RD_Events rd_GiftButton;
    public TextMeshProUGUI gift_Number;

    [TitleAttribute("RETENTION_GIFT", null, TitleAlignments.Centered, true, true)]
    public RETENTION_GIFT[] retention_gift;
    /// <summary>
    /// Index picked by CheckForGift; Gift claims this entry.
    /// </summary>
    public static int currentGiftIndex;

    /// <summary>
    /// Overwritten by ReadData with the stored value, or with the current time on a first run.
    /// </summary>
    public DateTime appInstallTime = DateTime.Now;
    public DateTime lastGiftTime = DateTime.Now;

    /// <summary>
    /// One gift slot: hours counts from install, takenStatus 1 means claimed and is saved per
    /// index, and availableStatus is set to 1 when due but never saved.
    /// </summary>
    [System.Serializable]
    public class RETENTION_GIFT
    {
        public Character_Item giftItem;
        public float hours;
        public int takenStatus;
        public int availableStatus;
        public string notificatonMessage;

    }

    void Awake(){
        instance = this;
        ReadData();
    }

    void Start(){
        CheckForGift();
        Invoke("PrepareNotifcations",1f);                     
    }

    public void GiftClick()
    {
        StartCoroutine(Gift());
    }

    IEnumerator Gift()
    {
        float FadeDuration = 0.3f;
        Doozy_Manager.instance.DoFade(RDGlobal.HexToColor("202020FF"), FadeDuration);


        // State changes wait until the 0.3-second fade has run.
        yield return new WaitForSeconds(FadeDuration);

        lastGiftTime = DateTime.Now;
        rd_GiftButton.CustomDisable();

        retention_gift[currentGiftIndex].takenStatus = 1;
        retention_gift[currentGiftIndex].giftItem.gameObject.SetActive(true);

        Characters_cls.instance.UnlockCharacter(retention_gift[currentGiftIndex].giftItem.Index);

        // The gift's index is the selection only while UpdatePlacedIndex and
        // Character_Window_Click run; the previous selection is then restored.
        int prevSelected = Characters_cls.ScurrentSelected;


        Characters_cls.ScurrentSelected = retention_gift[currentGiftIndex].giftItem.Index;
        Characters_cls.instance.UpdatePlacedIndex();
        WriteData();
        Characters_cls.instance.Character_Window_Click(true);

        Characters_cls.ScurrentSelected = prevSelected;
        yield return 0;
    }

    public void PrepareNotifcations()
    {
        string forntChar = "\U0001F697";
        string backChar = "\U0001F4A8";
        string polChar = "\U0001F693";
        string giftChar = "\U0001F381";

        string notificationMessage = string.Empty;


        // Notification ids equal gift indices, so cancelling 0 to length-1 removes everything this
        // method scheduled before.
        for (int i = 0; i < retention_gift.Length; i++)
        {
            LocalNotification.CancelNotification(i);
        }

        LocalNotification.ClearNotifications();

        for (int i = 0; i < retention_gift.Length; i++)
        {

            if (retention_gift[i].takenStatus == 1)
            {
                continue;
            }

            notificationMessage = retention_gift[i].notificatonMessage + " " + forntChar + backChar + giftChar;

                    TimeSpan timeDifference = DateTime.Now - appInstallTime;


                    double totalSeconds = timeDifference.TotalSeconds;

                    // Seconds left until the gift is due, truncated: hours 24 with one hour
                    // elapsed gives 86400 - 3600 = 82800; a negative value means already due and
                    // is skipped. The delay is passed in milliseconds.
                    long secondsUntilGift =(long)((retention_gift[i].hours * 3600) - totalSeconds);
                  

                    if (secondsUntilGift < 0)
                    {
                        continue;
                    }

                    





            LocalNotification.SendNotification(i, (secondsUntilGift * 1000), "Flip Rush", notificationMessage, new Color32(87, 227, 255, 255), true, true, true, string.Empty, null, "default", new LocalNotification.Action[0]);



        }


    }

    public void CheckForGift()
    {
        // Saving first persists the install time that ReadData defaulted to now on a first run,
        // fixing the origin of every gift's countdown.
        WriteData();
    
        for (int i = 0; i < retention_gift.Length; i++)
        {

            // Negative until the gift is due. Example: hours 0, 24, 72, gift 0 taken, 30 hours
            // since install; index 1 is the first due and untaken, so the button shows 2.
            TimeSpan timeDifference = DateTime.Now.Subtract(appInstallTime.AddHours(retention_gift[i].hours));

            if (timeDifference.TotalSeconds >= 0)
            {
                if (retention_gift[i].takenStatus != 1)
                {
                    retention_gift[i].availableStatus = 1;
                    gift_Button.SetActive(true);
                    gift_Number.text = (i+1).ToString();
                    currentGiftIndex = i;
                    break;
                }
                
            }

        }



    }

    public void ReadData()
    {
        // Times are stored as DateTime.ToBinary values in string form; a missing key falls back to
        // now.
        appInstallTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("appInstallTime", DateTime.Now.ToBinary().ToString())));
        lastGiftTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("lastGiftTime", DateTime.Now.ToBinary().ToString())));


        for (int i = 0; i < retention_gift.Length; i++)
        {
            // Keyed by array position, so reordering retention_gift changes which gift each saved
            // status belongs to; without a key the inspector value stays.
            retention_gift[i].takenStatus = PlayerPrefs.GetInt("takenstatus" + i.ToString(), retention_gift[i].takenStatus);
        }
    }

    public void WriteData()
    {
        PlayerPrefs.SetString("appInstallTime", appInstallTime.ToBinary().ToString());
        PlayerPrefs.SetString("lastGiftTime", lastGiftTime.ToBinary().ToString());

        for (int i = 0; i < retention_gift.Length; i++)
        {
            PlayerPrefs.SetInt("takenstatus"+i.ToString(), retention_gift[i].takenStatus);
        }

    }

    void OnAppEnter()
    {      
    }

    void OnApplicationPause(bool status)
    {
        // status is false when the app resumes, which routes to OnAppEnter.
        if (!status)
        {
            OnAppEnter();
        }
    }
}
