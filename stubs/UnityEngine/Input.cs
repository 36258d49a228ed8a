// A stand-in for the Unity engine: its Input, whose axes and keys the start holds, Time and Mathf.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        public static readonly HashSet<string> keys = new();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKey(string name) => keys.Contains(name);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Max(float a, float b) => Math.Max(a, b);
    }
}
