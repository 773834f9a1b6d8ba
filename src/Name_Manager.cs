/*
 * Holds the player's display name and the name UI used in multiplayer. Awake loads a list of names
 * from a text asset line by line, restores the saved name from PlayerPrefs, passes it to
 * Car.instance.infoPlayer, and records the starting positions of the name input, the in-game name
 * and the mode selector. UpdateGUI, StartGame and ResetGame show or hide these elements according
 * to Game_Manager's mode. SetNameOffset moves them by character type, and Name_Ok_Click saves the
 * name.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

	public class Name_Manager : MonoBehaviour 
	{

		public static Name_Manager instance;
		public TextAsset txt_Global_Names;

		/// <summary>
		/// Filled by ReadFile with one entry per line of txt_Global_Names; being static, it is
		/// replaced by each Awake.
		/// </summary>
		public static List<String> global_Names;
	
	
	 	public RD_Events rd_nameWindow;
	
		public InputField nameInput;
		public GameObject ingame_playerName;
		public Text ingame_playerRank;
		
		public GameObject modeSelector;
		public GameObject btn_OK;

		private Color placeHolderColor;
		private Vector3 initialNameInputPos;
		private Vector3 initialingame_playerNamePos;
		private Vector3 initialmodeSelectorPos;

		public string playerName = string.Empty;
		public string DEFAULT_PLAYER_NAME = "PLAYER";
		
	    string tempText = string.Empty;

		void Awake ( )
		{

			instance = this;


			// The list must exist before ReadFile adds to it.
			global_Names = new List<string>();

			ReadFile ();
			Read_Name_Data ();


			nameInput.gameObject.SetActive (true);
			// Car.instance must already be set when this Awake runs.
			Car.instance.infoPlayer.player_Name =playerName;

			// The default name is kept out of the field so the placeholder shows instead.
			if (playerName != DEFAULT_PLAYER_NAME) 
			{
				nameInput.text = playerName;
			}

			placeHolderColor = nameInput.placeholder.color;
			Car.instance.infoPlayer.UpdateGUI ();


			// SetNameOffset adds to these starting positions, so repeated calls do not stack
			// offsets.
			initialNameInputPos = nameInput.transform.localPosition;
			initialingame_playerNamePos = ingame_playerName.transform.parent.localPosition;
			initialmodeSelectorPos = modeSelector.transform.localPosition;
		}


		public void SetNameOffset ( )
		{
		   // For rollers, hovers and persons, the input moves up 117 units, the mode selector up
		   // 106, and the in-game name is raised by 1.77. Other types restore the input and
		   // selector and raise the name by 1.25.
		   if (Characters_cls.instance.current_Ch_Item.char_type == Character_Item.CHARTYPE.ROLLER || Characters_cls.instance.current_Ch_Item.char_type == Character_Item.CHARTYPE.HOVER || Characters_cls.instance.current_Ch_Item.char_type == Character_Item.CHARTYPE.PERSON)
		   {
			   nameInput.transform.localPosition = initialNameInputPos +new Vector3 (0f,117f,0f);
			   ingame_playerName.transform.parent.localPosition = initialingame_playerNamePos + new Vector3(0f,1.77f,0f);
			   modeSelector.transform.localPosition = initialmodeSelectorPos +new Vector3 (0f,106f,0f);
		   }
		   else
		   {
			   nameInput.transform.localPosition = initialNameInputPos;
			   ingame_playerName.transform.parent.localPosition = initialingame_playerNamePos + new Vector3(0f,1.25f,0f);
			   modeSelector.transform.localPosition = initialmodeSelectorPos;
		   }
		}

		public void UpdateGUI ( )
		{
			if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER) 
			{

			
				nameInput.gameObject.SetActive (false);
				ingame_playerName.SetActive (false);
				ingame_playerRank.gameObject.SetActive (false);
			}
			else if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER) 
			{
				nameInput.gameObject.SetActive (true);
				ingame_playerName.SetActive (false);
				ingame_playerRank.gameObject.SetActive (true);
				// The rank label is shown but emptied in the lobby.
				ingame_playerRank.text =string.Empty;

			}
		}

		public void StartGame ( )
		{
			if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER) 
			{
				
				nameInput.gameObject.SetActive (false);
				ingame_playerName.SetActive (false);
			}
			else if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER) 
			{
				
				nameInput.gameObject.SetActive (false);

				// During a multiplayer run the input is hidden and the in-game name is shown;
				// ResetGame reverses this.
				ingame_playerName.SetActive (true);
				
			}
		}

		public void ResetGame ( )
		{
			if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.SINGLE_PLAYER) 
			{

				nameInput.gameObject.SetActive (false);
				ingame_playerName.SetActive (false);
			}
			else if (Game_Manager.instance.mode_game == Game_Manager._GAMEMODE.MULTI_PLAYER) 
			{

				nameInput.gameObject.SetActive (true);
				ingame_playerName.SetActive (false);
			}
		}
	
	    public void InputChange_Name( )
	    {
	      
	    }

		public void Name_Ok_Click ( )
		{
          
		  // Spaces are stripped only to test for emptiness: "   " becomes DEFAULT_PLAYER_NAME,
		  // while "A B" is stored with its space.
		  string  nameWithoutSpaces = nameInput.text.Replace(" ", string.Empty);
		  if (nameWithoutSpaces == string.Empty) 
		  {
			  playerName = DEFAULT_PLAYER_NAME;
		  }
		  else 
		  {
			  playerName = nameInput.text;
		  }

		  Write_Name_Data();
		  Car.instance.infoPlayer.player_Name =playerName;
		  Car.instance.infoPlayer.UpdateGUI();     
		  
		}


		void ReadFile ( )
		{
			StringReader reader = new StringReader (txt_Global_Names.text);
			
			string line;
			// Each line is added as it is, empty lines included.
			while((line = reader.ReadLine()) != null ) 
			{

				global_Names.Add(line);
			}

			Debug.Log("name count = "+ global_Names.Count);
		}


		void Read_Name_Data ( )
		{
			playerName = PlayerPrefs.GetString ("playerName", DEFAULT_PLAYER_NAME);
		}

		void Write_Name_Data ( )
		{
			PlayerPrefs.SetString ("playerName", playerName);
		}
	}
