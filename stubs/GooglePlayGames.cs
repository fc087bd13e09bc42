// Stand-in for the Google Play Games sign-in service (GooglePlayGames.PlayGamesPlatform): sign-in
// succeeds; scores and achievements are kept in memory and accepted only while signed in. Below it,
// empty declarations of the plugin types that the plugin files in src/ name and the game never calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();

        public bool authenticated { get; private set; }

        public ILocalUser localUser => this;

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Sign-in succeeds at once with true, unlike the Play Games plugin, which signs in through
        /// Google Play services and can report false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void SignOut() => authenticated = false;

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
                Scores[board] = Math.Max(score, Scores.GetValueOrDefault(board, long.MinValue));
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated)
                Achievements[achievementID] = progress;
            callback(authenticated);
        }

        /// <summary>
        /// Scores are written to the log here instead of opening the Play Games leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> score in Scores)
                Debug.Log("Leaderboard " + score.Key + ": " + score.Value);
        }
    }

    internal interface TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal class PlatformConfiguration { }

    internal static class Types { }
}

namespace GooglePlayGames.OurUtils
{
    internal static class Logger { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }

    public class PlayerStats { }

    public enum CommonStatusCodes { Success }

    public enum ResponseStatus { Success }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }

    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata { }

    public struct SavedGameMetadataUpdate { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Status { }

    public interface PendingResult<R> { }

    public interface GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }

    public interface Stats_LoadPlayerStatsResultObject { }
}

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }

    public class AdRequest { }
}
