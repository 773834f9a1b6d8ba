/*
 * Keeps the player's coin balance and level, saves them, and drives the coin labels and the level
 * theme. Awake loads the saved values and writes them back, and Start applies the theme, the level
 * target and the labels. Other classes, such as the upgrade items, read the static coinCount and
 * currentLevel. A coin change updates the stored balance at once and then animates a separate
 * display value towards it, either through a queue of pending amounts or through a shop tween.
 * Loading cloud progress keeps the higher level, and a one-shot flag stops the write that follows
 * from pushing the loaded values back to the cloud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;

public class Inventory_Manager : MonoBehaviour
{
    public static Inventory_Manager instance;

    public Item[] INVENTORY_ITMES;
    public static int currentLevel = 1;
    /// <summary>
    /// coinCount is the stored balance; dispaly_coinCount is what the labels show while a tween
    /// catches up, and Refresh_GUI resets it to coinCount.
    /// </summary>
    public static float coinCount = 0;
    public static float dispaly_coinCount = 0;
    /// <summary>
    /// Grows with level as LEVEL_BASE × (1 + LEVEL_MULTIPLIER × (level − 1))^LEVEL_POWER_FACTOR; at
    /// level 1 it equals LEVEL_BASE.
    /// </summary>
    [Sirenix.OdinInspector.ReadOnly]
    public float nextLevelCoinTarget;

    public bool isTestMode = false;
    public int TestRequiredLevel = -1;
    public float TestDistance = 50f;

    private Tween _coinUpdateTween;
    private Tween _coinUpdateTween_shop;
    /// <summary>
    /// Pending coin animations: each entry in _coinActions pairs with the amount at the same place
    /// in _amountQueue, so the two are always enqueued and dequeued together.
    /// </summary>
    private Queue<UnityEngine.Events.UnityAction<float>> _coinActions = new Queue<UnityEngine.Events.UnityAction<float>>();
    private Queue<float> _amountQueue = new Queue<float>();

    public void Awake()
	{
        instance = this;
        // ReadData then WriteData, so the defaults of a first launch are saved and, with
        // isCloudWrite still true, also sent to the cloud.
        ReadData();
        WriteData();
        dispaly_coinCount = coinCount;

        // Items recompute their costs whenever the XML values load; the handler is removed again
        // in OnDestroy.
        XML_CONSTANTS.on_XML_Loaded += on_XML_Update;
    }

    void OnDestroy()
    {
        XML_CONSTANTS.on_XML_Loaded -= on_XML_Update;
    }

    void on_XML_Update()
	{
        for (int i = 0; i < INVENTORY_ITMES.Length; i++)
        {
            INVENTORY_ITMES[i].on_XML_Update();
        }
    }

    void Firebase_FirstEvent()
	{
        Custom_FireBase.instance.Custom_LogEvent("App_Launch");
    }

    void Start()
    {
        SetLevelTheme(true);
        CalculateLevelTarget();

        Refresh_GUI();
        Refresh_GUI_Single();

        Set_Coin_Position(true);

        // Called by name after 10 s, so renaming the method needs this string changed too.
        Invoke("Firebase_FirstEvent", 10f);
    }

    public void UpgradeLevel()
    {
        // The level is raised before logging, so every event reports the level just reached;
        // finishing level 4 logs 5.
        currentLevel++;
        //Custom Event Level Complete
        Custom_FB.instance.LogLevelComplete(currentLevel.ToString());
        Custom_FireBase.instance.LogLevelComplete("level_achieved", currentLevel);
        Custom_AppFlyer.instance.AF_LevelComplete("af_level_achieved", currentLevel.ToString());

        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER)
        {
            Custom_FireBase.instance.LogLevelComplete("level_achieved_solo", currentLevel);
            Custom_AppFlyer.instance.AF_LevelComplete("af_level_achieved_solo", currentLevel.ToString());
        }   
        else if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER)
        {
            Custom_FireBase.instance.LogLevelComplete("level_achieved_online", currentLevel);
            Custom_AppFlyer.instance.AF_LevelComplete("af_level_achieved_online", currentLevel.ToString());
        }
            
        SetLevelTheme(false);
    }

    public void SetLevelTheme(bool isInitial)
    {
        // Themes cycle by level: with 4 themes, level 1 uses theme 0 and level 6 uses (6 − 1) % 4
        // = 1.
        ThemeManager.instance.ChangeTheme(isInitial,false,(currentLevel - 1) % ThemeManager.instance.themes.Length);
        BuildingGenerator.instance.SetFog();
    }

    public float Get_Minimum_Upgrade_Price()
    {
        // Starts from 100000, so an empty item list, or items that all cost at least that much,
        // yield 100000.
        float minimum = 100000;
        for (int i = 0; i < INVENTORY_ITMES.Length; i++)
        {
            if (INVENTORY_ITMES[i].currentCost < minimum)
            {
                minimum = INVENTORY_ITMES[i].currentCost;
            }
        }
        return minimum;
    }

    public void CalculateLevelTarget()
    {
        // Example: LEVEL_BASE 100, multiplier 0.5 and power 2 at level 3 give 100 × (1 + 0.5 ×
        // 2)^2 = 400.
        nextLevelCoinTarget = XML_CONSTANTS.instance.VARIABLE.LEVEL_BASE * Mathf.Pow(1 + XML_CONSTANTS.instance.VARIABLE.LEVEL_MULTIPLIER * (currentLevel - 1), XML_CONSTANTS.instance.VARIABLE.LEVEL_POWER_FACTOR);
        Refresh_GUI_Single();
    }

    public void Refresh_GUI_Single()
    {
        Doozy_Manager.instance.mainMenu.lbl_currentLevel.text = currentLevel.ToString();
        Doozy_Manager.instance.mainMenu.lbl_destLevel.text = (currentLevel + 1).ToString();
    }

    public void Set_Coin_Position(bool isMainMenu)
    {
        Vector2 anchoredPosition = Doozy_Manager.instance.mainMenu.lbl_coinCount.rectTransform.anchoredPosition;
        Vector2 sizeDelta = Doozy_Manager.instance.mainMenu.lbl_coinCount.rectTransform.sizeDelta;
        // Fixed label layouts: a narrower box set further left in the main menu, a wider box
        // otherwise.
        if (isMainMenu)
        {
            anchoredPosition.x = -182.1f;
            sizeDelta.x = 167.2f;
        }
        else
        {
            anchoredPosition.x = -158.8f;
            sizeDelta.x = 206.3f;
        }
        Doozy_Manager.instance.mainMenu.lbl_coinCount.rectTransform.sizeDelta = sizeDelta;
        Doozy_Manager.instance.mainMenu.lbl_coinCount.rectTransform.anchoredPosition = anchoredPosition;
    }

    public void Refresh_GUI()
    {
        // Syncs the display value to the real balance so the next tween starts from it.
        dispaly_coinCount = coinCount;
        Doozy_Manager.instance.mainMenu.lbl_coinCount.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
        Doozy_Manager.instance.mainMenu.lbl_coinCount_Ch_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
        Doozy_Manager.instance.mainMenu.lbl_coinCount_shop_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
    }

    void CoinUpdateAction (float amount)
    {
        // While a tween plays, the call and its amount are queued. Each finished tween starts the
        // next one, and the last one refreshes all labels.
        if (_coinUpdateTween != null && _coinUpdateTween.IsPlaying())
        {
            _coinActions.Enqueue(CoinUpdateAction);
            _amountQueue.Enqueue(amount);
        }
        else
        {
            // The target is clamped at zero. Each tween lasts 0.5 s divided by one more than the
            // number of amounts still queued, e.g. 0.5 / 3 ≈ 0.17 s with two waiting, so a backlog
            // plays faster.
            _coinUpdateTween = DOTween.To(x => dispaly_coinCount = x, dispaly_coinCount, Mathf.Max(dispaly_coinCount + amount, 0), 0.5f / (_amountQueue.Count + 1))
                .SetEase(Ease.Linear).OnUpdate(
                    () =>
                    {
                        Doozy_Manager.instance.mainMenu.lbl_coinCount.text = "<sprite=0>" + RDGlobal.FormatNumber(dispaly_coinCount);
                    }).OnComplete(() =>
                    {
                        if (_coinActions != null && _coinActions.Count > 0)
                        {
                            var _action = _coinActions.Dequeue();
                            _action.Invoke(_amountQueue.Dequeue());
                        }
                        else
                        {
                            Refresh_GUI();
                        }
                    });
        }
    }

    public void CoinUpdate_Shop(float amount, bool isTweenValue)
    {
        coinCount += amount;

        // Without animation, the three labels, the save and the display value all take the new
        // balance at once.
        if (!isTweenValue)
        {
            Doozy_Manager.instance.mainMenu.lbl_coinCount_shop_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
            Doozy_Manager.instance.mainMenu.lbl_coinCount_Ch_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
            Doozy_Manager.instance.mainMenu.lbl_coinCount.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
            WriteData();
            dispaly_coinCount = coinCount;
            return;
        }

        // A change made while a shop tween runs is not animated; the labels and the display value
        // catch up only when the running tween completes with the final coinCount.
        if (_coinUpdateTween_shop == null || !_coinUpdateTween_shop.IsPlaying())
        {
            _coinUpdateTween_shop = DOTween.To(x => dispaly_coinCount = x, dispaly_coinCount, Mathf.Max(dispaly_coinCount + amount, 0), 0.5f)
                .SetEase(Ease.Linear).OnUpdate(
                    () =>
                    {
                        Doozy_Manager.instance.mainMenu.lbl_coinCount_shop_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(dispaly_coinCount);
                        Doozy_Manager.instance.mainMenu.lbl_coinCount_Ch_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(dispaly_coinCount);
                        Doozy_Manager.instance.mainMenu.lbl_coinCount.text = "<sprite=0>" + RDGlobal.FormatNumber(dispaly_coinCount);
                    }).OnComplete(() =>
                    {
                        dispaly_coinCount = coinCount;
                        Doozy_Manager.instance.mainMenu.lbl_coinCount_shop_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
                        Doozy_Manager.instance.mainMenu.lbl_coinCount_Ch_Sreen.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
                        Doozy_Manager.instance.mainMenu.lbl_coinCount.text = "<sprite=0>" + RDGlobal.FormatNumber(coinCount);
                    });
        }

        // Saved whether or not the change is animated, so the stored balance runs ahead of the
        // labels until the tween ends.
        WriteData();
    }

    public void CoinUpdate(float amount)
    {
        // The balance is saved before the animation starts, so the label may lag behind the stored
        // value.
        coinCount += amount;
        WriteData();

        CoinUpdateAction(amount);
    }

    public void ReadData()
    {
        // A first launch starts with 30 coins and level 1.
        coinCount = EncryptedPlayerPrefs.GetFloat("coinCount", 30);

        currentLevel = EncryptedPlayerPrefs.GetInt("currentLevel",1);

        if (Test_Manager.instance._BUILD_TYPE == Test_Manager.BUILDTYPE.VIDEO_BUILD)
        {
            // Random.Range with int bounds leaves out the upper one, giving a level from 5 to 9.
            currentLevel = UnityEngine.Random.Range(5, 10);
        }
    }

    public void Load_iCloud_Progress()
    {
        // The local level is kept when it is higher than the cloud one, so the level never moves
        // back.
        int cloud_currentLevel = iCloud_Manager.instance.ReadCharacterKey("currentLevel");
        if (currentLevel < cloud_currentLevel)
            currentLevel = cloud_currentLevel;

        float cloud_CoinCount = iCloud_Manager.instance.ReadKey_Float("coinCount");
        // Any cloud balance of 30 or less, including 0, becomes 30, the same as the first-launch
        // default.
        if (cloud_CoinCount <= 30.0f)
            cloud_CoinCount = 30.0f;
        coinCount = cloud_CoinCount;

        // Stops only the next WriteData from pushing the loaded values back to the cloud;
        // WriteData then sets the flag true again.
        isCloudWrite = false;
        WriteData();
        
        //Refresh GUI
        SetLevelTheme(true);
        CalculateLevelTarget();

        Refresh_GUI();
        Refresh_GUI_Single();

        // Each item then merges its own cloud level.
        for (int i = 0; i < INVENTORY_ITMES.Length; i++)
        {
            INVENTORY_ITMES[i].Load_iCloud_Progress();
        }
    }

    /// <summary>
    /// True by default so ordinary saves reach the cloud; Load_iCloud_Progress clears it for a
    /// single write.
    /// </summary>
    bool isCloudWrite = true;
    public void WriteData()
    {
        EncryptedPlayerPrefs.SetFloat("coinCount", coinCount);
        EncryptedPlayerPrefs.SetInt("currentLevel", currentLevel);

        if (isCloudWrite)
		{
            iCloud_Manager.instance.Write_iCloud_Key("currentLevel", currentLevel.ToString());
            iCloud_Manager.instance.Write_iCloud_Key("coinCount", coinCount.ToString());
        }
        isCloudWrite = true;
    }

    public void OnApplicationPause(bool isPause)
    {
        // Saves when the app goes to the background, so the balance and level are kept if the app
        // is then closed.
        if (isPause)
        {
            WriteData();
        }
    }
}
