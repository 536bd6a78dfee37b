// Stand-in for the sign-in and leaderboard service behind Unity's Social API (Game Center on iOS).
// It signs nobody in for real: sign-in always answers "not signed in". It keeps the scores reported
// to it, and showing the leaderboard prints them to the log. Requests lists every call, in order.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Requests.Add("authenticate");
                callback(false);
            }
        }

        public static readonly List<string> Requests = new List<string>();

        /// <summary>The scores reported, as (leaderboard, score).</summary>
        public static readonly List<KeyValuePair<string, long>> Scores = new List<KeyValuePair<string, long>>();

        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Requests.Add("report " + score + " to " + board);
            Scores.Add(new KeyValuePair<string, long>(board, score));
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Requests.Add("show leaderboard");
            foreach (var score in Scores.OrderByDescending(s => s.Value)) Runtime.Log("leaderboard " + score.Key + ": " + score.Value);
        }
    }
}
