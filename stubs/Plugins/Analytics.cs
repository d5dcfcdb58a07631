// Stand-ins for the IgaWorks Adbrix analytics plug-in and the granmonster event service: each
// event is logged and kept in a list that the host can show.
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static class Adbrix
        {
            public static readonly List<string> sent = new List<string>();

            public static void firstTimeExperience(string name) { Send("firstTimeExperience " + name); }
            public static void retention(string name) { Send("retention " + name); }

            static void Send(string line)
            {
                sent.Add(line);
                Debug.Log("Adbrix " + line);
            }
        }
    }
}

namespace granmonster
{
    public static class EventManager
    {
        public static readonly List<string> completed = new List<string>();

        public static void EventComplete(string publicKey, string eventName)
        {
            completed.Add(eventName);
            Debug.Log("granmonster EventComplete " + eventName);
        }
    }
}
