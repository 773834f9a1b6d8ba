/*
 * Runs the AI opponents in a race: Awake turns every car's parent object on, builds the index
 * lists used for shuffling, and restores the saved try count. Start registers each car's
 * playerInfo, resets names, hides the cars, and randomizes their vehicles half a second later.
 * StartGame gives each car a speed from a shuffled slot and the try count. While
 * GameData.isStarted is set, Update re-sorts playersInfo about every 0.15 seconds so the list
 * order becomes the rank. On every frame it also sets each car's touch flags. The try count
 * persists through PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class AI_Manager : MonoBehaviour
{
    public static AI_Manager instance;
    public enum TYPE_PLAYER { SINGLE_PLAYER, AI }
    public Car_AI[] _AI_cars;

    public List<playerInfo> playersInfo;
    [HideInInspector]
    public string[] rankString = new string[8] { "1st", "2nd", "3rd", "4th", "5th", "6th", "7th", "8th"  };
    /// <summary>
    /// Holds the time since the last ranking pass, and Update resets it after each sort.
    /// </summary>
    private float rankingTimer = 0;

    /// <summary>
    /// Saved under the key "LeveTryCount". StartGame caps it at 5 before using it.
    /// </summary>
    public int LeveTryCount = 0;

    /// <summary>
    /// Holds one index per model in the first car's vehicle array, and ResetAI_Vehicles shuffles
    /// it.
    /// </summary>
    List<int> randomVehilceList = new List<int>();
    /// <summary>
    /// Holds one index per AI car. Its shuffled order sets the reveal order and the order in which
    /// Update visits the cars.
    /// </summary>
    List<int> randomAIIndexList = new List<int>();
    public float vehicleOffset = 4.43f, xOffSet = 1;
    public int MinimumRank = 1;
    
   
    /// <summary>
    /// Set_Lane_Type picks this value as ceil((cars+1)/2) minus 1 or plus 0, because the integer
    /// Random.Range excludes its upper bound. With 7 cars, v is 4 and the result is 3 or 4.
    /// </summary>
    public int AI_Pos_Randomness = 1; 

    /// <summary>
    /// Holds the car that the Update loop is working on.
    /// </summary>
    Car_AI ai_car;
    private void Awake()
    {
        instance = this;
        playersInfo = new List<playerInfo>();

        for (int i = 0; i < _AI_cars.Length; i++)
        {
            // Every car's parent is switched on here, before Start reads each infoPlayer and
            // Hide_AI_Vehicles switches the parents off.
            _AI_cars[i].transform.parent.gameObject.SetActive(true);
        }

        // This list has as many entries as the first car has vehicles. ResetAI_Vehicles reads the
        // first _AI_cars.Length entries of it, so it needs at least that many.
        for (int i = 0; i < _AI_cars[0].vehicles.vehicles.Length; i++)
        {
            randomVehilceList.Add(i);
        }
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            randomAIIndexList.Add(i);
        }

        ReadData();
    }

    public void ResetTryCount()
    {
        LeveTryCount = 0;
        // Each change is written to PlayerPrefs at once. The count is still not flushed to disk
        // until PlayerPrefs saves.
        WriteData();
    }
    public void IncreaseTryCount()
    {
        LeveTryCount++;
        WriteData();
    }

    public void Anim_Make_RaceReady()
    {
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            _AI_cars[i].personAnim.onRaceReady();
        }
    }
    public void Set_Lane_Type()
    {
        int v = Mathf.CeilToInt((instance._AI_cars.Length+1) / 2f);
        AI_Pos_Randomness = Random.Range(v - 1, v + 1);
        // The shared Car_AI counters are reset before any car runs its own Set_Lane_Type. The
        // offset falls in [0, cars/2), which is 0 to 2 for 7 cars.
        Car_AI.placementCounter = 0;
        Car_AI.placementOffSet = Random.Range(0, instance._AI_cars.Length / 2);
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            _AI_cars[i].Set_Lane_Type();
        }
    }

    void Start()
    {
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            playersInfo.Add(_AI_cars[i].infoPlayer);
        }
        // Invoke finds the method by its name, so renaming ResetAI_Vehicles would silently stop
        // this call.
        Invoke("ResetAI_Vehicles",0.5f);
        Reset_Player_Info();
        // This first shuffle fixes the order Update uses until Show_AI_Vehicles shuffles again.
        RDGlobal.Shuffle(randomAIIndexList);
        
        Hide_AI_Vehicles();
    }
    IEnumerator Show_AI_Vehicles_Routine()
    {
        // With 7 cars, the reveal takes about 0.8 s plus 1.4 to 2.1 s, because each car waits 0.2
        // to 0.3 s.
        yield return new WaitForSeconds(0.8f);
        RDGlobal.Shuffle(randomAIIndexList);
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            _AI_cars[randomAIIndexList[i]].transform.parent.gameObject.SetActive(true);
            yield return new WaitForSeconds(Random.Range(0.2f, 0.3f));
        }
        yield return 0;
    }
    public void Show_AI_Vehicles()
    {
        StartCoroutine(Show_AI_Vehicles_Routine());
    }
    public void Hide_AI_Vehicles()
    {
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            _AI_cars[i].transform.parent.gameObject.SetActive(false);
        }
    }
    public void ResetAI_Vehicles()
    {
        RDGlobal.Shuffle(randomVehilceList);
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            // The list was shuffled without repeats, so the cars receive distinct entries.
            _AI_cars[i].vehicles.Randomize_Vehicles(randomVehilceList[i]);
        }
    }
    void ApplyRank()
    {
        if(Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SmoothAccellrateTest)
        {
            return;
        }
        // Rank follows list position, so ApplyRank must run after the sort. The leader shows the
        // crown and an empty label instead of "1st".
        for (int i = 0; i < playersInfo.Count; i++)
        {
            playersInfo[i].player_Rank = i + 1;
            playersInfo[i].crown.SetActive(false);
            playersInfo[i].lbl_PlayerRank_ugui.text = rankString[playersInfo[i].player_Rank - 1];
            if (playersInfo[i].player_Rank == 1)
            {
                playersInfo[i].crown.SetActive(true);
                playersInfo[i].lbl_PlayerRank_ugui.text = string.Empty;
            }
        }
    }
    public void CalculateRanking()
    {
        // Finished players come before running ones. Finished players are ordered by ascending
        // finish time, so 40.5 s ranks above 42.1 s. Running players are ordered by descending
        // distance. Any other pair returns 1, which places x after y.
        playersInfo.Sort((x, y) =>
        {
            if(x.statusGame == playerInfo.GAME_STATUS.LEVEL_FINISH && y.statusGame == playerInfo.GAME_STATUS.LEVEL_FINISH)
            {
                return x.player_Finish_Time.CompareTo(y.player_Finish_Time);
            }
            else if (x.statusGame == playerInfo.GAME_STATUS.LEVEL_RUNNING && y.statusGame == playerInfo.GAME_STATUS.LEVEL_RUNNING)
            {
                return y.player_Distance.CompareTo(x.player_Distance);
            }
            else if (x.statusGame == playerInfo.GAME_STATUS.LEVEL_FINISH && y.statusGame == playerInfo.GAME_STATUS.LEVEL_RUNNING)
            {
                return -1;
            }
            else
                return 1;
        });
        ApplyRank();
    }

    List<int> randomIndexList = new List<int>();
    public void StartGame()
    {
        // The slot order is rebuilt and reshuffled on every start, so a given car gets a different
        // speed slot each race.
        randomIndexList.Clear();
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            randomIndexList.Add(i);
        }

        RDGlobal.Shuffle(randomIndexList);


        for (int i = 0; i < _AI_cars.Length; i++)
        {
            int carIndex = randomIndexList[i];


            // The cap changes only the value in memory. WriteData is not called here, so the saved
            // value stays uncapped until the next write.
            if (LeveTryCount > 5)
            {
                LeveTryCount = 5;
            }



            if (Inventory_Manager.currentLevel < 3)
            {
                // Speed drops 0.04 per shuffled slot and 0.03 per failed try. Slot 0 with no tries
                // gives 1.12 (1.08 in the first two levels); slot 6 with 5 tries gives 0.73.
                _AI_cars[carIndex].force_amount = 1f - ((i - 3) * 0.04f) - (LeveTryCount * 0.03f) - 0.04f;
            }
            else
            {
                _AI_cars[carIndex].force_amount = 1f - ((i - 3) * 0.04f) - (LeveTryCount * 0.03f);
            }

            // The first two shuffled slots get a further 3% on top of the slot speed. For example,
            // slot 0 with no tries at level 3 or above goes from 1.12 to about 1.154.
            if (i <= 1)
            {
                _AI_cars[carIndex].force_amount *= 1.03f;
            }

            // force_amount must be set before the car's StartGame.
            _AI_cars[carIndex].StartGame();
        }
        
    }
    public void Reset_AI()
    {
        for (int i = 0; i < _AI_cars.Length; i++)
        {
            _AI_cars[i].ResetGame();
        }
    }

    public void Reset_Player_Info()
    {
        for (int i = 0; i < playersInfo.Count; i++)
        {
            // This is called from Start after playersInfo is filled, so each registered player is
            // reset and gets a new random name.
            playersInfo[i].ResetPlayerInfo();
            playersInfo[i].RandomizeName();
        }
    }

    void Update()
    {

        if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SmoothAccellrateTest)
        {
            return;
        }

        // Sorting runs at most once every 0.15 s rather than on every frame. The timer keeps
        // counting only while the race is started.
        if (GameData.isStarted)
        {
            rankingTimer += Time.deltaTime;
            if (rankingTimer > .15f)
            {
                CalculateRanking();
                rankingTimer = 0;
            }
        }

        for (int i = 0; i < _AI_cars.Length; i++)
        {

            // The cars are visited in shuffled order, so "i <= 1" selects the first two cars in
            // that order, not cars 0 and 1.
            ai_car = _AI_cars[instance.randomAIIndexList[i]];

            if (ai_car.isMultiplayerDown)
            {
                ai_car.isAirTouch = false;
                ai_car.isTouchPressed = false;
            }
            else
            if (ai_car.isStartedAir)
            {
                // When isStartedAir is set and the car is past the first two positions, both flags
                // are left unchanged.
                if(i<=1)
                    ai_car.isAirTouch = true;
            }
            else
            {
                ai_car.isAirTouch = false;
                ai_car.isTouchPressed = true;
            }
        }
    }

    public void WriteData()
    {
        // Unity writes PlayerPrefs to disk on quit or on PlayerPrefs.Save, not on SetInt.
        PlayerPrefs.SetInt("LeveTryCount", LeveTryCount);

    }


    public void ReadData()
    {

        // The count is 0 when the key has never been written.
        LeveTryCount = PlayerPrefs.GetInt("LeveTryCount", 0);
    }
}
