// Stand-in for the native side of the plug-ins: a result that a device reports later is delivered on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sdk
{
    /// <summary>
    /// Hidden object that lives across scenes, like the receivers the real plug-ins create for their native
    /// messages. Each posted action runs once, in the next Update; actions posted while running wait one more frame.
    /// </summary>
    internal class SdkCallbacks : MonoBehaviour
    {
        private static SdkCallbacks _instance;
        private static readonly List<Action> Pending = new List<Action>();

        internal static void Post(Action action)
        {
            if (_instance == null)
            {
                // A new receiver means the old one went with its world (Engine.Reset): what it still held is lost.
                Pending.Clear();
                var go = new GameObject("SdkCallbacks");
                go.hideFlags = HideFlags.HideAndDontSave;
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<SdkCallbacks>();
            }
            Pending.Add(action);
        }

        private void Update()
        {
            var due = Pending.ToArray();
            Pending.Clear();
            foreach (var action in due)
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
}
