using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One racer's entry in the ranking: who it is, how far it got and whether it has finished.
/// Held by Car and by every Car_AI; AI_Manager sorts a list of these.
/// </summary>
[System.Serializable]
public class playerInfo
{
    public AI_Manager.TYPE_PLAYER typePlayer;
    public string player_Name = string.Empty;
    public int player_Rank = 1;
    public float player_Distance;
    public float player_Finish_Time;

    public enum GAME_STATUS { LEVEL_RUNNING, LEVEL_FINISH }
    public GAME_STATUS statusGame;

    public GameObject crown;    // Assigned in editor
    public Text lbl_PlayerRank_ugui;    // Assigned in editor
    public Text lbl_PlayerName;    // Assigned in editor

    public void ResetPlayerInfo()
    {
        statusGame = GAME_STATUS.LEVEL_RUNNING;
        player_Distance = 0;
        player_Finish_Time = 0;
    }

    /// <summary>
    /// Rivals take a random name from the names file, blank lines skipped; the player keeps the
    /// name it typed.
    /// </summary>
    public void RandomizeName()
    {
        if (typePlayer != AI_Manager.TYPE_PLAYER.AI)
        {
            return;
        }

        List<string> names = Name_Manager.global_Names.FindAll(x => x.Trim() != string.Empty);
        if (names.Count > 0)
        {
            player_Name = names[Random.Range(0, names.Count)].Trim();
        }
        UpdateGUI();
    }

    public void UpdateGUI()
    {
        lbl_PlayerName.text = player_Name;
    }
}
