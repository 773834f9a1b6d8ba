/*
 * Holds shared static game state and the ADMethod setting: a coroutine downloads a settings file,
 * saves it locally, parses ADMethod from it and stores it in PlayerPrefs, which
 * Read_Achievement_Data reads back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;


public class GameData : MonoBehaviour 
{

    public enum CurrentiOSDevice { iphone7, iphone6, iphone5S, iphone5, iphone4, ipad, ipadRatina }
    public static bool isinitStarted = false;
    public static bool isStarted = false;
    WWW www;
    public static bool isReadytoplay = true;
    string path;

    public static int ADMethod = 1;

    public static CurrentiOSDevice currentiOSDevice;
    public enum CurrentScreen{MainMenu,Setting,GamePlay,Helps,Character}
    public static CurrentScreen currentScreen;
	
	void Awake()
	{
	}


	void Start () 
	{
	}

	IEnumerator LoadSetting()
	{

        www = new WWW(Custom_ID.SettingPath_Android);
		yield return www;
		// On a download error the coroutine stops, leaving ADMethod and PlayerPrefs unchanged.
		if (!string.IsNullOrEmpty(www.error))
			yield break;
		path = System.IO.Path.Combine(Application.persistentDataPath, "Settings.txt");
		File.WriteAllBytes(path, www.bytes);

        StreamReader reader = new StreamReader(path);
        while(!reader.EndOfStream)
		{
		var line = reader.ReadLine();
		if(line=="ADMethod")
		{
            // The line after "ADMethod" is skipped and the following one is parsed, so a
            // non-integer there makes int.Parse throw.
            reader.ReadLine();
			ADMethod = int.Parse(reader.ReadLine());
		}
		}
		reader.Close();

		Write_Achievement_Data();

		Write_Achievement_Data ();

		yield return 0;

	}


	public static void Read_Achievement_Data()
	{
		// The current ADMethod is the default, so a missing key leaves it unchanged.
		ADMethod = PlayerPrefs.GetInt("ADMethod",ADMethod);
    }

	public static void Write_Achievement_Data()
	{
		PlayerPrefs.SetInt ("ADMethod", ADMethod);
	}
}
