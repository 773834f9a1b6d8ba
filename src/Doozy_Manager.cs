/*
 * Holds scene UI references in serializable groups that other code reaches through the static
 * instance. It also records touch-detector state, relays detector clicks to a static callback, and
 * runs screen flash and fade tweens on the alpha of _fade.fadeSpr.
 */
using UnityEngine;
using DG.Tweening;
using DoozyUI;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine.UI;
using DG.Tweening.Core;
using System;

public class Doozy_Manager : MonoBehaviour 
{
	/// <summary>
	/// Awake overwrites this unconditionally, so the last instance to wake wins.
	/// </summary>
	public static  Doozy_Manager instance;

	[System.Serializable]
	public class MAINMENU
	{
		//score
		public TextMeshProUGUI lbl_score;

		//bestscore
		public TextMeshProUGUI lbl_bestscore;

		//coincount
		public TextMeshProUGUI lbl_coinCount;

		//coins of character screen
		public TextMeshProUGUI lbl_coinCount_Ch_Sreen;

		//coins of shop screen
		public TextMeshProUGUI lbl_coinCount_shop_Sreen;

		//fuelcount
		public TextMeshProUGUI lbl_fuelAmount;

		public TextMeshProUGUI lbl_currentLevel;
		public TextMeshProUGUI lbl_destLevel;
		public Image progress_fuel;
		public Image progress_energy;
		public Image progress_level;
		public RD_Events rd_LevelComplete;
		public TextMeshProUGUI lbl_levelComplete;
		public RD_Events rd_Lowfuel;
		public RD_Events rd_UpgradeTutorial;
	}
	public MAINMENU mainMenu;

	[System.Serializable]
	public class SETTINGS
	{
		public Transform btn_Feedback;
	}
	public SETTINGS settings;

	[System.Serializable]
	public class SHOP{
		public Button btn_RemoveAD;
		public CanvasGroup btn_RemoveAD_CGroup;

		public Button btn_Holiday;
		public CanvasGroup btn_Holiday_CGroup;
		public DOTweenAnimation btn_Holiday_Hat_DT;
		public GameObject btn_Holiday_Shine_Particle;

		public Button btn_Starter;
		public CanvasGroup btn_Starter_CGroup;

		public Button btn_Nice;
		public CanvasGroup btn_Nice_CGroup;

		public Button btn_Mega;
		public CanvasGroup btn_Mega_CGroup;

		public Button btn_Epic;
		public CanvasGroup btn_Epic_CGroup;
		public DOTweenAnimation btn_Epic_Hat_DT;
		public GameObject btn_Epic_Shine_Particle;

		public RD_Events bundle_Window;
		public RD_Events coin_Window;

	}
	public SHOP shop;

	[System.Serializable]
	public class DG_ANIMATIONS
	{
		public DOTweenAnimation mainCam_Shake;
		public DOTweenAnimation fuel_Alpha;
		public DOTweenAnimation flipBonus_Alpha;
		public DOTweenAnimation flipBonus_Move;
		public DOTweenAnimation perfectBonus_Alpha;
		public DOTweenAnimation perfectBonus_Move;
	}
	public DG_ANIMATIONS DG_Animation;

	[System.Serializable]
	public class COINBEZIER
	{
		public Coin_Beizer shopScreenBezier;
		public Coin_Beizer inappPopupBezier;
	}
	public COINBEZIER _coinBeziers;

	[System.Serializable]
	public class HUD_NOTIFICATION
	{
		public TextMeshProUGUI lbl_Coin_amount;
	}
	public HUD_NOTIFICATION HUD_notification;

	[System.Serializable]
	public class FADE
	{
		public Image fadeSpr;
	}
	public FADE _fade;

	[System.Serializable]
	public class CAMERA
	{
		public Camera mainCam;
	}

	public CAMERA cameras;

	[System.Serializable]
	public class EFFECTS
	{
		public ParticleSystem gift_Par;
	}
	public EFFECTS effects;

	[FoldoutGroup ("Triggers")]
	public UIButton startGameTrigger, gameOverTrigger;

	[FoldoutGroup ("Triggers")]
	public UIButton touch_Detector;

	/// <summary>
	/// Holds the last value passed to OnTouchDetect; nothing in this class resets it.
	/// </summary>
	public static bool isTouchDetectPressed;

	public delegate void _OnTouchDetectClicked();
	/// <summary>
	/// Static delegate that outside code subscribes to; TouchDetectClicked fires it.
	/// </summary>
	public static _OnTouchDetectClicked onTouchDetectClicked;


	void Awake(){

		instance = this;
	}

	public void OnTouchDetect(bool State){

		isTouchDetectPressed = State;
	}

	public void TouchDetectClicked(){
	

		// The null check skips the call when nothing has subscribed.
		if (Doozy_Manager.onTouchDetectClicked != null) {
		
			Doozy_Manager.onTouchDetectClicked.Invoke ();
		}
	}

	/// <summary>
	/// Sets the colour at the given alpha immediately, then fades it linearly to 0; for example
	/// alpha 0.8 and duration 0.5 go from 0.8 to 0 in half a second.
	/// </summary>
	public void DoFlash(Color col, float duration, float alpha)
	{
		_fade.fadeSpr.color = new Color (col.r, col.g, col.b, alpha);

		DOTween.ToAlpha (() => _fade.fadeSpr.color, x => _fade.fadeSpr.color = x, 0f, duration).SetEase (Ease.Linear);
	}

	/// <summary>
	/// The sprite holds the full alpha through the delay, so the visible time is initialDealy +
	/// duration.
	/// </summary>
	public void DoFlash(Color col, float duration, float alpha,float initialDealy)
	{
		_fade.fadeSpr.color = new Color (col.r, col.g, col.b, alpha);

		DOTween.ToAlpha (() => _fade.fadeSpr.color, x => _fade.fadeSpr.color = x, 0f, duration).SetDelay (initialDealy).SetEase (Ease.Linear);
	}

	/// <summary>
	/// Fades from transparent to opaque, then after a 0.25 s delay back to 0 with the default ease;
	/// duration 1 gives 1 + 0.25 + 1 = 2.25 s in all.
	/// </summary>
	public void DoFade(Color col, float duration)
	{
		_fade.fadeSpr.color = new Color (col.r, col.g, col.b, 0f);

		DOTween.ToAlpha (() => _fade.fadeSpr.color, x => _fade.fadeSpr.color = x, 1f, duration).SetEase (Ease.Linear)
			.OnComplete (()=> {DOTween.ToAlpha (() => _fade.fadeSpr.color, x => _fade.fadeSpr.color = x, 0f, duration).SetDelay(.25f);});
	}
}
