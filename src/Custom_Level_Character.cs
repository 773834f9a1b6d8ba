/*
 * Publishes the most recently awakened instance through a static field for other scripts.
 */
using DG.Tweening;
using UnityEngine;

public class Custom_Level_Character : MonoBehaviour
{
	public static Custom_Level_Character instance;
	private void Awake()
    {
		instance = this;
    }

    public void Notification_Click()
    {
	    
    }
}
