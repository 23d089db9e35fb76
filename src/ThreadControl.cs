using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions queued from any thread on the main thread, in order, in its Update. Actions that
/// a queued action queues run in the same Update.
/// </summary>
public class ThreadControl : MonoBehaviour
{
    private static readonly Queue<Action> actions = new Queue<Action>();

    public static void QueueOnMainThread(Action action)
    {
        lock (actions)
        {
            actions.Enqueue(action);
        }
    }

    private void Update()
    {
        while (true)
        {
            Action action;
            lock (actions)
            {
                if (actions.Count == 0)
                {
                    return;
                }
                action = actions.Dequeue();
            }
            action();
        }
    }
}
