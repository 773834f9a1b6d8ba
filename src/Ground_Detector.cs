/*
 * Tracks whether a car touches the ground. Each detector sits at the front or back of a car. While
 * its trigger overlaps a collider tagged "Base", it marks its end of the car as touching and the
 * car as grounded. On leaving such a collider it clears only its own end's flag, and the car stops
 * counting as grounded only once both ends report no contact. The player car gets the flags when
 * assigned; otherwise the AI car does.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ground_Detector : MonoBehaviour
{
    public enum DETECTOR_LOCATION
	{
        FRONT,
        BACK
	}
    /// <summary>
    /// Picks which of the car's two contact flags this detector owns; a front and a back detector
    /// on one car share that car's grounded state.
    /// </summary>
    public DETECTOR_LOCATION _detector_Location;
    public Car player_car;
    public Car_AI Ai_car;

    private bool isPlayerCar;

    private void Awake()
	{
        if (player_car == null)
		{
            isPlayerCar = false;
		}
	}

    /// <summary>
    /// Runs every physics step while overlapping, so leaving one Base collider while still inside
    /// another is put right on the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
	{
        if (other.gameObject.CompareTag("Base"))
		{
            if (player_car)
			{
                if (_detector_Location == DETECTOR_LOCATION.FRONT)
				{
                    player_car.gDetector_isFront = true;
				}
                if (_detector_Location == DETECTOR_LOCATION.BACK)
                {
                    player_car.gDetector_isBack = true;
                }
                player_car.isGrounded = true;
            }
            else
			{
                if (_detector_Location == DETECTOR_LOCATION.FRONT)
                {
                    Ai_car.gDetector_isFront = true;
                }
                if (_detector_Location == DETECTOR_LOCATION.BACK)
                {
                    Ai_car.gDetector_isBack = true;
                }
                Ai_car.isGrounded = true;
            }
        }
	}

    private void OnTriggerExit2D(Collider2D other)
	{
        if (other.gameObject.CompareTag("Base"))
        {
            if (player_car)
            {
                if (_detector_Location == DETECTOR_LOCATION.FRONT)
                {
                    player_car.gDetector_isFront = false;
                }
                if (_detector_Location == DETECTOR_LOCATION.BACK)
                {
                    player_car.gDetector_isBack = false;
                }
                // Grounded turns false only when neither end touches: if the front is still down,
                // a back exit leaves the car grounded.
                if (!player_car.gDetector_isFront && !player_car.gDetector_isBack)
				{
                    player_car.isGrounded = false;
				}
                
            }
            else
            {
                if (_detector_Location == DETECTOR_LOCATION.FRONT)
                {
                    Ai_car.gDetector_isFront = false;
                }
                if (_detector_Location == DETECTOR_LOCATION.BACK)
                {
                    Ai_car.gDetector_isBack = false;
                }
                if (!Ai_car.gDetector_isFront && !Ai_car.gDetector_isBack)
                {
                    Ai_car.isGrounded = false;
                }
            }
        }
    }
}
