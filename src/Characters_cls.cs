/*
 * Runs the vehicle shop: it collects the Character_Item children of the shop scroll view, keeps
 * one unlock flag per item in ScS (1 unlocked, 0 locked) and the applied choice in
 * ScurrentSelected, and saves both through EncryptedPlayerPrefs and the cloud store behind
 * iCloud_Manager. Awake gathers the items and reads the saved flags by position. Start then sorts
 * the items by Index, applies the unlock rules and selects the saved item. Items unlock through
 * coins (after a 0.2 s delay), rewarded videos counted per item, or level progress. After each
 * change, Refresh_Character_Stats pushes the lock state into the items, saves, and redraws the
 * requirement buttons.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class Characters_cls : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awoken shop.
    /// </summary>
    public static Characters_cls instance;
    /// <summary>
    /// ScurrentSelected is the applied and saved index, and currentSelected is the one being
    /// browsed. character_Count bounds every loop over ScS and ch_Items. Being static, all three
    /// outlive this object.
    /// </summary>
    public static int ScurrentSelected, currentSelected, character_Count;
    /// <summary>
    /// After Start, sorted by Index so that position i matches the saved key "ScS" + i.
    /// </summary>
    public Character_Item[] ch_Items;
    int[] ch_keys;
    /// <summary>
    /// Cloud loading can store any nonzero value here, but only 1 and 0 are acted on by
    /// Refresh_Character_Stats and Update_GUI.
    /// </summary>
    public int[] ScS;

    /// <summary>
    /// Used when no selection is saved. It must be below character_Count, because Start indexes
    /// ch_Items with it.
    /// </summary>
    public int DEFAULT_CHAR_INDEX = 47;

    [TitleAttribute("Window Values")]
    public UIScrollView shop_scrollView;
    public RD_Events character_RD;
    public Button shopRediectBtn;

    [TitleAttribute("Video Button Values")]
    public GameObject req_Video_Btn;
    public GameObject req_Coin_Btn;
    public GameObject req_Level_Btn;
    public TextMeshProUGUI req_Video_lbl;
    public TextMeshProUGUI req_Coin_lbl;
    public TextMeshProUGUI req_Level_lbl;

    [TitleAttribute("Select Button Values")]
    public GameObject select_Btn;

    // Privates
    UIPanel shop_Panel;
    public static int totalUnlockedCar;

    public Character_Item current_Ch_Item;

    /// <summary>
    /// Overwritten in Awake by the grid's cellWidth and used by Scroll_Update.
    /// </summary>
    float CellWidth = 100f;

    /// <summary>
    /// Set false only by Load_iCloud_Progress, so the next save skips the cloud;
    /// Write_Achievement_Data then sets it back to true.
    /// </summary>
    bool isCloudWrite = true;

    void Awake()
    {
        instance = this;

        // Register Events
        XML_CONSTANTS.on_XML_Loaded += on_XML_Update;

        shop_Panel = shop_scrollView.GetComponent<UIPanel>();

        Custom_Advertisment.a_onRewardVideoComplete += Sucessfull_video;

        CellWidth = shop_scrollView.GetComponent<UIGrid>().cellWidth;

        // Must run before Read_Achievement_Data, because it allocates ScS at character_Count
        // entries.
        RefreshCharacters();

        // Read Infomration
        Read_Achievement_Data();

        // Browsing starts on the saved selection.
        currentSelected = ScurrentSelected;
    }

    void OnDestroy()
    {
        XML_CONSTANTS.on_XML_Loaded -= on_XML_Update;
        Custom_Advertisment.a_onRewardVideoComplete -= Sucessfull_video;
    }

    /// <summary>
    /// Copies unlock type and requirements from the loaded XML onto items by position. Items beyond
    /// the XML array keep their inspector values.
    /// </summary>
    void on_XML_Update()
    {
        for (int i = 0; i < character_Count; i++)
        {
            if(i < (XML_CONSTANTS.instance.VARIABLE.characters.Length))
            {
                ch_Items[i].unlock_Type = XML_CONSTANTS.instance.VARIABLE.characters[i].TYPE;
                ch_Items[i].REQUIRED_VIDEO_AMOUNT = XML_CONSTANTS.instance.VARIABLE.characters[i].VIDEO_R;
                ch_Items[i].REQUIRED_COIN_AMOUNT = XML_CONSTANTS.instance.VARIABLE.characters[i].COIN_R;
                ch_Items[i].REQUIRED_LEVEL_COUNT = XML_CONSTANTS.instance.VARIABLE.characters[i].LEVEL_R;

            }
            
        }

        Refresh_Character_Stats();
    }

    /// <summary>
    /// Counts the unlocked vehicles afresh, so a reloaded scene does not add them twice.
    /// </summary>
    public void GetTotalUnlockedCar()
    {
        totalUnlockedCar = 0;
        for (int i = 0; i < character_Count; i++)
        {
            // Only the value 1 counts as unlocked.
            if (ScS[i] == 1)
            {
                totalUnlockedCar++;
            }
        }
    }

    public void UpdatePlacedIndex()
    {
        // Called without includeInactive, so items hidden in Start are skipped and the visible
        // items are numbered consecutively for Scroll_Update.
        Character_Item[] Items = shop_scrollView.GetComponentsInChildren<Character_Item>();

        for(int i=0;i< Items.Length;i++)
        {
            Items[i].PlacedIndex = i;
        }
    }

    void CheckLevelCharacter()
    {
        for (int i = 0; i < character_Count; i++)
        {

            // Only logs; no state changes here.
            if(ch_Items[i].unlock_Type == Character_Item.UNLOCKTYPE.LEVEL && ScS[i] == 0 && ch_Items[i].REQUIRED_LEVEL_COUNT <= Inventory_Manager.currentLevel)
            {
                Debug.Log("New char available");
            }
        }
    }
    void RefreshCharacters()
    {
        // Runs in Awake, before any item is hidden, so every item is counted and sized into ScS
        // and ch_keys.
        ch_Items = shop_scrollView.GetComponentsInChildren<Character_Item>();
        character_Count = ch_Items.Length;

        ScS = new int[character_Count];
        ch_keys = new int[character_Count];

        for(int i=0;i< character_Count;i++)
        {
            ch_Items[i].GetIndex();

            ch_Items[i].PlacedIndex = i;
        }

    }


    public void Test_UnlockAll_Characters()
    {
        for (int i = 0; i < character_Count; i++)
        {
            ScS[i] = 1;

            Write_Achievement_Data();
        }
    }

    public void WriteXml()
    {
    }

    void Start()
    {
        for (int i = 0; i < character_Count; i++)
        {
            ch_keys[i] = ch_Items[i].Index;
        }

        // Sorts ch_Items by their Index values. Example: items found with Index 2, 0, 1 end up
        // ordered 0, 1, 2, which lines them up with the ScS flags read by position in Awake.
        // Array.Sort is not stable, so items with equal Index values have no fixed order.
        Array.Sort(ch_keys, ch_Items);

        for (int i = 0; i < character_Count; i++)
        {
            // FREE items are unlocked on every start.
            if(ch_Items[i].unlock_Type == Character_Item.UNLOCKTYPE.FREE)
            {
                ScS[i] = 1;
            }

            // In a video build or global unlock test, every item unlocks and the selection is
            // forced to index 51, which must therefore exist.
            if (Test_Manager.instance._BUILD_TYPE == Test_Manager.BUILDTYPE.VIDEO_BUILD || Test_Manager.instance._CHARACTER_UNLOCK_TEST == Test_Manager.TESTMODE.GLOBAL)
            {
                ScS[i] = 1;

                ScurrentSelected = 51;
                currentSelected = 51;

            }

            // Locked DELETED and RETENTION items are hidden; once unlocked, they stay visible.
            if (ch_Items[i].unlock_Type == Character_Item.UNLOCKTYPE.DELETED && ScS[i] == 0)
            {
                ch_Items[i].gameObject.SetActive(false);
            }

            if (ch_Items[i].unlock_Type == Character_Item.UNLOCKTYPE.RETENTION && ScS[i] == 0)
            {
                ch_Items[i].gameObject.SetActive(false);
            }

            ch_Items[i].Unlock_Status = (ScS[i] == 1) ? true : false;
        }

        // Recomputed after hiding, so positions skip the hidden items.
        UpdatePlacedIndex();
        // Saves the unlocks granted above.
        Write_Achievement_Data();
        
        current_Ch_Item = ch_Items[ScurrentSelected];
        Vehicle_Manager.instance.Select_Click(ScurrentSelected);

        Car.instance.UpdateAudio();

        // Counts after every unlock made in Start.
        GetTotalUnlockedCar();

        Refresh_Character_Stats();
    }

    public bool isUnlockAvailable()
    {
        return false;
    }
    /// <summary>
    /// Centres the applied item in the scroll view. Example: with CellWidth 100 and PlacedIndex 3,
    /// the view moves to x = -300 and the clip offset to x = 300, which keeps the clipped window
    /// over that item.
    /// </summary>
    void Scroll_Update()
    {
        int index = ch_Items[ScurrentSelected].PlacedIndex;

        shop_scrollView.transform.localPosition = new Vector3(index * -CellWidth,0,0);
        shop_Panel.clipOffset = new Vector2(index * CellWidth, 0);

        shop_scrollView.ResetPosition();
    }

    public void Character_Window_Click(bool isGift)
    {
        // Gift openings skip the analytics event.
        if (!isGift)
        {
            Custom_FB.instance.Log_Event("Vehicle_Button_Click");
        }
        Scroll_Update();

        character_RD.gameObject.SetActive(true);

        Refresh_Character_Stats();
    }

    /// <summary>
    /// Commits the browsed item as the applied one, saves it, and hands it to Vehicle_Manager and
    /// the car audio.
    /// </summary>
    public void ApplyCharacter()
    {
        ScurrentSelected = currentSelected;

        Write_Achievement_Data();

        current_Ch_Item = ch_Items[ScurrentSelected];

        Vehicle_Manager.instance.Select_Click(ScurrentSelected);

        Car.instance.UpdateAudio();

    }
    public void Select_Click()
    {
        ApplyCharacter();
        
        character_RD.CustomDisable();

    }
    public void Close_Click()
    {
        Write_Achievement_Data();

        character_RD.CustomDisable();
    }


    public void RefreshLock()
    {
        
    }
    /// <summary>
    /// Level-locked items cannot be bought, so a tap only gives error sound and haptics.
    /// </summary>
    public void LevelClick()
    {
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_Error);

        CustomHaptic.instance.Trigger_Error();

    }

    int earnCharIndex;


    public void VideoEarn_Click()
    {
        if (Custom_Advertisment.instance.isRewardVideoAvailable(true))
        {
            // Captured now because currentSelected can change while the video plays;
            // Sucessfull_video reads this value.
            earnCharIndex = currentSelected;

            Custom_Advertisment.instance.Show_Reward_Video(Custom_Advertisment.REWARD_TYPE.CHARACTER_EARN);

            Custom_FB.instance.Log_Event("Character_Reward_Video");
            Custom_AppFlyer.instance.Log_Event("RV_Character", null);
            Custom_FireBase.instance.Log_Event("RV_Character");
        }
        else
        {
            MNP.ShowPreloader(string.Empty, string.Empty);

            Sequence sq = null;

            // Waits up to RewardWaitDuration. If no video turns up in that time, a popup shows
            // when the delay ends.
            sq = DOTween.Sequence().SetDelay(Custom_Advertisment.RewardWaitDuration).OnComplete(() =>
            {
                MNP.HidePreloader();

                new MNPopup("Sorry, video not available right now", string.Empty).AddAction("OK", () => { }).AddDismissListener(() => { }).Show();

            }).OnUpdate(() =>
            {
                // Checked on each tween update. Kill(false) stops the sequence without running
                // OnComplete, and the recursive call then shows the video.
                if (Custom_Advertisment.instance.isRewardVideoAvailable(true))
                {
                    MNP.HidePreloader();

                    sq.Kill(false);

                    VideoEarn_Click();
                }

            });
        }
    }
    public void Coin_Click()
    {
        // Compares against coins only; the unlock itself happens in DealyUnlock.
        if (ch_Items[currentSelected].REQUIRED_COIN_AMOUNT <= Inventory_Manager.coinCount)
        {
            delayUnlockIndex = currentSelected;

            // Cancelling first means repeated taps within 0.2 s schedule a single unlock.
            CancelInvoke("DealyUnlock");
            Invoke("DealyUnlock", 0.2f);
        }
        else
        {
            // Not enough coins: opens the coin shop through its button and gives error feedback.
            shopRediectBtn.onClick.Invoke();

            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_Error);

            CustomHaptic.instance.Trigger_Error();

        }
    }
    int delayUnlockIndex;

    void DealyUnlock()
    {
        UnlockCharacter(delayUnlockIndex);
        ch_Items[delayUnlockIndex].Write_Data();

        Refresh_Character_Stats();

        // Coins are deducted after the unlock by passing the negative price.
        Inventory_Manager.instance.CoinUpdate_Shop(-ch_Items[delayUnlockIndex].REQUIRED_COIN_AMOUNT, true);
    }

    public void Sucessfull_video()
    {
        // The event fires for every reward video, so other reward types are ignored.
        if (Custom_Advertisment.instance.rewardType != Custom_Advertisment.REWARD_TYPE.CHARACTER_EARN)
            return;

        ch_Items[earnCharIndex].watchedVideoAmount++;

        // Example: with REQUIRED_VIDEO_AMOUNT 3 and 2 videos already watched, this video makes the
        // count 3, so 3 - 3 = 0 and the item unlocks. The ScS check stops an unlocked item from
        // being counted again.
        if (ch_Items[earnCharIndex].REQUIRED_VIDEO_AMOUNT - ch_Items[earnCharIndex].watchedVideoAmount <= 0 && ScS[earnCharIndex] == 0)
        {
            UnlockCharacter(earnCharIndex);
        }

        ch_Items[earnCharIndex].Write_Data();

        Refresh_Character_Stats();
    }
    /// <summary>
    /// Sets and saves the flag, skipping the analytics, the counter and the effects in
    /// UnlockCharacter.
    /// </summary>
    public void UnlockDirect(int ch_Index)
    {
        ScS[ch_Index] = 1;
        Write_Achievement_Data();
    }

    public void UnlockCharacter(int ch_Index)
    {
        ScS[ch_Index] = 1;
        Write_Achievement_Data();

        // RETENTION unlocks are not counted and not logged.
        if (ch_Items[ch_Index].unlock_Type != Character_Item.UNLOCKTYPE.RETENTION)
        {
            Custom_FB.instance.LogVehicleUnlock(ch_Index.ToString());
            Custom_FireBase.instance.LogVehicleUnlock(ch_Index);


            totalUnlockedCar++;

            // The rating prompt appears only when the counter reaches exactly 3.
            if (totalUnlockedCar == 3)
            {
                NGUI_Links.instance.Show_Native_Rating();
            }
        }

        CustomHaptic.instance.Trigger_Medium();
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_New_Character);

        Doozy_Manager.instance.effects.gift_Par.Play();
    }
    /// <summary>
    /// Flags are only ever set to 1 here, so nothing relocks. VIDEOS and LEVEL unlocks made here
    /// skip UnlockCharacter, so they get no effects and no count. Example: a LEVEL item with
    /// REQUIRED_LEVEL_COUNT 10 unlocks once currentLevel is 10 or more.
    /// </summary>
    void Refresh_Character_Stats()
    {
        for(int i=0;i< character_Count;i++)
        {
            if (ch_Items[i].unlock_Type == Character_Item.UNLOCKTYPE.VIDEOS && ch_Items[i].REQUIRED_VIDEO_AMOUNT - ch_Items[i].watchedVideoAmount <= 0)
            {
                ScS[i] = 1;
            }

            if (ch_Items[i].unlock_Type == Character_Item.UNLOCKTYPE.LEVEL && ch_Items[i].REQUIRED_LEVEL_COUNT <= Inventory_Manager.currentLevel)
            {
                ScS[i] = 1;
            }

            if (ScS[i] == 1)
            {
                ch_Items[i].MakeUnlock();
            }
            else if (ScS[i] == 0)
            {
                ch_Items[i].MakeLock();
            }
        }

        Write_Achievement_Data();

        Update_GUI();
    }
    public void Update_GUI()
    {
        // Hides all four buttons first, then shows at most one.
        select_Btn.SetActive(false);
        req_Video_Btn.SetActive(false);
        req_Coin_Btn.SetActive(false);
        req_Level_Btn.SetActive(false);

        if(ScS[currentSelected] == 1)
        {
            select_Btn.SetActive(true);
        }
        else
        {
            // A locked item of any other unlock type shows no button.
            if (ch_Items[currentSelected].unlock_Type == Character_Item.UNLOCKTYPE.VIDEOS)
            {
                req_Video_Btn.SetActive(true);

                req_Video_lbl.text = (ch_Items[currentSelected].REQUIRED_VIDEO_AMOUNT - ch_Items[currentSelected].watchedVideoAmount).ToString() + " LEFT"; 
            }
            else if(ch_Items[currentSelected].unlock_Type == Character_Item.UNLOCKTYPE.COINS)
            {
                if(Inventory_Manager.coinCount < ch_Items[currentSelected].REQUIRED_COIN_AMOUNT)
                {
                    // The price is dimmed when the player cannot afford it.
                    req_Coin_lbl.alpha = 0.65f;
                }
                else
                {
                    req_Coin_lbl.alpha = 1f;
                }

                req_Coin_Btn.SetActive(true);

                req_Coin_lbl.text = "<sprite=0>" + RDGlobal.FormatNumber_Without_Decimal_Zero(ch_Items[currentSelected].REQUIRED_COIN_AMOUNT);
            }
            else if(ch_Items[currentSelected].unlock_Type == Character_Item.UNLOCKTYPE.LEVEL)
            {
                req_Level_Btn.SetActive(true);



                req_Level_lbl.text = "LEVEL " + RDGlobal.FormatNumber_Without_Decimal_Zero(ch_Items[currentSelected].REQUIRED_LEVEL_COUNT);
            }

            

        }
    }
    public int FindRandomCharacter()
    {
        List<int> unLockCharacters = new List<int>();

        for(int i = 0; i< character_Count; i++)
        {
            if(ScS[i] == 0 && ch_Items[i].unlock_Type != Character_Item.UNLOCKTYPE.FREE)
            {
                unLockCharacters.Add(i);
            }
        }

        return 1;
    }

    /// <summary>
    /// Only nonzero cloud values overwrite local flags, so the cloud never relocks anything. The
    /// save that follows skips the cloud.
    /// </summary>
    public void Load_iCloud_Progress()
    {
        for (int i = 0; i < character_Count; i++)
        {
            int val = iCloud_Manager.instance.ReadCharacterKey("ScS" + i.ToString());

            if (val != 0)
            {
                ScS[i] = val;
            }
        }

        isCloudWrite = false;

        Write_Achievement_Data();
    }


    public void Read_Achievement_Data()
    {
        for (int i = 0; i < character_Count; i++)
        {
            // A missing key reads as 0, which means locked.
            ScS[i] = EncryptedPlayerPrefs.GetInt("ScS" + i.ToString(), 0);     
        }

        ScurrentSelected = EncryptedPlayerPrefs.GetInt("ScurrentSelected", DEFAULT_CHAR_INDEX);
    }
    public void Write_Achievement_Data()
    {
        for (int i = 0; i < character_Count; i++)
        {
            EncryptedPlayerPrefs.SetInt("ScS" + i.ToString(), ScS[i]);
        }

        EncryptedPlayerPrefs.SetInt("ScurrentSelected", ScurrentSelected);


        for (int i = 0; i < character_Count; i++)
        {
            if(isCloudWrite)
            {
                // Only nonzero flags are sent to the cloud.
                if(ScS[i] != 0)
                {
                    iCloud_Manager.instance.Write_iCloud_Character_Key("ScS" + i.ToString(), ScS[i].ToString());
                }
            }
        }

        isCloudWrite = true;
    }
}
