/*
 * Controls the switch between single-player and online modes; online stays locked until it is
 * bought once for RequiredCoins. The unlock flag is loaded from PlayerPrefs in Start, saved to
 * PlayerPrefs and iCloud by WriteData, and may be merged from iCloud by Load_iCloud_Progress.
 * Mode_Toggle_Click either blocks with a coin warning or buys the unlock, then flips
 * Game_Manager's mode. Update_Mode_GUI then refreshes labels, theme, buildings, lanes, names and
 * the car. Awake sets the static instance so other scripts can reach it.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using DoozyUI;
using Firebase.Analytics;

public class ModeSelector : MonoBehaviour
{
    public static ModeSelector instance;

    public Button modeBtn;
    public TextMeshProUGUI lblSoloActive;
    public TextMeshProUGUI lblOnlineActive;

    public RD_Events coinWarning_rd;

    public UIButton shopBtn;

    public GameObject spr_SoloActive;
    public GameObject spr_OnlineActive;

    public GameObject lockedRayCast;
    public GameObject spr_OnlineLocked;
    public GameObject spr_OnlineUnLocked;

    public TextMeshProUGUI lbl_RequiredCoins;

    public Color ActiveColor;
    public Color DisableColor;

    public float RequiredCoins = 1500;

    /// <summary>
    /// 0 means online is locked and 1 means it is unlocked.
    /// </summary>
    public int onlineUnlockStatus = 0;

    /// <summary>
    /// When false, WriteData saves only to PlayerPrefs.
    /// </summary>
    bool isCloudWrite = true;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ReadData();
        // A saved online mode selection implies the unlock, so the flag is forced to 1 and stored.
        if (Game_Manager.modeSelect == 1)
        {
            onlineUnlockStatus = 1;
            WriteData();
        }

        lbl_RequiredCoins.text = "<sprite=0>" + RequiredCoins.ToString();
        SetLock_GUI();
        Update_Mode_GUI();
    }

    public void CheckShopWindow ( )
    {
        // When all five bundle flags are set, the shop opens on the coin window instead of the
        // bundle window.
        if(Game_Manager.isStarterKitInapp && Game_Manager.isNicePackInapp && Game_Manager.isHolidayInapp && Game_Manager.isEpicPackInapp && Game_Manager.isMegaPackInapp )
        {
            Doozy_Manager.instance.shop.bundle_Window.gameObject.SetActive(false);
            Doozy_Manager.instance.shop.coin_Window.gameObject.SetActive(true);
        }
        else
        {
            Doozy_Manager.instance.shop.bundle_Window.gameObject.SetActive(true);
            Doozy_Manager.instance.shop.coin_Window.gameObject.SetActive(false);
        }
    }
    public void CoinWarning_Yes_Click()
    {
        shopBtn.SendButtonClick();
        CheckShopWindow();
    }

    public void CoinWarning_No_Click()
    {
        
    }

    public void SetLock_GUI ()
    {
        if(onlineUnlockStatus == 0)
        {
            spr_OnlineLocked.SetActive(true);
            spr_OnlineUnLocked.SetActive(false);

            lockedRayCast.SetActive(true);
        }
        else
        {
            spr_OnlineLocked.SetActive(false);
            spr_OnlineUnLocked.SetActive(true);

            lockedRayCast.SetActive(false);
        }
    }

    public void Mode_Toggle_Click ( )
    {
               
        // With RequiredCoins at 1500, having 1499 coins only plays the error sound, pulses the
        // price label and shows the warning. Having 1500 coins spends them, unlocks online and
        // logs the unlock, then goes on to switch the mode in the same click.
        if (onlineUnlockStatus == 0 && Inventory_Manager.coinCount < RequiredCoins)
        {
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_Error);
            lbl_RequiredCoins.transform.DOScale(0.85f, 0.1f).SetLoops(4, LoopType.Yoyo).SetEase(Ease.InOutBounce);
            coinWarning_rd.gameObject.SetActive(true);
            return;
        }
        else if(onlineUnlockStatus == 0 && Inventory_Manager.coinCount >= RequiredCoins)
        {
           
            onlineUnlockStatus = 1;
            Inventory_Manager.instance.CoinUpdate(-RequiredCoins);
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_New_Character);
            SetLock_GUI();
            WriteData();

            Custom_AppFlyer.instance.Log_Event("af_onine_unlock", null);
            Custom_FB.instance.Log_Event("online_Unlock");

            Custom_FireBase.instance.Log_Event("online_Unlock");
        }

        // The button stays disabled for 0.75 seconds so the flash and mode change cannot be
        // retriggered mid-transition.
        modeBtn.interactable = false;
       
        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER)
        {
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_OpneSfx);
            Game_Manager.instance.mode_game = Game_Manager._GAMEMODE.MULTI_PLAYER;
            Game_Manager.modeSelect = 1;
            Game_Manager.instance.WriteData();
        }
        else if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER)
        {
            AudioManager.instance.PlayOneShot(AudioManager.instance.clip_CloseSfx);
            Game_Manager.instance.mode_game = Game_Manager._GAMEMODE.SINGLE_PLAYER;
            Game_Manager.modeSelect = 0;
            Game_Manager.instance.WriteData();
        }

        Doozy_Manager.instance.DoFlash(ThemeManager.instance.themes[ThemeManager.currentThemeIndex].fogColor, 0.5f, 1f, 0.25f);

        DOTween.Sequence().SetDelay(0.75f).OnComplete(()=> 
        {
            modeBtn.interactable = true;
         });

        // The path is reset before the GUI update below, which also changes lane and path type for
        // the new mode.
        Path_Manager.instance.ResetPath();
        Update_Mode_GUI();
    }

    void Update_Mode_GUI ( )
    {
       
        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER)
        {
         
            spr_SoloActive.SetActive(true);
            spr_OnlineActive.SetActive(false);
            lblSoloActive.color = ActiveColor;
            lblOnlineActive.color = DisableColor;
            
            ThemeManager.instance.ChangeMode();
            BuildingGenerator.instance.ChangeMode();
        }
        else if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER)
        {
            
            spr_SoloActive.SetActive(false);
            spr_OnlineActive.SetActive(true);
            lblSoloActive.color = DisableColor;
            lblOnlineActive.color = ActiveColor;
            
            ThemeManager.instance.ChangeMode();
            BuildingGenerator.instance.ChangeMode();
        }

        Path_Manager.instance.ChangeLaneType(true);
        Name_Manager.instance.UpdateGUI();
        Car.instance.Initial_GUI();
        Car.instance.UpdateGUI();
        Path_Manager.instance.ChangePathType(Characters_cls.instance.ch_Items[Vehicle_Manager.currentVehicleIndex].path_Type);
    }

    public void Load_iCloud_Progress ( )
    {
        int cloud_onlineUnlockStatus = iCloud_Manager.instance.ReadCharacterKey("onlineUnlockStatus");
        
        // The cloud value is taken only while the local state is locked, so an unlock already held
        // locally is never lost.
        if (onlineUnlockStatus == 0)
        {
            onlineUnlockStatus = cloud_onlineUnlockStatus;
        }

        // Turned off so the value just read from iCloud is stored locally without being written
        // back; later writes go to iCloud again.
        isCloudWrite = false;
        WriteData();
        isCloudWrite = true;

        SetLock_GUI();
        Update_Mode_GUI();
    }

    public void WriteData()
    {
        PlayerPrefs.SetInt("onlineUnlockStatus", onlineUnlockStatus);
        
        if(isCloudWrite)
            iCloud_Manager.instance.Write_iCloud_Key("onlineUnlockStatus",onlineUnlockStatus.ToString());
    }

    public void ReadData()
    {
        // If the key was never saved, the current field value is kept as the default.
        onlineUnlockStatus = PlayerPrefs.GetInt("onlineUnlockStatus", onlineUnlockStatus);
    }
}
