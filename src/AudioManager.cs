/*
 * Plays sound effects through a shared effect source and keeps the music and sound switches in
 * static flags. The flags are saved to PlayerPrefs as 1 for on, with a default of 1. Awake records
 * the background source's volume, reads the saved flags, copies them to the toggles, and applies
 * them by calling SoundChange and MusicChange. Each of those writes both flags back. The music
 * toggle is inverted: when it is on, music is muted.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Sirenix.OdinInspector;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    [Serializable]
    public class CustomAudioClip
    {
        public AudioClip audioClip;
        /// <summary>
        /// The 0 to 1 limits are enforced only in the Odin inspector.
        /// </summary>
        [MinValue(0)]
        [MaxValue(1)]
        public float volume = 1;

    }
    [Title("Audio Sources")]
    public AudioSource effect_AudioSource;
    public AudioSource Background_AudioSource;
    public AudioSource[] extra_SFX_AudioSource;
    [Title("Audio Clips")]
    public CustomAudioClip clip_UpgradeUnlock_First;
    public CustomAudioClip clip_UpgradeUnlock;
    public CustomAudioClip clip_Error;
    public CustomAudioClip clip_PlayBtn;
    public CustomAudioClip clip_NewHighScore;
    public CustomAudioClip clip_gameover;
    public CustomAudioClip clip_Shop_Swipe;
    public CustomAudioClip clip_New_Character;
    public CustomAudioClip clip_Flipped_Gameover;
    public CustomAudioClip clip_Fuel_Gameover;
    public CustomAudioClip clip_Flip;
    public CustomAudioClip clip_LevelComplete;
    public CustomAudioClip clip_PerfectLanding;
    public CustomAudioClip clip_HighScore;
    public CustomAudioClip clip_afterContinue;
    public CustomAudioClip clip_afterDoubleCoin;
    public CustomAudioClip clip_offlineBtn;
    public CustomAudioClip clip_Boost;
    public CustomAudioClip clip_OpneSfx;
    public CustomAudioClip clip_CloseSfx;
    public CustomAudioClip clip_ChallengeOpenSfx;
    public CustomAudioClip clip_ChallengeCloseSfx;
    public CustomAudioClip clip_ChallengeComplete;

    [Title("UI Itmes")]
    public Toggle musicToggle;
    public Toggle soundToggle;

    public static bool isSound = true;
    public static bool isMusic = true;

    /// <summary>
    /// Holds the background source's volume as set in the inspector, captured in Awake. MusicChange
    /// restores it when music is switched back on.
    /// </summary>
    public static float BackGroundVolume = 0f;
    private void Awake()
    {

        instance = this;
        BackGroundVolume = Background_AudioSource.volume;


        Read_Audio_Data();
        Set_UI_Items();
    }

    private void Start()
    {

    }

    public void PlayOneShot(CustomAudioClip clip)
    {

        if (clip == null)
        {
            Debug.LogWarning("clip not found");
            return;
        }

        effect_AudioSource.PlayOneShot(clip.audioClip, clip.volume);

    }

    public void PlayOneShot(CustomAudioClip clip, float volumeMultiplier)
    {

        if (clip == null)
        {
            Debug.LogWarning("clip not found");
            return;
        }

        // The multiplier scales the clip's own volume, so a clip at 0.8 with a multiplier of 0.5
        // plays at 0.4.
        effect_AudioSource.PlayOneShot(clip.audioClip, clip.volume * volumeMultiplier);

    }

    public void MuteAllClip()
    {
        // This sets the global listener volume, which affects every source. It does not change
        // isSound or isMusic and is not saved.
        AudioListener.volume = 0;
    }

    public void UnMuteAllClip()
    {
        AudioListener.volume = 1;
    }


    void Set_UI_Items()
    {
        if (soundToggle != null)
        {
            soundToggle.isOn = isSound;
        }

        if (musicToggle != null)
        {
            // The toggle is inverted, so saved music on leaves the toggle off.
            musicToggle.isOn = !isMusic;
        }
        SoundChange();
        MusicChange();
    }

    public void SoundChange()
    {
        // Disabling the sources stops playback altogether rather than setting volume to zero. With
        // no toggle in the scene the saved setting is applied.
        if (soundToggle != null)
            isSound = soundToggle.isOn;
        if (isSound)
        {
            effect_AudioSource.enabled = true;
            for (int i = 0; i < extra_SFX_AudioSource.Length; i++)
            {
                extra_SFX_AudioSource[i].enabled = true;
            }
        }
        else
        {

            effect_AudioSource.enabled = false;
            for (int i = 0; i < extra_SFX_AudioSource.Length; i++)
            {
                extra_SFX_AudioSource[i].enabled = false;
            }
        }
        Write_Audio_Data();
    }

    public void MusicChange()
    {
        // Same inversion as in Set_UI_Items: a toggle that is on means music off.
        if (musicToggle != null)
            isMusic = !musicToggle.isOn;
        if (isMusic)
        {
            Background_AudioSource.volume = BackGroundVolume;
        }
        else
        {
            // Music is muted by setting the volume to zero, so the background source keeps playing
            // silently.
            Background_AudioSource.volume = 0;
        }
        Write_Audio_Data();
    }


    private void Read_Audio_Data()
    {
        // Any saved value other than 1 reads as off.
        isMusic = (PlayerPrefs.GetInt("isMusic", 1) == 1) ? true : false;
        isSound = (PlayerPrefs.GetInt("isSound", 1) == 1) ? true : false;
    }

    private void Write_Audio_Data()
    {
        PlayerPrefs.SetInt("isMusic", isMusic == true ? 1 : 0);
        PlayerPrefs.SetInt("isSound", isSound == true ? 1 : 0);
    }

}
