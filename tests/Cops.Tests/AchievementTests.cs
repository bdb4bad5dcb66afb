/*
 * Checks achievement behaviour through the shared game fixture: forced rounds move the streak and
 * big-win counters, queued award popups appear one at a time in queue order, the achievement
 * screen colours each name by whether its first target is reached, and the leaderboard shows the
 * running total won. Each test drives the game by taps, waits and forced outcomes. The screen
 * tests finish by tapping back out to GSIdle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.Debug;
using Kraken.Core.Graphics;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Layout;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    /// <summary>
    /// The xUnit collection "Game" gives these tests one shared GameFixture, and tests in one
    /// collection do not run in parallel with each other.
    /// </summary>
    [Collection("Game")]
    public class AchievementTests
    {
        private readonly GameFixture _Game;

        public AchievementTests(GameFixture game)
        {
            _Game = game;
        }

        /// <summary>
        /// StopForcing is called after the round so the force set here is not left in place for
        /// later rounds of the shared game.
        /// </summary>
        private void Play(ForcerController.ForceType type)
        {
            _Game.Force(type);
            _Game.PlayRound();
            _Game.StopForcing();
        }

        [Fact]
        public void WinningAndLosingRoundsKeepTheirStreaksAndBigWinsCount()
        {
            // Stake 100 sets the threshold the assertion below uses: ten times the bet is 1000.
            _Game.SetStake(100);
            double tenTimes = Achievements.TenTimesBet.Progress;
            Play(ForcerController.ForceType.FORCE_BIG_WIN);
            long lineWins = (long)CoreGame.GameController.CurrentRoundModel.CurrentSpin.LineWinTotal;
            // TenTimesBet must grow by one only when the line win total is above 1000. A line
            // total of 1200 adds 1, and a total of exactly 1000 adds nothing.
            Assert.Equal(tenTimes + (lineWins > 1000 ? 1 : 0), Achievements.TenTimesBet.Progress);
            double wins = Achievements.FiveConsecWin.Progress;
            Play(ForcerController.ForceType.FORCE_BIG_WIN);
            // A second forced big win must add one to the FiveConsecWin streak, counted from
            // whatever the streak was before.
            Assert.Equal(wins + 1, Achievements.FiveConsecWin.Progress);
            Assert.Equal(0, Achievements.AlwaysLose.Progress);
            // After two wins AlwaysLose must be 0. One forced loss must set it to 1 and reset the
            // win streak to 0, so each counter resets the other.
            Play(ForcerController.ForceType.FORCE_LOSE);
            Assert.Equal(1, Achievements.AlwaysLose.Progress);
            Assert.Equal(0, Achievements.FiveConsecWin.Progress);
        }

        [Fact]
        public void AwardsAreShownOneAtATimeInOrder()
        {
            _Game.Wait(5);
            CoreGame.AchievementPopupController.AddAchievementToAnimate(Achievements.GoldPot);
            CoreGame.AchievementPopupController.AddAchievementToAnimate(Achievements.FiveKind);
            var shown = new List<string>();
            // Samples the on-screen texts every 1/60 s for 600 frames, which is ten seconds of
            // game time.
            for (int frame = 0; frame < 60 * 10; frame++)
            {
                _Game.Wait(1.0 / 60);
                var titles = _Game.Texts("TextPrinter").Where(t => t == "Achievement!").ToList();
                // At most one "Achievement!" title may be on screen in any frame, so the two
                // popups never overlap.
                Assert.True(titles.Count <= 1);
                var names = _Game.Texts("TextPrinter").Where(t => t == Achievements.GoldPot.Name || t == Achievements.FiveKind.Name).ToList();
                // A name is recorded only when exactly one award name is visible and it differs
                // from the last recorded one, so a popup that stays up for many frames counts
                // once. The expected list is GoldPot then FiveKind, the order they were queued.
                if (names.Count == 1 && (shown.Count == 0 || shown.Last() != names[0]))
                {
                    shown.Add(names[0]);
                }
            }
            Assert.Equal(new[] { Achievements.GoldPot.Name, Achievements.FiveKind.Name }, shown);
        }

        [Fact]
        public void TheAchievementScreenLightsReachedAchievements()
        {
            _Game.Tap("MenuBtn");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("AchievementsButton");
            Assert.True(_Game.WaitFor("GSAchievementScreen"));
            _Game.Wait(1);
            // The screen's scene and its object list are private, so they are read through
            // reflection by field name. Renaming _Scene or _SceneObjects makes this fail at run
            // time.
            var scene = (Scene)typeof(Game.Core.GameClasses.States.Options.GSAchievementScreen)
                .GetField("_Scene", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Core.GameClasses.States.Options.GSAchievementScreen.Instance);
            var names = ((IEnumerable<Kraken.Core.Object>)typeof(Scene).GetField("_SceneObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene))
                .OfType<TextPrinter>().ToDictionary(t => t.Text);
            Assert.Equal(Achievements.AllAchievements.Count, names.Count);
            foreach (var achievement in Achievements.AllAchievements)
            {
                // An achievement counts as reached when its first target value is among its
                // achieved levels. Reached names must share the red channel of Colour.White, and
                // the others must not.
                bool reached = achievement.GetLevelsAchieved().Contains(achievement.TargetValues[0]);
                Assert.Equal(reached, names[achievement.Name].Colour.R == Colour.White.R);
            }
            Assert.Equal(1, names[Achievements.FirstLaunch.Name].Colour.R);
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
        }

        [Fact]
        public void TheLeaderboardShowsTheRunningTotal()
        {
            // A winning round is forced first so the running total includes a win before the
            // leaderboard is read.
            _Game.Force(ForcerController.ForceType.FORCE_ANY_WIN);
            _Game.PlayRound();
            _Game.StopForcing();
            _Game.Tap("MenuBtn");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("LeaderboardButton");
            // Straight after the tap the leaderboard shows "Loading". After one second of game
            // time that text must be gone and CurrentTotalWon must appear as a text.
            Assert.Contains("Loading", _Game.Texts("TextPrinter"));
            _Game.Wait(1);
            Assert.DoesNotContain("Loading", _Game.Texts("TextPrinter"));
            Assert.Contains(CoreGame.CurrentTotalWon.ToString(), _Game.Texts("TextPrinter"));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
        }
    }
}
