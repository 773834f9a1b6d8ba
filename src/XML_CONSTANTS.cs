/*
 * Holds game tuning constants in one serializable object and picks their source: the values set in
 * the scene, a cached XML copy in persistent storage, or an XML file downloaded from a server.
 * Awake sets the singleton, builds the file paths, and starts the download when the server is
 * enabled. Start then either loads the cache or keeps the scene values, and applies them. Applying
 * sets time scale and fixed step, shows or hides the feedback button, recomputes the upgrade-based
 * local factors, and then raises on_XML_Loaded. A successful download replaces the cache and
 * applies again.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;
using Doozy.Engine.UI;
using TMPro;
using UnityEngine.UI.Extensions;
using System.Collections;


public class XML_CONSTANTS : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so with several instances the last one to wake is kept.
    /// </summary>
    public static XML_CONSTANTS instance;
    public DISABLE_MODE _DISABLE_MODE = DISABLE_MODE.NONE;
    /// <summary>
    /// Reset to false in Awake whatever the inspector says; when true, XmlUpdate returns at once
    /// and neither the download nor the cache load runs.
    /// </summary>
    public bool isWriteEnabled = false;
    private string serverpath;
    [ReadOnly]
    public bool isServerEnabled;
    private void Awake()
    {
        instance = this;
        isWriteEnabled = false;

        // MOBILE and GLOBAL force the server off; NONE and EDITOR keep the inspector's
        // isServerEnabled.
        if (_DISABLE_MODE == DISABLE_MODE.MOBILE || _DISABLE_MODE == DISABLE_MODE.GLOBAL)
        {
            isServerEnabled = false;
        }

        // All paths derive from projectname plus a fixed suffix, and they must exist before Start
        // reads persistantPath.
        filename = projectname + "_XML_CONSTANTS_Android.xml";
        exportPath = Application.dataPath + "//XML//Export//" + filename;
        localSavePath = Application.dataPath + "//XML//" + filename;
        persistantPath = Path.Combine(Application.persistentDataPath, filename);

        serverpath = dmain + filename;
        if (isServerEnabled && !isWriteEnabled)
        {
            StartCoroutine("LoadXML_Setting");
        }
    }


    /// <summary>
    /// Being static, it keeps its value across scene reloads in one run; isAppUpdated overwrites it
    /// from PlayerPrefs.
    /// </summary>
    public static int lastCheckedVerion = 1;
    public int currentVersion = 1;



    /// <summary>
    /// On a mismatch it adopts currentVersion in memory only. Example: saved 1 and current 2
    /// returns true, so Start ignores the cache.
    /// </summary>
    private bool isAppUpdated()
    {
        lastCheckedVerion = PlayerPrefs.GetInt("lastCheckedVerion", lastCheckedVerion);

        if (lastCheckedVerion != currentVersion)
        {
            Debug.Log("App is updated");
            lastCheckedVerion = currentVersion;

            return true;
        }
        return false;
    }

    private void Start()
    {
        Debug.Log(persistantPath);

        // && short-circuits, so isAppUpdated runs only when the cache file exists and the server
        // is on; otherwise the scene values are applied.
        if (File.Exists(persistantPath) && isServerEnabled && !isAppUpdated() && !isWriteEnabled)
        {
            try
            {
                VARIABLE = XMLOp.Deserialize<CONSTATNS>(persistantPath);
                XmlUpdate();
            }
            catch (Exception)
            {

                Update_Local_Variables();
                // XmlUpdate runs 0.02 s later through Invoke, unlike the direct call on the cache
                // path.
                Invoke("XmlUpdate", 0.02f);
            }

        }
        else
        {
            Update_Local_Variables();
            Invoke("XmlUpdate", 0.02f);
        }
    }

    public delegate void ON_XML_LOADED();

    /// <summary>
    /// Static callback, raised after each apply once it is checked for null.
    /// </summary>
    public static ON_XML_LOADED on_XML_Loaded;

    [System.Serializable]
    public class CONSTATNS
    {
        [TitleAttribute("ADVERSTISE NUMBERS", "", TitleAlignments.Centered, true, true)]
        public bool BANNER_ENABLED;
        public int FREQUENCY_TYPE;
        [TitleAttribute("UI Settings", "", TitleAlignments.Centered, true, true)]
        public int FEEDBACK_BUTTON_STATUS;
        [TitleAttribute("UPGRADES", "", TitleAlignments.Centered, true, true)]
        public UPGRADES[] upgrades;
        [System.Serializable]
        public class UPGRADES
        {
            [TitleAttribute("Item", null, TitleAlignments.Left, true, true)]
            public int ITEM_ID;
            [XmlIgnore]
            public string Name;
            public float STARTING_COST;
            public float PRICE_MULTIPLIER;
            public float PRICE_POWER_FACTOR;
        }

        [TitleAttribute("CHARACTERS", "", TitleAlignments.Centered, true, true)]
        public CHARACTERS[] characters;

        [System.Serializable]
        public class CHARACTERS
        {
            [TitleAttribute("Character", null, TitleAlignments.Left, true, true)]
            public int ID;
            public Character_Item.UNLOCKTYPE TYPE;
            public int VIDEO_R;
            public float COIN_R;
            public int LEVEL_R;
        }


        [TitleAttribute("LEVEL NUMBERS", "", TitleAlignments.Centered, true, true)]
        public float LEVEL_BASE = 100;
        public float LEVEL_MULTIPLIER = 0.07f;
        public float LEVEL_POWER_FACTOR = 1.3f;


        [TitleAttribute("FUEL NUMBERS", "", TitleAlignments.Centered, true, true)]
        public float FUEL_BASE = 100;
        public float FUEL_MULTIPLIER = 1;
        public float FUEL_POWER_FACTOR = 1.3f;
        public float FUEL_DECREASE_FACTOR = 1f;
        [ReadOnly]
        [XmlIgnore]
        public float local_fuel_Capacity = 1;


        [TitleAttribute("SPEED NUMBERS", "", TitleAlignments.Centered, true, true)]
        public float SPEED_BASE = 1;
        public float SPEED_MULTIPLIER = 1;
        public float SPEED_POWER_FACTOR = 1f;
        public float SPEED_FLIP_SPEED = 17.6f;
        public float SPEED_LIMIT_VELOCITY = 95;
        public float PERFECT_CHECKTIME = 1;

        [ReadOnly]
        [XmlIgnore]
        public float local_speed_factor = 1;

        [TitleAttribute("COIN NUMBERS", "", TitleAlignments.Centered, true, true)]
        public float COIN_BASE = 1;
        public float COIN_MULTIPLIER = 1;
        public float COIN_POWER_FACTOR = 1;
        [ReadOnly]
        [XmlIgnore]
        public float local_coin_factor = 1;

        [TitleAttribute("OFFLINE NUMBERS", "", TitleAlignments.Centered, true, true)]
        public float OFFLINE_FACTOR = 10;
        [ReadOnly]
        [XmlIgnore]
        public float local_offline_factor = 1;



        [TitleAttribute("CAR RIGIDBODY", "", TitleAlignments.Centered, true, true)]
        public float GRAVITY_SCALE = 6.7f;
        public float LINEAR_DRAG = 0.3f;
        public float ANGULAR_DRAG = 2;
        public float ZERO_ANGULAR_TIME = 0.8f;




        [TitleAttribute("GAME NUMBERS", "", TitleAlignments.Centered, true, true)]
        public float FLIP_WINDOW_TIME = 0.7f;
        public float CONTINUE_PERCENTAGE = 0.4f;
        public int CONTINUE_FREQUENCY = 1;
        public bool COIN_BEIZER_ENABLED = true;




        [TitleAttribute("GRAPHICS SETTING", "", TitleAlignments.Centered, true, true)]
        public float ANDROID_RESOLUTION_FACTOR = 1;
        public float IOS_RESOLUTION_FACTOR = 1f;



        [TitleAttribute("PHYSTICS SETTINGS", "", TitleAlignments.Centered, true, true)]
        public float TIMESTEP = 0.011f;
        public float TIMESCALE = 1.1f;
        public int FREQUENCY_NUMBER = 2;
        public float FREQUENCY_DURATION = 60;

    }

    public enum DISABLE_MODE { NONE, EDITOR, MOBILE, GLOBAL };

    private string projectname = "carRushDemo";
    private string filename = string.Empty;

    private string exportPath = string.Empty;

    private string persistantPath = string.Empty;

    private string localSavePath = string.Empty;

    private string dmain = "http://game-config.example/GameManager/XmlResponse/";

    public CONSTATNS VARIABLE;

    /// <summary>
    /// Unlike XmlUpdate, it refreshes the resolution first and ignores isWriteEnabled.
    /// </summary>
    public void OnRemoteConfigUpdate()
    {
        Custom_Resolution.instance.UpdateResolution();
        UpdateData();
        Update_Local_Variables();
        if (on_XML_Loaded != null)
        {
            on_XML_Loaded();
        }
    }
    /// <summary>
    /// Listeners are notified last, so they see the new engine settings and recomputed local
    /// factors.
    /// </summary>
    private void XmlUpdate()
    {
        if (isWriteEnabled)
        {
            return;
        }

        UpdateData();

        Update_Local_Variables();
        if (on_XML_Loaded != null)
        {
            on_XML_Loaded();
        }
    }

    public void UpdateData()
    {
        // fixedDeltaTime counts scaled time, so real physics steps last TIMESTEP / TIMESCALE, for
        // example 0.011 / 1.1 = 0.01 s.
        Time.timeScale = VARIABLE.TIMESCALE;
        Time.fixedDeltaTime = VARIABLE.TIMESTEP;


        // Hidden first, then shown only when the status is exactly 1.
        Doozy_Manager.instance.settings.btn_Feedback.gameObject.SetActive(false);
        if (VARIABLE.FEEDBACK_BUTTON_STATUS == 1)
        {
            Doozy_Manager.instance.settings.btn_Feedback.gameObject.SetActive(true);
        }
    }

    private WWW www;




    public void Update_Local_Variables()
    {
        // Inventory slots 0, 1 and 2 feed fuel, speed and coin; level 1 gives 1, and level 3 with
        // a multiplier of 0.5 gives 1 + 2 × 0.5 = 2.
        VARIABLE.local_fuel_Capacity = 1 + (Inventory_Manager.instance.INVENTORY_ITMES[0].currentLevel - 1) * VARIABLE.FUEL_MULTIPLIER;
        VARIABLE.local_speed_factor = 1 + (Inventory_Manager.instance.INVENTORY_ITMES[1].currentLevel - 1) * VARIABLE.SPEED_MULTIPLIER;
        VARIABLE.local_coin_factor = 1 + (Inventory_Manager.instance.INVENTORY_ITMES[2].currentLevel - 1) * VARIABLE.COIN_MULTIPLIER;
    }

    /// <summary>
    /// Replaces the cache and VARIABLE only when the download parses; a network error, an empty
    /// body or a body containing DOCTYPE leaves both unchanged.
    /// </summary>
    IEnumerator LoadXML_Setting()
    {
        Debug.Log(serverpath);

        www = new WWW(serverpath);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("null error server");
            www.Dispose();
            yield break;
        }


        string serverData = www.text;

        // A body containing DOCTYPE is treated as an HTML page rather than XML.
        if (serverData.Contains("DOCTYPE") || serverData == string.Empty)
        {
            Debug.Log("no date error server");
            www.Dispose();
            yield break;
        }

        Debug.Log("Loaded From Server ");
        // Read back from a file of its own first, so a body that does not deserialize leaves the
        // cached copy as it was.
        string downloadPath = persistantPath + ".download";
        File.WriteAllBytes(downloadPath, www.bytes);

        try
        {
            CONSTATNS newConstants = XMLOp.Deserialize<CONSTATNS>(downloadPath);
            File.Copy(downloadPath, persistantPath, true);
            VARIABLE = newConstants;
            // The version is saved only after a good download, so isAppUpdated keeps reporting an
            // update, and Start keeps skipping the cache, until one succeeds.
            PlayerPrefs.SetInt("lastCheckedVerion", lastCheckedVerion);
            XmlUpdate();
        }
        catch (Exception ex)
        {
            Debug.Log("xml error server" + ex.Message);
            // On a parse failure VARIABLE stays as it was; only the local factors are recomputed.
            Update_Local_Variables();
        }

        www.Dispose();
    }

    [Button("WriteXML_FROM_OBJECTS", ButtonSizes.Medium)]
    public void WriteXML()
    {
        Characters_cls.instance.WriteXml();
    }

    [Button("Export file", ButtonSizes.Medium)]
    public void Export()
    {
        // Writes to the XML/Export folder under Application.dataPath.
        Export_XML(exportPath);
    }
    /// <summary>
    /// Serializes the current VARIABLE as UTF-8 XML, overwriting any file at path, with XmlIgnore
    /// fields left out.
    /// </summary>
    public void Export_XML(string path)
    {
        //we neet to convert that object to a xmlDocument and save it

        XmlSerializer serializer = new XmlSerializer(typeof(CONSTATNS)); //define the type of object to serialize
        Encoding utf8 = Encoding.GetEncoding("UTF-8");
        using (StreamWriter writer = new StreamWriter(path, false, utf8))
        {
            serializer.Serialize(writer, VARIABLE);
        }
    }
}
