// Stand-in for the UnityMainThreadDispatcher helper: other threads queue actions that the scene's one runs in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher current;
    readonly Queue<Action> queue = new Queue<Action>();

    public static UnityMainThreadDispatcher Instance()
    {
        UnityMainThreadDispatcher d = current;
        if (d == null)
            throw new Exception("UnityMainThreadDispatcher could not find the UnityMainThreadDispatcher object. Please ensure you have added it to your scene.");
        return d;
    }

    void Awake()
    {
        current = this;
    }

    // May be called from any thread.
    public void Enqueue(Action action)
    {
        lock (queue) queue.Enqueue(action);
    }

    void Update()
    {
        Action[] due;
        lock (queue)
        {
            due = queue.ToArray();
            queue.Clear();
        }
        foreach (Action a in due) a();
    }
}
