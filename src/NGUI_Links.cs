/*
 * Keeps session and gameplay counters in PlayerPrefs, decides when to offer a rating prompt, and
 * opens feedback mail, store and social links. Start reads the counters, counts a session and
 * saves, then calls GameOver so that loading the scene also counts as a gameplay. Each social link
 * tries the app link first and falls back to the web link if the app did not pause within 0.1
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUI_Links : MonoBehaviour {

	public static NGUI_Links instance;

	private bool isSesssionDone;
	/// <summary>
	/// Time.time when Awake ran; CheckForRating measures its 180 seconds from here.
	/// </summary>
	private float LEVEL_LOAD_TIME = 0f;

	public static int  global_Session_Count;

	public static int  global_gameplay_Count;
	/// <summary>
	/// Never saved, so it counts gameplays only within the running process.
	/// </summary>
	public static int  local_gameplay_Count;

	bool leftApp = false;
	
	void  Awake ( )
	{
		LEVEL_LOAD_TIME = Time.time;
		instance = this;
		

	}
	void  Start ( )
	{
		Read_Achievement_Data();

		global_Session_Count++;

		Write_Achievement_Data();

		GameOver();
	}

	public void CheckForRating ( )
	{
		// Needs at least two stored gameplays and more than three minutes since Awake, and fires
		// once per instance. Resetting the count to -2 means four more GameOver calls are needed
		// before the next prompt.
		if(global_gameplay_Count >=2 && (Time.time -  LEVEL_LOAD_TIME) >180f)
		{
		if(!isSesssionDone)
		{
			Show_Native_Rating();
			global_gameplay_Count = -2;
			Write_Achievement_Data();
			isSesssionDone = true;
		}

		}
	}

	public static void  Read_Achievement_Data ( )
	{
		global_Session_Count = PlayerPrefs.GetInt ("global_Session_Count", 0);

        
		global_gameplay_Count = PlayerPrefs.GetInt ("global_gameplay_Count", 0);

	   
	}
	public void SendFeedBackMail ( )
	{
		string subject = MyEscapeURL("Flip Rush FeedBack");
		string body = MyEscapeURL("");
		
		string email = "support@studio.example";
		
		
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}
	
	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}



	public void GameOver ( )
	{
		
		
		global_gameplay_Count++;
		
		
		local_gameplay_Count ++;

		Write_Achievement_Data();
	}
	
	public void Show_Native_Rating ( )
	{
	}


	public static void  Write_Achievement_Data ( )
	{

		PlayerPrefs.SetInt ("global_Session_Count",global_Session_Count);


		PlayerPrefs.SetInt ("global_gameplay_Count",global_gameplay_Count);
		
	}

   
	public void NonGamePlay_Setting_website_Click ( )
	{
        Application.OpenURL (Custom_ID.ios_StoreLink);
	}

	
	IEnumerator OpenFacebookPage() 
{
		Application.OpenURL (Custom_ID.android_FacebookLink);


		// If the app link sent the app to the background during this wait, OnApplicationPause has
		// set leftApp; otherwise the web link is opened.
		yield return new WaitForSeconds (0.1f);

		if (leftApp) 
		{
			leftApp = false;
		} 
		else 
		{
			Application.OpenURL (Custom_ID.pc_FacebookLink);

		}

}
	

	public void NonGamePlay_Setting_facebookLike_Click ( )
	{
		// Cleared first so a pause from an earlier tap does not suppress the fallback; stopping by
		// name keeps only one attempt running.
		leftApp = false;
		StopCoroutine ("OpenFacebookPage");
		StartCoroutine ("OpenFacebookPage");
	}

   
	IEnumerator OpenTwitterPage() 
{

		Application.OpenURL (Custom_ID.android_TwitterLink);

		yield return new WaitForSeconds (0.1f);
		

		if (leftApp) 
		{
			leftApp = false;
		} 
		else 
		{
			Application.OpenURL (Custom_ID.pc_TwitterLink);

		}

}

	public void NonGamePlay_Setting_Twitter_Click ( )
	{
		leftApp = false;
		StopCoroutine ("OpenTwitterPage");
		StartCoroutine ("OpenTwitterPage");
	}


	IEnumerator OpenInstagramPage() 
{
		Application.OpenURL (Custom_ID.android_InstaLink);

		yield return new WaitForSeconds (0.1f);

		if (leftApp) 
		{
			leftApp = false;
		} 
		else 
		{
			Application.OpenURL (Custom_ID.pc_InstaLink);

		}

}
	
	public void NonGamePlay_Setting_Instagram_Click ( )
	{
		leftApp = false;
		StopCoroutine ("OpenInstagramPage");
		StartCoroutine ("OpenInstagramPage");
	}

    public void NonGamePlay_MainMenu_info_Rate_Click ( )
	{
		Application.OpenURL (Custom_ID.android_RatingLink);
	}


    void OnApplicationPause(bool status) 
   {
       // Set on every pause callback, whatever status is.
       leftApp = true;
   }
}
