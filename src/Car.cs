using UnityEngine;

/// <summary>
/// The player's vehicle and the run: while the screen is held it drives forward and burns fuel;
/// the run ends when the fuel is gone or the car passes the finish line. Flips and crashes need
/// the physics engine, so CRASH is only reported by a physics host.
/// </summary>
public class Car : MonoBehaviour
{
    public static Car instance;

    /// <summary>
    /// Rivals are a mix of cars and people when set (read by AI_Vehicles).
    /// </summary>
    public static bool isMixedAI;

    public playerInfo infoPlayer;

    public enum GameOverType { FUEL, CRASH }
    public GameOverType gameOverType;

    public GameObject _levelEndObject;    // Assigned in editor

    public bool gDetector_isFront, gDetector_isBack, isGrounded;

    public AudioSource engineAudio;    // Assigned in editor

    private Vector3 startPosition;    // Assigned In Script
    private float fuelCapacity = 1f;    // Assigned In Script
    private float fuelAmount = 1f;    // Assigned In Script
    private float startTime;    // Assigned In Script
    private bool isRunning;    // Assigned In Script
    private bool isPressed;    // Assigned In Script

    #region "Built_In Function"
    void Awake()
    {
        instance = this;
        infoPlayer.typePlayer = AI_Manager.TYPE_PLAYER.SINGLE_PLAYER;
        startPosition = transform.position;
    }

    void Start()
    {
        // The player is ranked with the rivals.
        AI_Manager.instance.playersInfo.Add(infoPlayer);
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }

        SetPressed(Doozy_Manager.isTouchDetectPressed);

        if (!isPressed)
        {
            return;
        }

        XML_CONSTANTS.CONSTATNS v = XML_CONSTANTS.instance.VARIABLE;

        Vector3 pos = transform.position;
        pos.x += v.SPEED_BASE * Mathf.Pow(v.local_speed_factor, v.SPEED_POWER_FACTOR) * 10f * Time.deltaTime;
        transform.position = pos;

        fuelAmount = Mathf.Max(fuelAmount - v.FUEL_DECREASE_FACTOR * 10f * Time.deltaTime, 0f);

        infoPlayer.player_Distance = pos.x - startPosition.x;
        Game_Manager.CurrentScore = (int)infoPlayer.player_Distance;

        UpdateGUI();

        // Passing the line wins over running dry in the same frame.
        if (pos.x > _levelEndObject.transform.position.x)
        {
            LevelFinish();
        }
        else if (fuelAmount <= 0f)
        {
            FuelOver();
        }
    }
    #endregion

    #region "Main Function"
    /// <summary>
    /// Called on GO by Countdown_Timer.
    /// </summary>
    public void StartGame()
    {
        Game_Manager.instance.Reset();
        Game_Manager.CurrentScore = 0;

        fuelCapacity = Fuel_Capacity();
        fuelAmount = fuelCapacity;

        infoPlayer.ResetPlayerInfo();
        startTime = Time.time;

        // Coins are banked as they are earned; without flips a run earns none, so the coin window
        // shows its minimum.
        Coin_Earn_Manager.instance.amount = 0;

        isRunning = true;
        isPressed = false;
        GameData.isStarted = true;
        Inventory_Manager.instance.Set_Coin_Position(false);

        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER)
        {
            AI_Manager.instance.StartGame();
        }

        UpdateGUI();
    }

    void FuelOver()
    {
        StopRun();
        gameOverType = GameOverType.FUEL;
        Game_Manager.instance.SaveHighScore();

        Continue_Manager.instance.CheckFreeRevive();
        if (Continue_Manager.instance.isContinueAvailable(true))
        {
            Continue_Manager.instance.ShowContinue();
        }
        else
        {
            Continue_Un_Successfull();
        }
    }

    void LevelFinish()
    {
        StopRun();
        Game_Manager.instance.SaveHighScore();

        infoPlayer.statusGame = playerInfo.GAME_STATUS.LEVEL_FINISH;
        infoPlayer.player_Finish_Time = Time.time - startTime;
        AI_Manager.instance.CalculateRanking();

        bool isOnline = Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER;

        if (!isOnline || infoPlayer.player_Rank <= AI_Manager.instance.MinimumRank)
        {
            Inventory_Manager.instance.UpgradeLevel();
            // Saved now: without flips no coin change writes the new level.
            Inventory_Manager.instance.WriteData();
            Inventory_Manager.instance.CalculateLevelTarget();
            AI_Manager.instance.ResetTryCount();
        }
        else
        {
            AI_Manager.instance.IncreaseTryCount();
        }

        if (isOnline)
        {
            Coin_Earn_Manager.instance.ShowPlacementWindow();
        }
        Coin_Earn_Manager.instance.ShowWindow();
    }

    /// <summary>
    /// Refuels and lets the run go on (the revive was free or its video was watched).
    /// </summary>
    public void Continue_Successfull()
    {
        fuelAmount = fuelCapacity;
        isRunning = true;
        GameData.isStarted = true;
        AudioManager.instance.PlayOneShot(AudioManager.instance.clip_afterContinue);
        UpdateGUI();
    }

    public void Continue_Un_Successfull()
    {
        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER)
        {
            AI_Manager.instance.IncreaseTryCount();
        }
        Coin_Earn_Manager.instance.ShowWindow();
    }

    /// <summary>
    /// Back to the menu after the coin window: car, rivals and track at the start again. The coins
    /// were banked during the run, so nothing is added here.
    /// </summary>
    public void Gameover_Coin_Collect()
    {
        Coin_Earn_Manager.instance.HidePlacementWindow();

        isRunning = false;
        GameData.isStarted = false;
        transform.position = startPosition;
        fuelCapacity = Fuel_Capacity();
        fuelAmount = fuelCapacity;

        // The camera offsets are taken again from the car's start point.
        camFollow cam = Doozy_Manager.instance.cameras.mainCam.GetComponent<camFollow>();
        if (cam != null)
        {
            cam.ResetCamera();
        }

        AI_Manager.instance.Reset_AI();
        AI_Manager.instance.Reset_Player_Info();
        AI_Manager.instance.Hide_AI_Vehicles();
        Name_Manager.instance.ResetGame();
        Path_Manager.instance.ResetPath();
        Inventory_Manager.instance.Set_Coin_Position(true);

        NGUI_Links.instance.GameOver();
        NGUI_Links.instance.CheckForRating();
        Custom_Android_Rating.instace.CheckForRating(false);

        Game_Manager.global_gameover_Counter++;
        Game_Manager.instance.WriteData();

        Initial_GUI();
        UpdateGUI();
    }
    #endregion

    #region "GUI And Audio"
    /// <summary>
    /// Score and best score show in solo only (online shows the rank instead); outside a run the
    /// tank shows full.
    /// </summary>
    public void Initial_GUI()
    {
        bool isSolo = Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER;

        Doozy_Manager.instance.mainMenu.lbl_score.gameObject.SetActive(isSolo);
        Doozy_Manager.instance.mainMenu.lbl_bestscore.gameObject.SetActive(isSolo);
        Doozy_Manager.instance.mainMenu.lbl_bestscore.text = "BEST " + Game_Manager.HighScore.ToString();

        if (!isRunning)
        {
            fuelCapacity = Fuel_Capacity();
            fuelAmount = fuelCapacity;
        }
    }

    public void UpdateGUI()
    {
        float fill = fuelAmount / fuelCapacity;
        Doozy_Manager.instance.mainMenu.progress_fuel.fillAmount = fill;
        Doozy_Manager.instance.mainMenu.progress_energy.fillAmount = fill;
        Doozy_Manager.instance.mainMenu.lbl_fuelAmount.text = Mathf.CeilToInt(fuelAmount).ToString();
        Doozy_Manager.instance.mainMenu.lbl_score.text = Game_Manager.CurrentScore.ToString();
    }

    /// <summary>
    /// The engine is heard with sound on, except for a person, who has no engine.
    /// </summary>
    public void UpdateAudio()
    {
        bool isOn = AudioManager.isSound && Characters_cls.instance.current_Ch_Item.char_type != Character_Item.CHARTYPE.PERSON;
        engineAudio.enabled = isOn;
        if (isOn && !engineAudio.isPlaying)
        {
            engineAudio.Play();
        }
    }
    #endregion

    #region "IN Function"
    float Fuel_Capacity()
    {
        XML_CONSTANTS.CONSTATNS v = XML_CONSTANTS.instance.VARIABLE;
        return v.FUEL_BASE * Mathf.Pow(v.local_fuel_Capacity, v.FUEL_POWER_FACTOR);
    }

    void StopRun()
    {
        SetPressed(false);
        isRunning = false;
        GameData.isStarted = false;
    }

    /// <summary>
    /// Hover boards squeeze on press and spring back on release while a HOVER vehicle drives.
    /// </summary>
    void SetPressed(bool state)
    {
        if (state == isPressed)
        {
            return;
        }
        isPressed = state;

        if (HoverBoards.instance == null || Characters_cls.instance.current_Ch_Item.char_type != Character_Item.CHARTYPE.HOVER)
        {
            return;
        }
        if (state)
        {
            HoverBoards.instance.MakeSqueeze_Normal();
        }
        else
        {
            HoverBoards.instance.MakeAntiSqueeze_Normal();
        }
    }
    #endregion
}
