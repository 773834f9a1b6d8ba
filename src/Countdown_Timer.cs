/*
 * Runs the pre-race countdown before Car.StartGame. The multiplayer path shows connecting and
 * searching messages with slightly randomised waits, reveals the AI vehicles, then counts 3, 2, 1,
 * GO. The single-player path skips the status messages; the instant variant starts the car with no
 * window or count. The raycaster is switched on when a timer starts and off as soon as the
 * coroutine begins. animationSpeed multiplies every wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class Countdown_Timer : MonoBehaviour
{

    public static Countdown_Timer instance;


    public RD_Events rd_Counter_Window;     //Assigned in editor
    
    public AudioSource counterAudioSource;      // Assigned in editor
    public GameObject gob_MathchMaking;                 // Assigned in editor

    public GameObject gob_loadingIndicator;                 // Assigned in editor

    public TextMeshProUGUI lbl_statusMessage;        // Assigned in editor
    public TextMeshProUGUI lbl_counter;        // Assigned in editor

    public DOTweenAnimation dt_lbl_Counter;        // Assigned in editor

    /// <summary>
    /// GraphicRaycaster on the counter window, fetched in Awake.
    /// </summary>
    GraphicRaycaster caster;
    /// <summary>
    /// Multiplies each wait. At 2, each count step lasts 1.16 s instead of 0.58 s.
    /// </summary>
    public float animationSpeed = 1;
    #region "BuildIn Function"
    private void Awake()
    {
        instance = this;
        caster = rd_Counter_Window.GetComponent<GraphicRaycaster>();
        // Replaces any inspector value with the DOTweenAnimation found on lbl_counter.
        dt_lbl_Counter = lbl_counter.GetComponent<DOTweenAnimation>();
    }
    #endregion
    #region "Custom Function"
    public void StartInitial_Timer()
    {
        caster.enabled = true;
        Name_Manager.instance.StartGame();
        rd_Counter_Window.gameObject.SetActive(true);
        StartCoroutine(Initial_CountDown());

    }
    /// <summary>
    /// With isInstant, the counter window is never opened.
    /// </summary>
    public void StartInitial_Timer_SinglePlayer(bool isInstant)
    {
        caster.enabled = true;
        Name_Manager.instance.StartGame();

        if (isInstant)
        {
            StartCoroutine(Initial_CountDown_SinglePlayer_Instant());
        }
        else
        {
            rd_Counter_Window.gameObject.SetActive(true);
            StartCoroutine(Initial_CountDown_SinglePlayer());
        }
    }
    #endregion

    #region "IEnumerator"
    IEnumerator Initial_CountDown_SinglePlayer()
    {
        gob_MathchMaking.SetActive(false);
        gob_loadingIndicator.SetActive(false);

        lbl_counter.color = Color.white;
        lbl_counter.text = string.Empty;
        caster.enabled = false;
        counterAudioSource.Play();

        lbl_statusMessage.text = string.Empty;
        lbl_counter.text = "3";
        dt_lbl_Counter.DORestart(false);
        // Each DORestart replays the label animation from its start for the new digit.
        yield return new WaitForSeconds(0.58f*animationSpeed);

        lbl_counter.text = "2";
        dt_lbl_Counter.DORestart(false);
        yield return new WaitForSeconds(0.58f * animationSpeed);

        
        lbl_counter.text = "1";
        dt_lbl_Counter.DORestart(false);
        yield return new WaitForSeconds(0.58f * animationSpeed);

        lbl_counter.color = RDGlobal.HexToColor("00ECFF");
        lbl_counter.text = "GO!";
        dt_lbl_Counter.DORestart(false);
        // The race starts on GO; the window stays up 0.5 s longer before closing.
        Car.instance.StartGame();
        yield return new WaitForSeconds(0.5f*animationSpeed);
        rd_Counter_Window.CustomDisable();
        yield return 0;
    }

    IEnumerator Initial_CountDown_SinglePlayer_Instant()
    {
        gob_MathchMaking.SetActive(false);
        gob_loadingIndicator.SetActive(false);

        Car.instance.StartGame();
        caster.enabled = false;
        lbl_counter.color = Color.white;
        lbl_counter.text = string.Empty;
        yield return 0;
    }


    IEnumerator Initial_CountDown()
    {
        gob_MathchMaking.SetActive(true);
        gob_loadingIndicator.SetActive(true);

        lbl_counter.color = Color.white;
        lbl_counter.text = string.Empty;
        caster.enabled = false;

        lbl_statusMessage.text = "Connecting...";
        // Random.Range(1f, 1.05f) stretches the wait by up to 5%: at speed 1, between 0.75 and
        // 0.7875 s.
        yield return new WaitForSeconds(0.75f * animationSpeed*Random.Range(1f,1.05f));

        lbl_statusMessage.text = "Searching...";
        // AI vehicles appear while "Searching..." is shown. At speed 1, GO arrives about 5.24 to
        // 5.38 s after the coroutine starts.
        AI_Manager.instance.Show_AI_Vehicles();
        yield return new WaitForSeconds(2f * animationSpeed * Random.Range(1f, 1.05f));

        //-----Final--------
        lbl_statusMessage.text = "Players Found!";
        yield return new WaitForSeconds(0.75f * animationSpeed);
        gob_MathchMaking.SetActive(false);
        gob_loadingIndicator.SetActive(false);

        counterAudioSource.Play();

        lbl_statusMessage.text = string.Empty;
        lbl_counter.text = "3";
        dt_lbl_Counter.DORestart(false);
        yield return new WaitForSeconds(0.58f * animationSpeed);

        lbl_counter.text = "2";
        dt_lbl_Counter.DORestart(false);
        yield return new WaitForSeconds(0.58f * animationSpeed);


        lbl_counter.text = "1";
        dt_lbl_Counter.DORestart(false);
        yield return new WaitForSeconds(0.58f * animationSpeed);

        lbl_counter.color = RDGlobal.HexToColor("00ECFF");
        lbl_counter.text = "GO!";
        dt_lbl_Counter.DORestart(false);
        Car.instance.StartGame();
        yield return new WaitForSeconds(0.5f * animationSpeed);
        rd_Counter_Window.CustomDisable();
        yield return 0;
    }
    #endregion
}
