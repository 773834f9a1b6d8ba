/*
 * Holds the game's session state in static fields: purchase flags, high score, session count, game
 * mode and a game-over counter, loading the persisted ones from PlayerPrefs in Awake and saving
 * them after purchases and on every application pause. Awake reconciles the inspector game mode
 * with the saved one, pins the frame rate to 60, counts the session and may schedule a delayed
 * bottom banner. Store deliveries land in OnInAppSuccessfull, which grants coins or characters,
 * logs events, sets the matching flag, saves it and calls SetData so the shop greys out what is
 * owned. The score helpers compare the current score with a snapshot taken at Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;


#pragma warning disable 0219
public class Game_Manager : MonoBehaviour {

    /// <summary>
    /// Set in Awake with no duplicate check, so the most recently awakened Game_Manager is the one
    /// other classes reach.
    /// </summary>
    public static Game_Manager instance;

    public enum _GAMEMODE { SINGLE_PLAYER, MULTI_PLAYER, SmoothAccellrateTest };
    /// <summary>
    /// Edited in the inspector; Awake maps it to modeSelect, lets the saved modeSelect override it,
    /// and writes the result back here.
    /// </summary>
    public _GAMEMODE mode_game;

    /// <summary>
    /// Purchase flags; each is true once its product has been delivered, loaded in ReadData and
    /// saved in WriteData as 0 or 1.
    /// </summary>
    public static bool isRemoveAd;
    public static bool is9K_Pack;
    public static bool isHolidayInapp;
    public static bool isStarterKitInapp;
    public static bool isNicePackInapp;
    public static bool isMegaPackInapp;
    public static bool isEpicPackInapp;

    public static int HighScore = 0;
    /// <summary>
    /// Set by SaveHighScore when a previous non-zero best is beaten; cleared by Reset at the start
    /// of each round.
    /// </summary>
    public static bool isHighScoreReached = false;
    /// <summary>
    /// Snapshot of HighScore taken by GetScoreToBeat, so SaveHighScore can tell whether a prior
    /// best existed even after HighScore has been overwritten.
    /// </summary>
    public static int scoreTobeat = 0;
    public static int CurrentScore;
    public static int seassionCount;
    public static int global_gameover_Counter;

    /// <summary>
    /// 0 for single player, 1 for multiplayer; persisted so the last chosen mode survives restarts.
    /// </summary>
    public static int modeSelect = 0;

    /// <summary>
    /// Read by the bundle branches of OnInAppSuccessfull to decide whether to switch the current
    /// character and, for the epic pack, whether to replay the coin animation; OnInAppSuccessfull
    /// resets it to false on every call, so a caller must set it just before each delivery.
    /// </summary>
    public static bool isFromRealPurchase;


    void Awake()
    {
        instance = this;

        // Map the inspector mode to modeSelect first, so it becomes the fallback default that
        // ReadData passes to PlayerPrefs.GetInt.
        if (mode_game == _GAMEMODE.SINGLE_PLAYER)
        {
            modeSelect = 0;
        }

        if (mode_game == _GAMEMODE.MULTI_PLAYER)
        {
            modeSelect = 1;
        }

        // Must run before the session increment and the final WriteData, or the stored count would
        // overwrite the new one and the saved mode would not be applied.
        ReadData();

        // Example: inspector MULTI_PLAYER gives modeSelect 1; with a saved 0, ReadData returns 0
        // and the mode becomes SINGLE_PLAYER, and with nothing saved it stays 1 and MULTI_PLAYER.
        // SmoothAccellrateTest sets neither value, so it survives only when modeSelect ends up
        // neither 0 nor 1.
        if (modeSelect == 0)
        {
            mode_game = _GAMEMODE.SINGLE_PLAYER;
        }

        if (modeSelect == 1)
        {
            mode_game = _GAMEMODE.MULTI_PLAYER;
        }    



        // Set once here and reapplied every two seconds by SteadyFPS.
        Application.targetFrameRate = 60;

        // Start our Steady FPS
        StartCoroutine(SteadyFPS());


        // Counted after ReadData loaded the stored count; WriteData at the end of Awake persists
        // it, so each Awake adds one.
        seassionCount++;

        //Bottom Banner
        if (Test_Manager.instance._BOTTOM_BANNER == Test_Manager._BANNER.YES) {
            // BannerLoad repeats this test and adds its own eight-second wait.
            StartCoroutine(BannerLoad());
        }



        WriteData();
    }
    /// <summary>
    /// One cached WaitForSeconds reused by every SteadyFPS iteration, so the loop does not allocate
    /// a new one each time.
    /// </summary>
    YieldInstruction fpsCheck = new WaitForSeconds(2.0F);


    void Start()
    {

        // SetData runs immediately and again one second later through Invoke, which calls it by
        // name.
        Invoke("SetData", 1f);
        SetData();
    }


    /// Our FPS Limiter
    private IEnumerator SteadyFPS()
    {
        // Endless loop; it ends only when the coroutine is stopped, the GameObject is deactivated
        // or the component is destroyed.
        while (true)
        {
            Application.targetFrameRate = 60;
            yield return fpsCheck;
        }
    }

    IEnumerator CrossPromoLoad() {
        // The remove-ads flag is checked after the three-second wait, so a purchase made meanwhile
        // suppresses the cross promotion.
        yield return new WaitForSeconds(3f);
        if (!isRemoveAd) {
            Custom_Lion_CrossPromo.instance.ShowCrossPromo();
        }
    }

    public void BannerLoadDealyed()
    {
        // Stopping by name before starting by name leaves at most one name-started BannerLoad
        // pending, so its eight-second wait restarts from this call.
        StopCoroutine("BannerLoad");
        StartCoroutine("BannerLoad");
    }
    IEnumerator BannerLoad() {
        // Re-checks the test switch so a start through BannerLoadDealyed obeys it too.
        if (Test_Manager.instance._BOTTOM_BANNER == Test_Manager._BANNER.YES) {
            yield return new WaitForSeconds(8f);
            // The banner switch and isRemoveAd are read after the wait, so a remove-ads purchase
            // during those eight seconds prevents the banner.
            if (XML_CONSTANTS.instance.VARIABLE.BANNER_ENABLED && !isRemoveAd)
            {
                Custom_Advertisment.instance.Load_Banner(Custom_Advertisment.BANNER_POSITION.BOTTOM);
            }
        }
    }

    /// <summary>
    /// Greys out the shop button of every product whose flag is set: interactable off and its
    /// canvas group at alpha 0.25. It only disables, never re-enables, and the 9K coin flag has no
    /// button here.
    /// </summary>
    public void SetData()
    {
        if (isRemoveAd == true)
        {
            Doozy_Manager.instance.shop.btn_RemoveAD.interactable = false;
            Doozy_Manager.instance.shop.btn_RemoveAD_CGroup.alpha = 0.25f;
        }

        if (isHolidayInapp == true)
        {
            Doozy_Manager.instance.shop.btn_Holiday.interactable = false;
            Doozy_Manager.instance.shop.btn_Holiday_CGroup.alpha = 0.25f;

            // Kill the hat tweens and hide the shine particle so the owned holiday button stops
            // animating; the glowTween is optional, and when no active child carries one the step
            // is skipped.
            Doozy_Manager.instance.shop.btn_Holiday_Hat_DT.DOKill();
            Doozy_Manager.instance.shop.btn_Holiday_Shine_Particle.SetActive(false);

            glowTween temp = Doozy_Manager.instance.shop.btn_Holiday_CGroup.GetComponentInChildren<glowTween>();
            if (temp != null) temp.gameObject.SetActive(false);
        }

        if (isStarterKitInapp == true)
        {
            Doozy_Manager.instance.shop.btn_Starter.interactable = false;
            Doozy_Manager.instance.shop.btn_Starter_CGroup.alpha = 0.25f;
        }

        if (isNicePackInapp == true)
        {
            Doozy_Manager.instance.shop.btn_Nice.interactable = false;
            Doozy_Manager.instance.shop.btn_Nice_CGroup.alpha = 0.25f;
        }

        if (isMegaPackInapp == true)
        {
            Doozy_Manager.instance.shop.btn_Mega.interactable = false;
            Doozy_Manager.instance.shop.btn_Mega_CGroup.alpha = 0.25f;
        }

        if (isEpicPackInapp == true)
        {
            Doozy_Manager.instance.shop.btn_Epic.interactable = false;
            Doozy_Manager.instance.shop.btn_Epic_CGroup.alpha = 0.25f;

            // Same clean-up as for the holiday button.
            Doozy_Manager.instance.shop.btn_Epic_Hat_DT.DOKill();
            Doozy_Manager.instance.shop.btn_Epic_Shine_Particle.SetActive(false);

            glowTween temp = Doozy_Manager.instance.shop.btn_Epic_CGroup.GetComponentInChildren<glowTween>();
            if (temp != null) temp.gameObject.SetActive(false);

        }

     

    }


	/// <summary>
	/// Sets the flag, hides the banner and cross promotion, lets Coin_Earn_Manager reposition,
	/// greys out the button and saves; bundle deliveries call it as well, so it can run when ads
	/// are already removed.
	/// </summary>
	void RemoveAD_Successfull () {
        isRemoveAd = true;
        Custom_Advertisment.instance.Hide_Banner();
        Custom_Lion_CrossPromo.instance.HideCrossPromo();
        Coin_Earn_Manager.instance.RefreshPosition();

        if (isRemoveAd == true)
        {
            Doozy_Manager.instance.shop.btn_RemoveAD.interactable = false;
            Doozy_Manager.instance.shop.btn_RemoveAD_CGroup.alpha = 0.25f;
        }

        // Saves straight away, so the flag is stored before the next pause.
        WriteData();
	}

    public void OnRestoreSuccessfull()
    {
        
        // One-button confirmation; the OK action and the dismiss listener are both empty, so
        // closing it does nothing further.
        new MNPopup("Purchases restored successfully", string.Empty).AddAction("OK", delegate { }).AddDismissListener(delegate { }).Show();

    }

    /// <summary>
    /// Delivers one store product. Coin packs add their fixed amount on every call; bundles are
    /// guarded by their flag, so a repeat delivery grants nothing new but still sets and saves the
    /// flag and refreshes the shop. The holiday, nice, mega and epic bundles also remove ads; the
    /// starter kit does not.
    /// </summary>
    public void OnInAppSuccessfull(Custom_Unity_Purchase.PROUDCT_NAME prdouctName) {

        List<int> tempList = new List<int>();

        if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.REMOVE_AD) {

            // Logging follows the grant, and each product sends the same event name to all three
            // loggers.
            RemoveAD_Successfull();

            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_removead_a", null);
            Custom_FB.instance.Log_Event("buy_removead_a");
            Custom_FireBase.instance.Log_Event("buy_removead_a");

        } else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_9K)
        {
            // Coin packs pass true as the second argument whatever isFromRealPurchase holds;
            // bundles pass the flag instead.
            Inventory_Manager.instance.CoinUpdate_Shop(9000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            // Among the coin packs only the 9K one records a flag and calls WriteData.
            is9K_Pack = true;
            WriteData();

            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_099_coins_a",null);
            Custom_FB.instance.Log_Event("buy_099_coins_a");
            Custom_FireBase.instance.Log_Event("buy_099_coins_a");
            
        } else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_20K)
        {
            // Same steps as the 9K pack with a larger amount, without the flag and save.
            Inventory_Manager.instance.CoinUpdate_Shop(20000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_199_coins_a", null);
            Custom_FB.instance.Log_Event("buy_199_coins_a");
            Custom_FireBase.instance.Log_Event("buy_199_coins_a");
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_50K)
        {
            Inventory_Manager.instance.CoinUpdate_Shop(50000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_499_coins_a", null);
            Custom_FB.instance.Log_Event("buy_499_coins_a");
            Custom_FireBase.instance.Log_Event("buy_499_coins_a");
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_110K)
        {
            Inventory_Manager.instance.CoinUpdate_Shop(110000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_999_coins_a", null);
            Custom_FB.instance.Log_Event("buy_999_coins_a");
            Custom_FireBase.instance.Log_Event("buy_999_coins_a");
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_250K)
        {
            Inventory_Manager.instance.CoinUpdate_Shop(250000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_1999_coins_a", null);
            Custom_FB.instance.Log_Event("buy_1999_coins_a");
            Custom_FireBase.instance.Log_Event("buy_1999_coins_a");
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_550K)
        {
            Inventory_Manager.instance.CoinUpdate_Shop(550000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_3999_coins_a", null);
            Custom_FB.instance.Log_Event("buy_3999_coins_a");
            Custom_FireBase.instance.Log_Event("buy_3999_coins_a");
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.COIN_1250K)
        {
            Inventory_Manager.instance.CoinUpdate_Shop(1250000, true);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

            //Coins Bezier
            if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

            Popup_Inapp_Manager.instance.PurchaseSuccessfull();
            //----AF EVENTS----//
            Custom_AppFlyer.instance.Log_Event("buy_7999_coins_a", null);
            Custom_FB.instance.Log_Event("buy_7999_coins_a");
            Custom_FireBase.instance.Log_Event("buy_7999_coins_a");
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.HOLIDAY_SPEICAL)
        {
            if (!isHolidayInapp)
            {
                Inventory_Manager.instance.CoinUpdate_Shop(100000, isFromRealPurchase);
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

                //Coins Bezier
                if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                    Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

                Popup_Inapp_Manager.instance.PurchaseSuccessfull();

                // Unlocking happens on every first delivery; only a real purchase also switches
                // the current character to an unlocked one.
                Characters_cls.instance.UnlockDirect(72);

                

                if (isFromRealPurchase) {
                    tempList = new List<int>();
                    tempList.Add(72);
                    // With one entry Random.Range(0, 1) always yields index 0, so character 72 is
                    // selected.
                    Characters_cls.currentSelected = tempList[Random.Range(0, tempList.Count)];
                    Characters_cls.instance.ApplyCharacter();   
                }
                

                //----AF EVENTS----//
                Custom_AppFlyer.instance.Log_Event("buy_holidaykit_a", null);
                Custom_FB.instance.Log_Event("buy_holidaykit_a");
                Custom_FireBase.instance.Log_Event("buy_holidaykit_a");
            }

            // Set, saved and applied to the shop even when the guard skipped the grant.
            isHolidayInapp = true;
            WriteData();
            SetData();
            RemoveAD_Successfull();
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.STARTER_KIT)
        {
            if (!isStarterKitInapp)
            {
                Inventory_Manager.instance.CoinUpdate_Shop(4000, isFromRealPurchase);
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

                //Coins Bezier
                if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                    Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

                Popup_Inapp_Manager.instance.PurchaseSuccessfull();

                Characters_cls.instance.UnlockDirect(46);
                Characters_cls.instance.UnlockDirect(26);


                if (isFromRealPurchase)
                {
                    tempList = new List<int>();
                    tempList.Add(46);
                    tempList.Add(26);
                    // Integer Random.Range excludes its upper bound: Range(0, 2) gives 0 or 1,
                    // picking 46 or 26 with equal odds.
                    Characters_cls.currentSelected = tempList[Random.Range(0, tempList.Count)];
                    Characters_cls.instance.ApplyCharacter();
                }
                //----AF EVENTS----//
                Custom_AppFlyer.instance.Log_Event("buy_starterkit_a", null);
                Custom_FB.instance.Log_Event("buy_starterkit_a");
                Custom_FireBase.instance.Log_Event("buy_starterkit_a");
            }

            // Unlike the other bundles, the starter kit does not call RemoveAD_Successfull.
            isStarterKitInapp = true;
            WriteData();
            SetData();
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.NICE_PACK)
        {
            if (!isNicePackInapp)
            {
                Inventory_Manager.instance.CoinUpdate_Shop(6600, isFromRealPurchase);
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

                //Coins Bezier
                if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                    Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

                Popup_Inapp_Manager.instance.PurchaseSuccessfull();


                Characters_cls.instance.UnlockDirect(6);
                Characters_cls.instance.UnlockDirect(48);
                Characters_cls.instance.UnlockDirect(11);


                if (isFromRealPurchase)
                {
                    tempList = new List<int>();
                    tempList.Add(6);
                    tempList.Add(48);
                    tempList.Add(11);
                    Characters_cls.currentSelected = tempList[Random.Range(0, tempList.Count)];
                    Characters_cls.instance.ApplyCharacter();
                }

                //----AF EVENTS----//
                Custom_AppFlyer.instance.Log_Event("buy_nicepack_a", null);
                Custom_FB.instance.Log_Event("buy_nicepack_a");
                Custom_FireBase.instance.Log_Event("buy_nicepack_a");
            }

            isNicePackInapp = true;
            WriteData();
            SetData();
            RemoveAD_Successfull();
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.MEGA_PACK)
        {
            if (!isMegaPackInapp)
            {
                Inventory_Manager.instance.CoinUpdate_Shop(14900, isFromRealPurchase);
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

                //Coins Bezier
                if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy)
                    Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

                Popup_Inapp_Manager.instance.PurchaseSuccessfull();


                Characters_cls.instance.UnlockDirect(22);
                Characters_cls.instance.UnlockDirect(70);
                Characters_cls.instance.UnlockDirect(24);
                Characters_cls.instance.UnlockDirect(41);

                if (isFromRealPurchase)
                {
                    tempList = new List<int>();
                    tempList.Add(22);
                    tempList.Add(70);
                    tempList.Add(24);
                    tempList.Add(41);

                    // Range(0, 4) yields 0 to 3, so one of the four unlocked characters is
                    // selected.
                    Characters_cls.currentSelected = tempList[Random.Range(0, tempList.Count)];
                    Characters_cls.instance.ApplyCharacter();
                }

                //----AF EVENTS----//
                Custom_AppFlyer.instance.Log_Event("buy_megapack_a", null);
                Custom_FB.instance.Log_Event("buy_megapack_a");
                Custom_FireBase.instance.Log_Event("buy_megapack_a");
            }

            isMegaPackInapp = true;
            WriteData();
            SetData();
            RemoveAD_Successfull();
        }
        else if (prdouctName == Custom_Unity_Purchase.PROUDCT_NAME.EPIC_PACK)
        {
            if (!isEpicPackInapp)
            {
                Inventory_Manager.instance.CoinUpdate_Shop(30000, isFromRealPurchase);
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterDoubleCoin);

                // Here the coin burst also requires isFromRealPurchase, unlike the other products.
                if (Doozy_Manager.instance._coinBeziers.shopScreenBezier.gameObject.activeInHierarchy && isFromRealPurchase)
                    Doozy_Manager.instance._coinBeziers.shopScreenBezier.Respwan();

                Popup_Inapp_Manager.instance.PurchaseSuccessfull();

                Characters_cls.instance.UnlockDirect(49);
                Characters_cls.instance.UnlockDirect(19);
                Characters_cls.instance.UnlockDirect(37);
                Characters_cls.instance.UnlockDirect(53);
                Characters_cls.instance.UnlockDirect(35);
                Characters_cls.instance.UnlockDirect(61);

                if (isFromRealPurchase)
                {
                    tempList = new List<int>();
                    tempList.Add(49);
                    tempList.Add(19);
                    tempList.Add(37);
                    tempList.Add(53);
                    tempList.Add(35);
                    tempList.Add(61);
                    Characters_cls.currentSelected = tempList[Random.Range(0, tempList.Count)];
                    Characters_cls.instance.ApplyCharacter();
                }

                //----AF EVENTS----//
                Custom_AppFlyer.instance.Log_Event("buy_epicpack_a", null);
                Custom_FB.instance.Log_Event("buy_epicpack_a");
                Custom_FireBase.instance.Log_Event("buy_epicpack_a");
            }

            isEpicPackInapp = true;
            WriteData();
            SetData();
            RemoveAD_Successfull();
        }


        // Cleared after every delivery, whatever the product, so the next call counts as not real
        // unless the flag is set again.
        isFromRealPurchase = false;
    }

    public void Purchase_RemoveAd_Successful()
    {

    }
 
    //HighScore & ScoreToBeat
    public void Reset()
    {
        // SESSION SCORE KEEPING
        GetScoreToBeat();
        isHighScoreReached = false;
    }
	
    public void GetScoreToBeat()
    {
        // stroe the HighScore into scoreToBeat
        scoreTobeat = HighScore;
    }

    /// <summary>
    /// Updates HighScore in memory only; WriteData must run for it to persist. Example: best 120
    /// snapshotted, run ends at 150, the flag is set and the best becomes 150. First game: best and
    /// snapshot 0, run ends at 40, the best becomes 40 and the flag stays false. A tie changes
    /// nothing.
    /// </summary>
    public void SaveHighScore()
    {
        // check if CurrentScore > HighScore
        if (CurrentScore > HighScore)
        {
            // in this event we want CurrentScore to become the new
            // HighScore, however we also want to keep track of whether 
            // or not the highscore has just been beaten.
            // Because if it has, we may want to play a SFX or show 
            // a new high score label.

            // If scoreTobeat is 0 then that means that there is no previous-score to beat and that this if() statement SHOULD NOT execute any extra ui scripting (no extra SFX cues etc.)
            if (scoreTobeat != 0)
            {
                isHighScoreReached = true;
            }

            // now CurrentScore is put into the HighScore memory space
            HighScore = CurrentScore;
        }
    }

    /// <summary>
    /// Saves flags as 0 or 1 under keys that must match ReadData; the remove-ads flag goes through
    /// EncryptedPlayerPrefs, the rest through plain PlayerPrefs.
    /// </summary>
    public void WriteData()
    {
        EncryptedPlayerPrefs.SetInt("isRemoveAd", isRemoveAd == false ? 0 : 1);
        PlayerPrefs.SetInt("isHolidayInapp", isHolidayInapp == false ? 0 : 1);
        PlayerPrefs.SetInt("is9K_Pack", is9K_Pack == false ? 0 : 1);
        PlayerPrefs.SetInt("isStarterKitInapp", isStarterKitInapp == false ? 0 : 1);
        PlayerPrefs.SetInt("isNicePackInapp", isNicePackInapp == false ? 0 : 1);
        PlayerPrefs.SetInt("isMegaPackInapp", isMegaPackInapp == false ? 0 : 1);
        PlayerPrefs.SetInt("isEpicPackInapp", isEpicPackInapp == false ? 0 : 1);

        PlayerPrefs.SetInt("HighScore", HighScore);
        PlayerPrefs.SetInt("seassionCount", seassionCount);
       

        PlayerPrefs.SetInt("modeSelect", modeSelect);
        PlayerPrefs.SetInt("global_gameover_Counter", global_gameover_Counter);
    }

    /// <summary>
    /// Only a stored 1 reads as true, and missing keys give false. HighScore and seassionCount
    /// default to 0, while modeSelect and global_gameover_Counter default to their current values,
    /// so an absent key leaves them unchanged.
    /// </summary>
    public void ReadData()
    {
        isRemoveAd = EncryptedPlayerPrefs.GetInt("isRemoveAd", 0) == 1 ? true : false;
        isHolidayInapp = PlayerPrefs.GetInt("isHolidayInapp", 0) == 1 ? true : false;
        is9K_Pack = PlayerPrefs.GetInt("is9K_Pack", 0) == 1 ? true : false;
        isStarterKitInapp = PlayerPrefs.GetInt("isStarterKitInapp", 0) == 1 ? true : false;
        isNicePackInapp = PlayerPrefs.GetInt("isNicePackInapp", 0) == 1 ? true : false;
        isMegaPackInapp = PlayerPrefs.GetInt("isMegaPackInapp", 0) == 1 ? true : false;
        isEpicPackInapp = PlayerPrefs.GetInt("isEpicPackInapp", 0) == 1 ? true : false;

        HighScore = PlayerPrefs.GetInt("HighScore", 0);
        seassionCount = PlayerPrefs.GetInt("seassionCount", 0);
      

        modeSelect = PlayerPrefs.GetInt("modeSelect", modeSelect);
        global_gameover_Counter = PlayerPrefs.GetInt("global_gameover_Counter", global_gameover_Counter);

    }

    /// <summary>
    /// Unity calls this with true on pause and false on resume, and both save.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {
        WriteData();
    }
}
