// Stand-in for the Kraken engine's social layer (sign-in services are not rebuilt here): plain and
// local. Achievement progress and levels, and the best leaderboard score, are kept through
// DataManager; the platform's own screens are only printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Kraken.Core.Events;
using Kraken.Core.GameLogic;

namespace Kraken.Core.Social
{
    public class Achievement
    {
        private readonly List<double> _LevelsAchieved = new List<double>();

        public Achievement(string id, string googleId, string name, double[] targetValues, string description = "")
        {
            ID = id;
            GoogleID = googleId;
            Name = name;
            TargetValues = targetValues;
            Description = description;
        }

        public string ID { get; }
        public string GoogleID { get; }
        public string Name { get; }
        public string Description { get; }
        public double[] TargetValues { get; }
        public double Progress { get; internal set; }

        public List<double> GetLevelsAchieved() => _LevelsAchieved.ToList();

        internal void SetLevels(IEnumerable<double> levels)
        {
            _LevelsAchieved.Clear();
            _LevelsAchieved.AddRange(levels);
        }
    }

    public class LeaderBoardEntry
    {
        public string PlayerName { get; set; }
        public int Position { get; set; }
        public long Score { get; set; }
    }

    public static class SocialManager
    {
        private const string LOCAL_PLAYER = "Local Player";
        private static readonly TimeSpan _LeaderboardDelay = TimeSpan.FromSeconds(0.5);
        private static readonly Dictionary<string, Achievement> _Achievements = new Dictionary<string, Achievement>();

        public static void DescribeAchievement(Achievement achievement)
        {
            _Achievements[achievement.ID] = achievement;
            achievement.Progress = (double?)DataManager.GetGameValue(ProgressKey(achievement)) ?? 0;
            var levels = (string)DataManager.GetGameValue(LevelsKey(achievement)) ?? "";
            achievement.SetLevels(levels.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => double.Parse(l, CultureInfo.InvariantCulture)));
            EventsService.DefineEvent(Kraken.Core.Events.Defined.Social.AchievementAwarded);
        }

        /// <summary>Adds to the progress; each target reached for the first time is awarded once.</summary>
        public static void IncrementAchievementProgress(Achievement achievement, double amount = 1)
        {
            achievement.Progress += amount;
            var levels = achievement.GetLevelsAchieved();
            var reached = achievement.TargetValues.Where(t => achievement.Progress >= t && !levels.Contains(t)).ToList();
            achievement.SetLevels(levels.Concat(reached));
            Save(achievement);
            foreach (var target in reached)
            {
                EventsService.TriggerEvent(Kraken.Core.Events.Defined.Social.AchievementAwarded, new object[] { achievement });
            }
        }

        /// <summary>Zeroes the progress; levels already reached stay.</summary>
        public static void ResetProgress(Achievement achievement)
        {
            achievement.Progress = 0;
            Save(achievement);
        }

        public static void SetLeaderboardProgress(string leaderboardId, string platformLeaderboardId, long score)
        {
            string key = "Leaderboard:" + leaderboardId;
            long best = (long?)DataManager.GetGameValue(key) ?? long.MinValue;
            if (score > best)
            {
                DataManager.SetGameValue(key, score);
            }
        }

        /// <summary>Answers on a later frame with the local player's best score, if one was set.</summary>
        public static void GetLeaderboardEntrys(string leaderboardId, string platformLeaderboardId, Action<LeaderBoardEntry[]> onLoaded, int count)
        {
            new TimedCallback(_LeaderboardDelay, () =>
            {
                var best = (long?)DataManager.GetGameValue("Leaderboard:" + leaderboardId);
                var entries = best == null ? new LeaderBoardEntry[0]
                    : new[] { new LeaderBoardEntry { PlayerName = LOCAL_PLAYER, Position = 1, Score = best.Value } };
                onLoaded(entries.Take(count).ToArray());
            });
        }

        public static void ShowPlatformAchievements() { Console.WriteLine("platform achievements screen"); }

        public static void ShowPlatformLeaderboards() { Console.WriteLine("platform leaderboards screen"); }

        private static void Save(Achievement achievement)
        {
            DataManager.SetGameValue(ProgressKey(achievement), achievement.Progress);
            DataManager.SetGameValue(LevelsKey(achievement), string.Join(";",
                achievement.GetLevelsAchieved().Select(l => l.ToString(CultureInfo.InvariantCulture))));
        }

        private static string ProgressKey(Achievement achievement) => "Achievement:" + achievement.ID + ":Progress";

        private static string LevelsKey(Achievement achievement) => "Achievement:" + achievement.ID + ":Levels";
    }
}
