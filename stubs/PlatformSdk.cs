// Stand-in for the platform SDK: feature switches from a table that starts empty (all 0), events are logged.
using System.Collections.Generic;
using UnityEngine;

namespace Platform;

public static class PlatformSdk
{
    public static Dictionary<string, int> Switches = new Dictionary<string, int>();

    public static int Switch(string name) => Switches.TryGetValue(name, out var v) ? v : 0;

    public static void Event(string eventName, string label, string value) { Engine.Write("[log] event " + eventName + " " + label + " " + value); }
}
