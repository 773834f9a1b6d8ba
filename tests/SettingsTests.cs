/*
 * Checks that the sound and music toggles and the graphics-quality toggle take effect and survive
 * a restart. Restart keeps the same persistent folder, so saved PlayerPrefs carry over.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void Settings_SoundAndMusicTogglesAreSaved()
    {
        TestGame.Launch();
        Player.Run(1f);
        AudioManager audio = AudioManager.instance;
        // Flipping sound disables the effects source; flipping music sets the background volume to
        // 0.
        audio.soundToggle.isOn = !audio.soundToggle.isOn;
        audio.musicToggle.isOn = !audio.musicToggle.isOn;
        Assert.False(audio.effect_AudioSource.enabled);
        Assert.Equal(0f, audio.Background_AudioSource.volume);

        TestGame.Restart();
        audio = AudioManager.instance;
        Assert.False(audio.soundToggle.isOn);
        // The music toggle reads on while isMusic is saved as 0, so for music the on state means
        // muted. Turning it off brings the volume back to 1.
        Assert.True(audio.musicToggle.isOn);
        Assert.False(audio.effect_AudioSource.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("isSound", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("isMusic", 1));

        audio.musicToggle.isOn = false;
        Assert.Equal(1f, audio.Background_AudioSource.volume);

        // A scene that leaves the toggles unassigned applies the saved settings.
        audio.soundToggle = null;
        audio.musicToggle = null;
        // Awake is called directly because it is non-public. With both toggles null, it must apply
        // the saved values on its own.
        typeof(AudioManager).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(audio, null);
        Assert.False(audio.effect_AudioSource.enabled);
        Assert.Equal(1f, audio.Background_AudioSource.volume);
    }

    [Fact]
    public void Settings_QualityToggleSwitchesResolutionFromTheNativeSize()
    {
        TestGame.Launch();
        Custom_Resolution resolution = Custom_Resolution.instance;
        Assert.True(resolution.checkMark.activeSelf);

        // The first click switches to high quality at 1080 width; OK removes that popup.
        resolution.HD_Click();
        Assert.Equal("High Quality Graphics Activated", MNPopup.open[0].message);
        Assert.True(MNPopup.Press("OK"));
        Assert.False(resolution.checkMark.activeSelf);
        Assert.Equal(1080, Screen.width);

        // Three more clicks alternate the quality, and their popups pile up in order. open[2] is
        // the last one, low, at 720 by 1280.
        resolution.HD_Click();
        resolution.HD_Click();
        resolution.HD_Click();
        Assert.Equal("Low Quality Graphics Activated", MNPopup.open[2].message);
        Assert.Equal(720, Screen.width);
        Assert.Equal(1280, Screen.height);
        Assert.True(resolution.checkMark.activeSelf);

        // A reloaded scene measures from the native size, not the reduced one.
        SceneManager.LoadScene("GamePlay");
        Player.Run(0.1f);
        Assert.Equal(720, Screen.width);
        Custom_Resolution.instance.HD_Click();
        Assert.Equal(1080, Screen.width);
        TestGame.Restart();
        // After the restart the saved status is 1 and the check mark is off, and no popup appears
        // at startup.
        Assert.Equal(1, PlayerPrefs.GetInt("HD_Status", 0));
        Assert.False(Custom_Resolution.instance.checkMark.activeSelf);
        Assert.Empty(MNPopup.open);
    }
}
