/*
 * Keeps a persisted HD or SD graphics choice and sets the screen resolution to match. Awake
 * captures the native size, restores HD_Status from PlayerPrefs and shows the checkmark without
 * changing resolution. Only HD_Click flips the status, applies it, shows a popup and saves it.
 */
using UnityEngine;

public class Custom_Resolution : MonoBehaviour
{
	public static Custom_Resolution instance;
	static int ScreenWidth;
	static int ScreenHeight;
	/// <summary>
	/// Static, so the choice survives scene reloads; 1 is HD and 0 is SD, and on a first run
	/// ReadData falls back to 0.
	/// </summary>
	public static int HD_Status;
	public GameObject checkMark;
	public GameObject setting_Review_Btn;
	public GameObject setting_Resolution_Btn;
	private void Awake()
	{
		instance = this;

		RDGlobal.CustomActive(setting_Resolution_Btn, true);
		RDGlobal.CustomActive(setting_Review_Btn, false);
		// The native size is captured once, by the first load, as the baseline. SD divides it, and
		// HD restores it, so neither repeated toggles nor a scene reload shrink it twice.
		if (ScreenWidth == 0)
		{
			ScreenWidth = Screen.width;
			ScreenHeight = Screen.height;
		}
		ReadData();
		UpdateGUI(true);
	}
	public void UpdateResolution()
	{
		if (HD_Status == 1)// HD
		{
			Screen.SetResolution(ScreenWidth, ScreenHeight, true);
		}
		else
		if (HD_Status == 0 && XML_CONSTANTS.instance.VARIABLE.ANDROID_RESOLUTION_FACTOR != 1)// SD
		{
			// Example: native 1080x1920 with a factor of 1.5 sets 720x1280, and the int casts drop
			// any fraction; a factor of exactly 1 skips this branch.
			Screen.SetResolution((int)(ScreenWidth / XML_CONSTANTS.instance.VARIABLE.ANDROID_RESOLUTION_FACTOR), (int)(ScreenHeight / XML_CONSTANTS.instance.VARIABLE.ANDROID_RESOLUTION_FACTOR), true);
		}
	}
	public void UpdateGUI(bool isInit)
	{
		if (HD_Status == 1)
		{
			checkMark.SetActive(false);

			if (!isInit)
				new MNPopup(string.Empty, "High Quality Graphics Activated")
				.AddAction("OK", () => { })
				.AddDismissListener(() => { })
				.Show();
		}
		else
		if (HD_Status == 0)
		{
			// The checkmark marks SD: it is on for 0 and off for 1.
			checkMark.SetActive(true);
			if (!isInit)
				new MNPopup(string.Empty, "Low Quality Graphics Activated")
				.AddAction("OK", () => { })
				.AddDismissListener(() => { })
				.Show();
		}
	}
	/// <summary>
	/// Values other than 0 or 1 leave everything unchanged.
	/// </summary>
	public void HD_Click()
	{
		if (HD_Status == 0)
		{
			HD_Status = 1;
			UpdateResolution();
			UpdateGUI(false);
			WriteData();
		}
		else
		if (HD_Status == 1)
		{
			HD_Status = 0;
			UpdateResolution();
			UpdateGUI(false);
			WriteData();
		}
	}
	public void WriteData()
	{
		PlayerPrefs.SetInt("HD_Status", HD_Status);
	}
	public void ReadData()
	{
		HD_Status = PlayerPrefs.GetInt("HD_Status", HD_Status);
	}
}
