// Stand-in for the Google Play Games plugin's PlayGamesPlatform: the local player is always signed in
// (name from env GAME_PLAYER_NAME, else "Player<pid>"); leaderboard and achievement screens are logged,
// the real-time rooms meet on 127.0.0.1 (see LocalRealTimeClient), invitations come from DeliverInvitation.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;
        public static PlayGamesPlatform Instance { get { return _instance ?? (_instance = new PlayGamesPlatform()); } }

        private InvitationReceivedDelegate invitationDelegate;
        private readonly System.Collections.Generic.List<Invitation> undelivered = new System.Collections.Generic.List<Invitation>();

        private PlayGamesPlatform()
        {
            var name = Environment.GetEnvironmentVariable("GAME_PLAYER_NAME");
            RealTime = new LocalRealTimeClient(string.IsNullOrEmpty(name) ? "Player" + Environment.ProcessId : name);
        }

        public LocalRealTimeClient RealTime { get; private set; }

        public void RegisterInvitationDelegate(InvitationReceivedDelegate deleg)
        {
            invitationDelegate = deleg;
            Flush();
        }

        /// <summary>Invitations that arrived before a delegate was registered are handed to it then.</summary>
        private void Flush()
        {
            if (invitationDelegate == null) return;
            foreach (var inv in undelivered)
            {
                RealTime.Post(() => invitationDelegate(inv, false));
            }
            undelivered.Clear();
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[PlayGames] leaderboards screen: all leaderboards");
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("[PlayGames] leaderboard screen: " + leaderboardId);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[PlayGames] achievements screen");
        }

        /// <summary>Stand-in hook: an invitation from the player named fromName arrives (the host's `invite NAME`).
        /// It waits in the inbox and is handed to the registered delegate on the next frame.</summary>
        public static void DeliverInvitation(string fromName)
        {
            Instance.undelivered.Add(Instance.RealTime.AddInvitation(fromName));
            Debug.Log("[PlayGames] invitation from " + fromName);
            Instance.Flush();
        }
    }
}
