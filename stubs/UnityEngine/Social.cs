// Stand-in for the Unity engine's Social API, which reaches the device's sign-in and leaderboard
// service: a local one that signs the user in and keeps reported scores in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(System.Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            Engine.Out.WriteLine("Social ReportScore " + score + " to " + board + (localUser.authenticated ? "" : ": not signed in"));
            if (localUser.authenticated) scores.Add(new KeyValuePair<string, long>(board, score));
            callback(localUser.authenticated);
        }
    }
}
