/*
 * Represents one upgrade whose level is saved per ITEM_ID, whose cost grows with that level, and
 * whose button unlocks when the player's coins cover the cost. Awake reads the saved level, while
 * Start and each XML reload recompute the cost and labels, and Update checks every frame whether
 * the upgrade is affordable. Buying deducts the cost through Inventory_Manager, raises and saves
 * the level, and triggers prompts at set counts of purchases across all items.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class Item : MonoBehaviour
{
    [Sirenix.OdinInspector.Title("Initial Values")]
    public int ITEM_ID;
    public string ITEM_NAME = "abc";
    [Sirenix.OdinInspector.ReadOnly]
    public float currentRate;
    [Sirenix.OdinInspector.ReadOnly]
    public float currentCost;
    [Sirenix.OdinInspector.ReadOnly]
    public float currentBuyRate;
    [Sirenix.OdinInspector.ReadOnly]
    public float firstLevelRate;

    [Sirenix.OdinInspector.Title("Runtime Values")]
    [Sirenix.OdinInspector.ReadOnly]
    public int currentLevel = 1;

    [Sirenix.OdinInspector.Title("UI Items")]
    public TextMeshProUGUI lbl_LevelNumber;
    public TextMeshProUGUI lbl_Rate;
    public TextMeshProUGUI lbl_Price;
    public GameObject lockSprite;
    public GameObject lock_overlay;

    [Sirenix.OdinInspector.Title("Extra")]
    public bool isUpdate = false;

    private bool isCloudWrite = true;
    private bool isAvail_Buy = false;
    private float checktimer = 0;

    /// <summary>
    /// Static, so purchases of every item add to one count, which is saved in plain PlayerPrefs and
    /// read back by each item's ReadData.
    /// </summary>
    public static int totalUpgradeCounter = 0;

    private float LEVEL_LOAD_TIME;

    void Awake()
	{
        LEVEL_LOAD_TIME = Time.time;
        ReadData();
    }

    void Start()
    {
        CalculateData();
        Refresh_GUI_Numbers();
    }

    public void on_XML_Update()
    {
        CalculateData();
        Refresh_GUI_Numbers();
    }

    public void CheckAvailibility()
    {
        // The upgrade counts as affordable when its cost is at most the balance, so equal values
        // count too.
        if(currentCost <= Inventory_Manager.coinCount)
        {
            lock_overlay.SetActive(false);   
            isAvail_Buy = true;
        }
        else
        {
            NGUITools.SetActiveSelf(lock_overlay, true);
            isAvail_Buy = false;
        }
    }

    private void CalculateData()
    {
        currentCost = XML_CONSTANTS.instance.VARIABLE.upgrades[ITEM_ID].STARTING_COST * Mathf.Pow(1 + XML_CONSTANTS.instance.VARIABLE.upgrades[ITEM_ID].PRICE_MULTIPLIER * (currentLevel - 1), XML_CONSTANTS.instance.VARIABLE.upgrades[ITEM_ID].PRICE_POWER_FACTOR);
    }

    public void Upgrade_Click()
    {
        // The cost is checked again here, so a click while the upgrade is unaffordable does
        // nothing.
        if (Inventory_Manager.coinCount >= currentCost)
        {
            if (currentLevel == 0)
            {
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_UpgradeUnlock_First);
            }
            else
            {
                AudioManager.instance.PlayOneShot(AudioManager.instance.clip_UpgradeUnlock);
            }
            
            CustomHaptic.instance.Trigger_Medium();

            // The negative amount goes through the queued coin animation and is saved at once.
            Inventory_Manager.instance.CoinUpdate(-currentCost);
            totalUpgradeCounter++;

            // Prompts trigger when the shared count reaches exactly 1, 3 or 15: the first purchase
            // hides the upgrade tutorial, the third asks for notifications after 1 s, and the
            // fifteenth asks for a rating after 0.8 s.
            if (totalUpgradeCounter == 3)
            {
                DOTween.Sequence().SetDelay(1.0f).Play().OnComplete(()=>
                {
                    Custom_PushNotification.instance.RegisterForNotif();
                });
            }

            if (totalUpgradeCounter == 15)
            {
                DOTween.Sequence().SetDelay(0.8f).Play().OnComplete(() =>
                {
                    NGUI_Links.instance.Show_Native_Rating();
                    Custom_Android_Rating.instace.CheckForRating(true);
                });
            }

            if (totalUpgradeCounter == 1)
            {
                Doozy_Manager.instance.mainMenu.rd_UpgradeTutorial.CustomDisable();
            }

            currentLevel++;
            Custom_AppFlyer.instance.AF_UpgradeEvent("upgrade_" + ITEM_NAME, currentLevel.ToString());
            Custom_FB.instance.LogUpgrade("upgrade_" + ITEM_NAME, currentLevel.ToString());
            Custom_FireBase.instance.LogUpgrade("upgrade_" + ITEM_NAME, currentLevel);
            
            // The cost is recalculated for the new level before saving and checking affordability,
            // so the price label and the overlay show the next price.
            CalculateData();
            WriteData();
            CheckAvailibility();
            XML_CONSTANTS.instance.Update_Local_Variables();
            Refresh_GUI_Numbers();
        }
    }

    public void Refresh_GUI_Numbers()
    {
        lbl_LevelNumber.text = "LVL " + currentLevel.ToString();
        
        // The coin factor comes from the item at index 2, whatever this item is. That item at
        // level 3 with COIN_MULTIPLIER 0.1 gives 1.2, and COIN_BASE 10 with power 1 then shows
        // "+12/flip".
        XML_CONSTANTS.instance.VARIABLE.local_coin_factor = 1 + (Inventory_Manager.instance.INVENTORY_ITMES[2].currentLevel - 1) * XML_CONSTANTS.instance.VARIABLE.COIN_MULTIPLIER;
        float rate = XML_CONSTANTS.instance.VARIABLE.COIN_BASE * Mathf.Pow(XML_CONSTANTS.instance.VARIABLE.local_coin_factor, XML_CONSTANTS.instance.VARIABLE.COIN_POWER_FACTOR);
        rate = Mathf.Round(rate);
        lbl_Rate.text = "+" + rate.ToString("#") + "/flip";
        
        lbl_Price.text = "<sprite=0>" + RDGlobal.FormatNumber(currentCost);
    }

    public void Refresh_GUI()
    {
        // Level 0 shows the lock sprite; any other level hides it.
        if (currentLevel == 0)
        {
            lockSprite.SetActive(true);
            
            
        }
        else
        {
            lockSprite.SetActive(false);
        }
    }

    public void Load_iCloud_Progress()
    {
        int cloud_currentLevel = iCloud_Manager.instance.ReadCharacterKey(ITEM_ID.ToString() + "currentLevel");
        // Keeps the higher of the local and cloud levels.
        if (currentLevel < cloud_currentLevel)
            currentLevel = cloud_currentLevel;

        // Skips the cloud write for this save only, since the level was just read from the cloud.
        isCloudWrite = false;
        WriteData();
        CalculateData();
        Refresh_GUI_Numbers();
    }

    public void WriteData()
    {
        // The level is stored as a string under the ITEM_ID-prefixed key, and ReadData parses it
        // back with int.Parse.
        EncryptedPlayerPrefs.SetString(ITEM_ID.ToString() + "currentLevel", currentLevel.ToString());
        PlayerPrefs.SetInt("totalUpgradeCounter", totalUpgradeCounter);

        if (isCloudWrite)
		{
            iCloud_Manager.instance.Write_iCloud_Key(ITEM_ID.ToString() + "currentLevel", currentLevel.ToString());
        }

        isCloudWrite = true;
    }

    public void ReadData()
    {
        currentLevel = int.Parse(EncryptedPlayerPrefs.GetString(ITEM_ID.ToString() + "currentLevel", "1"));
        totalUpgradeCounter = PlayerPrefs.GetInt("totalUpgradeCounter", 0);
    }

    public void ClearProgress()
    {
        // Throws away unsaved values by re-reading the saved level and counter, then rebuilds the
        // cost, labels and lock.
        ReadData();
        CalculateData();
        Refresh_GUI_Numbers();
        Refresh_GUI();
    }

    public void Update()
    {
        CheckAvailibility();
    }
}
