// A stand-in for the Unity engine: its player loop, which the start drives one frame at a time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly HashSet<MonoBehaviour> awoken = new();
        private static readonly HashSet<MonoBehaviour> started = new();

        // Empties the scene, the clock and the input, so that a scene can be loaded afresh.
        public static void Clear()
        {
            Transform.roots.Clear();
            awoken.Clear();
            started.Clear();
            Time.time = 0;
            Input.axes.Clear();
            Input.keys.Clear();
        }

        // Awake, then Start, on each active and enabled script that has not had them, then Update on each.
        // Objects made during the frame join from the next.
        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = Object.FindObjectsOfType<MonoBehaviour>().Where(script => script.enabled).ToList();
            foreach (var script in scripts.Where(awoken.Add)) { Call(script, "Awake"); }
            foreach (var script in scripts.Where(started.Add)) { Call(script, "Start"); }
            foreach (var script in scripts) { Call(script, "Update"); }
        }

        private static void Call(MonoBehaviour script, string methodName)
        {
            script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
