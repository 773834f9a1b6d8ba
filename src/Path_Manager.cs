using UnityEngine;

/// <summary>
/// Owns the track pieces: which track type shows, how many lanes the boost pads cover and the
/// reset of the track between runs.
/// </summary>
public class Path_Manager : MonoBehaviour
{
    public enum PATH_TYPE { ROAD, ROLLER, HOVER }

    public static Path_Manager instance;

    /// <summary>
    /// Distance between two lanes along z; boost pads and rivals are placed in steps of it.
    /// </summary>
    public static float AI_PATH_OFFSET = 1.5f;
    public static int NUMBER_OF_LANES = 1;

    public Path_Part[] parts;    // Assigned in editor

    void Awake()
    {
        instance = this;
    }

    public void ChangePathType(PATH_TYPE type)
    {
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].ChangePathType(type);
        }
    }

    /// <summary>
    /// Online every rival gets a lane beside the player, solo only the player's lane is used.
    /// With isPlaceAI the rivals are placed on their lanes again (online only).
    /// </summary>
    public void ChangeLaneType(bool isPlaceAI)
    {
        bool isOnline = Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER;

        NUMBER_OF_LANES = isOnline ? AI_Manager.instance._AI_cars.Length + 1 : 1;

        for (int i = 0; i < parts.Length; i++)
        {
            parts[i].boostPad_Parent.Update_Lanes_Count();
        }

        if (isOnline && isPlaceAI)
        {
            AI_Manager.instance.Set_Lane_Type();
        }
    }

    public void ResetPath()
    {
        for (int i = 0; i < parts.Length; i++)
        {
            for (int j = 0; j < parts[i].fireRings.Length; j++)
            {
                parts[i].fireRings[j].Reset();
            }
        }
        LevelEndTrigger.isPlaced = false;
    }
}
