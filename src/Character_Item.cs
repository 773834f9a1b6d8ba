using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// One vehicle cell of the shop. Its Index comes from the number in its object's name, e.g.
/// "Character_47" gives 47; the unlock rules are set from the XML by Characters_cls.
/// </summary>
public class Character_Item : MonoBehaviour
{
    public enum UNLOCKTYPE { FREE, COINS, VIDEOS, LEVEL, RETENTION, DELETED }
    public enum CHARTYPE { CAR, ROLLER, HOVER, PERSON }

    public int Index;
    public int PlacedIndex;

    public UNLOCKTYPE unlock_Type;
    public int REQUIRED_VIDEO_AMOUNT;
    public float REQUIRED_COIN_AMOUNT;
    public int REQUIRED_LEVEL_COUNT;

    // Saved per Index by Write_Data and read back in Awake.
    public int watchedVideoAmount;

    public bool Unlock_Status;

    public CHARTYPE char_type;
    public Path_Manager.PATH_TYPE path_Type;

    public GameObject lockIcon;    //Assigned in editor

    void Awake()
    {
        GetIndex();

        watchedVideoAmount = PlayerPrefs.GetInt("watchedVideoAmount" + Index.ToString(), 0);
    }

    public void GetIndex()
    {
        Index = int.Parse(Regex.Match(gameObject.name, "[0-9]+").Value);
    }

    /// <summary>
    /// A tap on the cell previews its vehicle: the window's buttons follow its unlock rule.
    /// </summary>
    public void Preview_Click()
    {
        Characters_cls.currentSelected = Index;
        Characters_cls.instance.Update_GUI();
    }

    public void Write_Data()
    {
        PlayerPrefs.SetInt("watchedVideoAmount" + Index.ToString(), watchedVideoAmount);
    }

    public void MakeUnlock()
    {
        lockIcon.SetActive(false);
        Unlock_Status = true;
    }

    public void MakeLock()
    {
        lockIcon.SetActive(true);
        Unlock_Status = false;
    }
}
