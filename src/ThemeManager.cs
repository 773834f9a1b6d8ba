using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The level themes; the current theme's colour is the camera background and, through
/// BuildingGenerator.SetFog, the fog.
/// </summary>
public class ThemeManager : MonoBehaviour
{
    [Serializable]
    public class THEME
    {
        public Color fogColor;
    }

    public static ThemeManager instance;
    public static int currentThemeIndex;

    public THEME[] themes;

    public float changeDuration = 1f;

    Tween backgroundTween;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Makes theme index current. The initial call sets the background at once, later ones tween
    /// it. isModeChange tells a mode change from a level change; both apply the theme alike.
    /// </summary>
    public void ChangeTheme(bool isInitial, bool isModeChange, int index)
    {
        currentThemeIndex = index;

        Camera cam = Doozy_Manager.instance.cameras.mainCam;
        Color from = cam.backgroundColor;
        Color to = themes[index].fogColor;

        if (backgroundTween != null)
        {
            backgroundTween.Kill();
        }

        if (isInitial)
        {
            cam.backgroundColor = to;
        }
        else
        {
            backgroundTween = DOTween.To(x => cam.backgroundColor = Color.Lerp(from, to, x), 0f, 1f, changeDuration);
        }
    }

    /// <summary>
    /// Applies the current theme again, at once.
    /// </summary>
    public void ChangeMode()
    {
        ChangeTheme(true, true, currentThemeIndex);
    }
}
