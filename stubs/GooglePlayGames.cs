// Stand-in for the Play Games plugin (GooglePlayGames), the sign-in and leaderboard service: the
// platform that GPGS drives, and the plugin types that src/GooglePlayGames uses.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }

        public static PlayGamesPlatform Activate() => Instance = Instance ?? new PlayGamesPlatform();

        /// <summary>Signs in a local player; offline the sign-in fails.</summary>
        public void Authenticate(Action<bool> callback)
        {
            bool success = Application.internetReachability != NetworkReachability.NotReachable;
            Console.WriteLine(success ? "signed in to Play Games" : "Play Games sign-in failed");
            callback(success);
        }

        public void ShowLeaderboardUI() => Console.WriteLine("leaderboard shown");
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);

        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null) throw new ArgumentNullException();
            return value;
        }
    }
}
