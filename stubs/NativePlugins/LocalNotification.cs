// Stand-in for the local-notification plugin: keeps and prints the schedule (nothing is delivered on this player).
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    // A button of a notification; the game sends none.
    public class Action
    {
    }

    public class Entry
    {
        public int id;
        public long delayMs;
        public string title, message;
    }

    static readonly Dictionary<int, Entry> scheduled = new Dictionary<int, Entry>();

    // The notifications waiting, by id.
    public static IReadOnlyDictionary<int, Entry> schedule { get { return scheduled; } }

    // Schedules (or reschedules) notification id to show after delayMs milliseconds.
    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor,
        bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null,
        string channel = "default", params Action[] actions)
    {
        scheduled[id] = new Entry { id = id, delayMs = delayMs, title = title, message = message };
        Debug.Log("[notification] #" + id + " in " + (delayMs / 1000) + " s: " + title + " | " + message);
    }

    public static void CancelNotification(int id)
    {
        if (scheduled.Remove(id)) Debug.Log("[notification] #" + id + " cancelled");
    }

    // Clears the notifications already shown in the tray; none is ever shown here.
    public static void ClearNotifications()
    {
    }
}
