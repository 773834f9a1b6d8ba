// Stand-in for the game's Facebook analytics wrapper: prints each event and keeps its name.
using System.Collections.Generic;
using UnityEngine;

public class Custom_FB : MonoBehaviour
{
    public static Custom_FB instance;

    // The names of the events logged, in order.
    public static readonly List<string> events = new List<string>();

    void Awake()
    {
        instance = this;
    }

    void Log(string name, string details)
    {
        events.Add(name);
        Debug.Log("[facebook] " + name + details);
    }

    public void Log_Event(string eventName) { Log(eventName, ""); }

    public void LogVehicleUnlock(string vehicle) { Log("vehicle_unlock", " vehicle=" + vehicle); }

    public void LogLevelComplete(string level) { Log("level_complete", " level=" + level); }

    public void LogUpgrade(string upgrade, string level) { Log(upgrade, " level=" + level); }
}
