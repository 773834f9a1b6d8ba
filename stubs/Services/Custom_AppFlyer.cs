// Stand-in for the game's AppsFlyer attribution wrapper: prints each event and keeps its name.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Prints each event with its details and appends its name to a static list shared by every
/// instance; AF_PurchaseEvent leaves the receipt out of what it prints.
/// </summary>
public class Custom_AppFlyer : MonoBehaviour
{
    public static Custom_AppFlyer instance;

    // The names of the events logged, in order.
    public static readonly List<string> events = new List<string>();

    void Awake()
    {
        instance = this;
    }

    void Log(string name, string details)
    {
        events.Add(name);
        Debug.Log("[appsflyer] " + name + details);
    }

    public void Log_Event(string eventName, Dictionary<string, string> values = null)
    {
        string details = "";
        if (values != null)
            foreach (KeyValuePair<string, string> kv in values) details += " " + kv.Key + "=" + kv.Value;
        Log(eventName, details);
    }

    public void AF_LevelComplete(string eventName, string level) { Log(eventName, " level=" + level); }

    public void AF_UpgradeEvent(string eventName, string level) { Log(eventName, " level=" + level); }

    public void AF_PurchaseEvent(string price, string currency, string productId, string transactionId, string receipt)
    {
        Log("af_purchase", " product=" + productId + " price=" + price + " currency=" + currency + " transaction=" + transactionId);
    }
}
