/*
 * Plays a simulated loading bar on Awake. Unless the mode is GLOBAL or MOBILE, the window shows
 * and a tween fills it from a random 2–10% start to 100% over 2.5 seconds, then hides it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Custom_ScreenLoader : MonoBehaviour
{
    #region PUBLIC VARIABLES
    public static Custom_ScreenLoader instance;
	public GameObject loadingWindow;
    public Image img_Loading;
    public TextMeshProUGUI lbl_Percentage;
    public DISABLE_MODE _DISABLE_MODE;
    public enum DISABLE_MODE
    {
        NONE, EDITOR, MOBILE, GLOBAL
    }
    #endregion

    private void Awake()
    {
        instance = this;
        if (_DISABLE_MODE == DISABLE_MODE.GLOBAL || _DISABLE_MODE == DISABLE_MODE.MOBILE) 
        { 
            loadingWindow.SetActive(false);
        }
        else
        {
			loadingWindow.SetActive(true);
		}

        if (loadingWindow.activeSelf)
        {
            float sliderAmount = UnityEngine.Random.Range(0.02f, 0.1f);
            DOTween.To(x => sliderAmount = x, sliderAmount, 1, 2.5f).SetEase(Ease.InSine).OnUpdate(() =>
            {
                img_Loading.fillAmount = sliderAmount;
                // Example: 0.5 shows "50%"; the start of at least 0.02 keeps the "##" format from
                // printing no digits.
                lbl_Percentage.text = (sliderAmount * 100).ToString("##") + "%";
            }).OnComplete(() =>
            {
                loadingWindow.SetActive(false);
            });
        }
    }
}
