// Stand-in for the game's Firebase analytics wrapper: prints each event and keeps its name.
using System.Collections.Generic;
using UnityEngine;

public class Custom_FireBase : MonoBehaviour
{
    public static Custom_FireBase instance;

    // The names of the events logged, in order.
    public static readonly List<string> events = new List<string>();

    void Awake()
    {
        instance = this;
    }

    void Log(string name, string details)
    {
        events.Add(name);
        Debug.Log("[firebase] " + name + details);
    }

    public void Log_Event(string eventName) { Log(eventName, ""); }

    public void Custom_LogEvent(string eventName) { Log(eventName, ""); }

    public void LogVehicleUnlock(int vehicle) { Log("vehicle_unlock", " vehicle=" + vehicle); }

    public void LogLevelComplete(string eventName, int level) { Log(eventName, " level=" + level); }

    public void LogUpgrade(string upgrade, int level) { Log(upgrade, " level=" + level); }
}
