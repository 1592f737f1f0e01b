// Stand-in for the SDKs' native message path (not the real plug-ins): the real SDKs answer from
// the device side a frame or more later, on the main thread. This stand-in queues each answer and
// runs it from a hidden DontDestroyOnLoad object's Update once its delay has passed.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class SdkMessages : MonoBehaviour
{
    private struct Pending
    {
        public float due;
        public Action action;
    }

    private static SdkMessages _runner;
    private static readonly List<Pending> _pending = new List<Pending>();

    /// <summary>Runs the action on a later frame, after at least delaySeconds of game time.</summary>
    public static void Post(Action action, float delaySeconds = 0f)
    {
        if (action == null)
            return;

        if (!_runner)
        {
            // A missing runner means the world it lived in is gone, so its answers go with it.
            _pending.Clear();
            GameObject go = new GameObject("SdkMessages");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<SdkMessages>();
        }

        _pending.Add(new Pending { due = Time.time + delaySeconds, action = action });
    }

    private void Update()
    {
        if (_pending.Count == 0)
            return;

        float now = Time.time;
        List<Action> ready = new List<Action>();
        for (int i = 0; i < _pending.Count; i++)
        {
            if (_pending[i].due <= now)
            {
                ready.Add(_pending[i].action);
                _pending.RemoveAt(i);
                i--;
            }
        }

        foreach (Action action in ready)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
