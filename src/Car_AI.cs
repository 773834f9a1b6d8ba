using UnityEngine;

/// <summary>
/// A rival car. AI_Manager gives it a vehicle, a lane and a speed factor; once started it drives
/// while its touch is pressed and finishes at the player's finish line with its finish time.
/// </summary>
public class Car_AI : MonoBehaviour
{
    public playerInfo infoPlayer;
    public AI_Vehicles vehicles;    // Assigned in editor
    public Person_Anim personAnim;    // Assigned in editor

    /// <summary>
    /// Speed factor set by AI_Manager.StartGame from the shuffled slot and the try count.
    /// </summary>
    public float force_amount = 1;

    public bool isMultiplayerDown;
    public bool isAirTouch;
    public bool isTouchPressed;
    public bool isStartedAir;

    public bool gDetector_isFront, gDetector_isBack, isGrounded;

    /// <summary>
    /// Shared by every rival: AI_Manager.Set_Lane_Type resets them, each car takes the next lane.
    /// </summary>
    public static int placementCounter;
    public static int placementOffSet;

    private Vector3 startPosition;    // Assigned In Script
    private bool isStarted;    // Assigned In Script
    private float startTime;    // Assigned In Script

    void Awake()
    {
        infoPlayer.typePlayer = AI_Manager.TYPE_PLAYER.AI;
        startPosition = transform.localPosition;
    }

    public void StartGame()
    {
        infoPlayer.ResetPlayerInfo();
        startTime = Time.time;
        isStarted = true;
    }

    /// <summary>
    /// Back at its start position, on its lane, stopped.
    /// </summary>
    public void ResetGame()
    {
        isStarted = false;
        isTouchPressed = false;
        isAirTouch = false;
        transform.localPosition = new Vector3(startPosition.x, startPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Lanes follow the boost pads of BoostPad_Parent: pad 0 (z 0) is the player's, pad 1 sits at
    /// -AI_PATH_OFFSET and pad i above 1 at (i-1) * AI_PATH_OFFSET. Each rival takes pad 1 + its
    /// turn, shifted round by placementOffSet.
    /// </summary>
    public void Set_Lane_Type()
    {
        int pad = 1 + (placementCounter + placementOffSet) % AI_Manager.instance._AI_cars.Length;

        Vector3 pos = transform.localPosition;
        if (pad > 1)
        {
            pos.z = (pad - 1) * Path_Manager.AI_PATH_OFFSET;
        }
        else
        {
            pos.z = -pad * Path_Manager.AI_PATH_OFFSET;
        }
        transform.localPosition = pos;

        placementCounter++;
    }

    void Update()
    {
        if (!isStarted || !isTouchPressed)
        {
            return;
        }

        Vector3 pos = transform.position;
        pos.x += XML_CONSTANTS.instance.VARIABLE.SPEED_BASE * 10f * force_amount * Time.deltaTime;
        transform.position = pos;

        infoPlayer.player_Distance = transform.localPosition.x - startPosition.x;

        if (pos.x > Car.instance._levelEndObject.transform.position.x)
        {
            isStarted = false;
            infoPlayer.statusGame = playerInfo.GAME_STATUS.LEVEL_FINISH;
            infoPlayer.player_Finish_Time = Time.time - startTime;
        }
    }
}
