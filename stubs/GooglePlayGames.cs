// Stand-in for Google Play Games (GooglePlayGames) and Unity's Social API: signs in the machine's user; saved games and leaderboard bests are files in the folder DRILL_SAVES (default "saves").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    // Unity's default platform before another is activated; here it behaves like the Play Games one.
    public class Local : ISocialPlatform
    {
        class User : ILocalUser
        {
            public bool authenticated { get; private set; }
            public string id { get { return authenticated ? Environment.UserName : ""; } }
            public string userName { get { return authenticated ? Environment.UserName : ""; } }

            /// <summary>
            /// Sign-in here always succeeds at once, taking the operating system's user name,
            /// whereas Play Games sign-in can fail or be cancelled.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        readonly User user = new User();
        public ILocalUser localUser { get { return user; } }

        internal static string Folder()
        {
            return Environment.GetEnvironmentVariable("DRILL_SAVES") ?? "saves";
        }

        static string BoardsFile() { return Path.Combine(Folder(), "leaderboards.txt"); }

        // Lines "<board> <best score>".
        static Dictionary<string, long> ReadBests()
        {
            var bests = new Dictionary<string, long>();
            if (File.Exists(BoardsFile()))
                foreach (string line in File.ReadAllLines(BoardsFile()))
                {
                    string[] part = line.Split(' ');
                    if (part.Length == 2) bests[part[0]] = long.Parse(part[1]);
                }
            return bests;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!user.authenticated)
            {
                callback(false);
                return;
            }
            var bests = ReadBests();
            long best;
            // Only a higher score replaces a stored best, even on a board that Play Games ranks
            // with lower scores first.
            if (!bests.TryGetValue(board, out best) || score > best) bests[board] = score;
            Directory.CreateDirectory(Folder());
            File.WriteAllLines(BoardsFile(), bests.Select(b => b.Key + " " + b.Value).ToArray());
            Console.WriteLine("leaderboard: " + board + " " + score);
            callback(true);
        }

        /// <summary>
        /// Prints the bests instead of showing a leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            var bests = ReadBests();
            Console.WriteLine("leaderboards: " + (bests.Count == 0 ? "none"
                : string.Join(", ", bests.OrderBy(b => b.Key, StringComparer.Ordinal).Select(b => b.Key + " " + b.Value).ToArray())));
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform active;

        public static ISocialPlatform Active
        {
            get { return active ?? (active = new Local()); }
            set { active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        readonly ISavedGameClient savedGame = new SavedGameFiles();

        PlayGamesPlatform() { }

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
        public ISavedGameClient SavedGame { get { return savedGame; } }

        /// <summary>
        /// The configuration is ignored here, while the real plugin applies it, for example whether
        /// saved games are enabled.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
        }

        // Each save is the file "<name>.sav"; opening always succeeds, reading a save never written fails.
        class SavedGameFiles : ISavedGameClient
        {
            static string PathOf(ISavedGameMetadata metadata)
            {
                return Path.Combine(Folder(), metadata.Filename + ".sav");
            }

            public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
                ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                // The source and conflict strategy are ignored and no conflict ever arises,
                // whereas Play Games may find conflicting versions and resolve them by the
                // strategy.
                if (!Instance.localUser.authenticated) callback(SavedGameRequestStatus.AuthenticationError, null);
                else callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
            }

            public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
                byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
            {
                Directory.CreateDirectory(Folder());
                File.WriteAllBytes(PathOf(metadata), updatedBinaryData);
                Console.WriteLine("cloud: saved " + metadata.Filename + " (" + updateForMetadata.Description + ")");
                callback(SavedGameRequestStatus.Success, metadata);
            }

            public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
            {
                // A save never committed fails with InternalError here, whereas Play Games creates
                // the save on open and reading it succeeds with empty data.
                if (!File.Exists(PathOf(metadata)))
                {
                    Console.WriteLine("cloud: no save " + metadata.Filename);
                    completedCallback(SavedGameRequestStatus.InternalError, null);
                    return;
                }
                Console.WriteLine("cloud: loaded " + metadata.Filename);
                completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(PathOf(metadata)));
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum DataSource { ReadCacheOrNetwork }

    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus { Success, InternalError, AuthenticationError }
    public enum ConflictResolutionStrategy { UseLongestPlaytime }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
    }

    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }

    public struct SavedGameMetadataUpdate
    {
        public string Description { get; private set; }

        public class Builder
        {
            string description;

            public Builder WithUpdatedDescription(string description) { this.description = description; return this; }
            /// <summary>
            /// Played time is dropped, so nothing here records it for the longest-playtime
            /// strategy.
            /// </summary>
            public Builder WithUpdatedPlayedTime(TimeSpan playedTime) { return this; }
            public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { Description = description }; }
        }
    }
}
