// Stand-in for Google Play Games (GooglePlayGames): a plain local sign-in and leaderboard
// service with no network; each board keeps its best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        Dictionary<string, long> best = new Dictionary<string, long>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        /// <summary>
        /// Makes the one platform Social.Active.
        /// </summary>
        public static void Activate()
        {
            if (!(Social.Active is PlayGamesPlatform))
            {
                Social.Active = new PlayGamesPlatform();
            }
        }

        /// <summary>
        /// Signs a local player in.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board));
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("leaderboard " + board + ": best " + best.GetValueOrDefault(board));
        }
    }
}
