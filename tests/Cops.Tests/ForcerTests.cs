/*
 * Tests the debug forcers that decide which generated rounds the game accepts. Check generates
 * rounds directly through GameController and compares each forcer's verdict with a rule written
 * over the spin, while ChangeSubForcer steps a forcer through its sub-forcers in turn. The other
 * tests run forced rounds in the game: GSForcer must come right before GSSpinning and the bank
 * must reflect only the accepted round. A FORCE_PREVIOUS_GAME round must reuse the same round
 * model, and FORCE_GAMBLE_WIN must make the gamble's private win decision return true.
 */
using System;
using System.Linq;
using System.Reflection;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Objects.Debug.Forcers;
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Models;
using Game.Core.GameClasses.States.Gamble;
using Kraken.Core.Platform;
using Xunit;
using CoreGame = Game.Core.Game;
using ForceType = Game.Core.GameClasses.Objects.Debug.ForcerController.ForceType;

namespace Cops.Tests
{
    [Collection("Game")]
    public class ForcerTests
    {
        private readonly GameFixture _Game;

        public ForcerTests(GameFixture game)
        {
            _Game = game;
        }

        /// <summary>
        /// Counts how often a symbol appears across all reels of the current round's target window.
        /// Three 'R' on one reel and one on another give 4.
        /// </summary>
        private static int Count(char symbol) => CoreGame.GameController.CurrentRoundModel.GetTargetWindow().Sum(reel => reel.Count(c => c == symbol));

        /// <summary>Builds rounds the way GSForcer does and checks the forcer accepts exactly those the rule names.</summary>
        private static void Check(BaseForcer forcer, Func<SpinModel, bool> rule, int rounds = 400)
        {
            for (int i = 0; i < rounds; i++)
            {
                // IsGameValid judges the current round, so it is called only after
                // GenerateGameRound has replaced that round. The verdict must match the rule on
                // all 400 rounds, rejections included.
                CoreGame.GameController.GenerateGameRound(true);
                Assert.Equal(rule(CoreGame.GameController.CurrentRoundModel.CurrentSpin), forcer.IsGameValid());
            }
        }

        [Fact]
        public void EachForcerAcceptsTheRoundsItNames()
        {
            // FORCE_OFF accepts every round. Each other base type is paired with the spin flags it
            // must match exactly.
            Check(new BaseForcer(ForceType.FORCE_OFF), s => true);
            Check(new BaseForcer(ForceType.FORCE_LOSE), s => s.PreGambleWin == 0);
            Check(new BaseForcer(ForceType.FORCE_ANY_WIN), s => s.PreGambleWin > 0);
            Check(new BaseForcer(ForceType.FORCE_BIG_WIN), s => s.BigWin);
            Check(new BaseForcer(ForceType.ROBBER_AND_FREESPINS), s => s.BoardTriggered && s.FreeSpinsTriggered);
            Check(new BaseForcer(ForceType.ROBBER_AND_PROGRESSIVE), s => s.BoardTriggered && s.ProgressiveTriggered);

            var robber = new SpecificRobberForcer(ForceType.FORCE_ROBBER_FEATURE);
            // The robber sub-forcers are checked in the order 3, 4 and 5 robber symbols, then 0,
            // which here means any board round. After four steps the name reads "ROBBER X3", so
            // the cycle wraps back to the first.
            foreach (int count in new[] { 3, 4, 5, 0 })
            {
                Check(robber, s => s.BoardTriggered && (count == 0 || Count('R') == count));
                robber.ChangeSubForcer();
            }
            Assert.Equal("ROBBER X3", robber.GetForcerName());

            var pots = new SpecificProgressiveForcer(ForceType.FORCE_PROGRESSIVE_FEATURE);
            // Null marks the last sub-forcer, which accepts a progressive of any pot type.
            foreach (var pot in new ProgressiveData.ProgressiveType?[] { ProgressiveData.ProgressiveType.GREEN, ProgressiveData.ProgressiveType.RED, ProgressiveData.ProgressiveType.GOLD, null })
            {
                Check(pots, s => s.ProgressiveTriggered && (pot == null || s.ProgressiveData.Type == pot));
                pots.ChangeSubForcer();
            }

            var freeSpins = new SpecificFreespinsForcer(ForceType.FORCE_FREESPINS);
            // The free-spins sub-forcers cover three safe counts, then the same counts with at
            // least one retrigger, then a trigger whose PreGambleWin is 0. After CancelForcer the
            // name reads "X3 VAULTS" again.
            foreach (int safes in new[] { 3, 4, 5 })
            {
                Check(freeSpins, s => s.FreeSpinsTriggered && Count('S') == safes);
                freeSpins.ChangeSubForcer();
            }
            foreach (int safes in new[] { 3, 4, 5 })
            {
                Check(freeSpins, s => s.FreeSpinsTriggered && Count('S') == safes && s.FreeSpinsData.Retriggers > 0);
                freeSpins.ChangeSubForcer();
            }
            Check(freeSpins, s => s.FreeSpinsTriggered && s.PreGambleWin == 0);
            freeSpins.CancelForcer();
            Assert.Equal("X3 VAULTS", freeSpins.GetForcerName());

            var inFreeSpins = new FeatureInFreespinsForcer(ForceType.ROBBER_IN_FREESPINS);
            // The first sub-forcer needs a free-spins trigger inside the free spins, and the
            // second needs a board trigger inside them.
            Check(inFreeSpins, s => s.FreeSpinsTriggered && s.FreeSpinsData.Spins.Any(f => f.FreeSpinsTriggered));
            inFreeSpins.ChangeSubForcer();
            Check(inFreeSpins, s => s.FreeSpinsTriggered && s.FreeSpinsData.Spins.Any(f => f.BoardTriggered));
        }

        [Fact]
        public void TheForcerStateStopsAtTheFirstAcceptedRound()
        {
            // Stake 50 keeps the bank arithmetic exact for the accepted round.
            _Game.SetStake(50);
            _Game.Force(ForceType.FORCE_ANY_WIN);
            long before = _Game.Bank;
            int mark = _Game.Mark();
            _Game.Tap("PlayBtn");
            Assert.True(_Game.WaitFor("GSSpinning"));
            // Between the tap and the spin only GSForcer runs. Afterwards the forcer must still
            // accept the current round and report between 1 and 148 skipped games.
            Assert.Equal(new[] { "GSForcer", "GSSpinning" }, _Game.StatesSince(mark));
            Assert.True(CoreGame.ForcerController.CheckGameValid());
            Assert.InRange(CoreGame.ForcerController.NumSkippedGames, 1, 148);
            var round = CoreGame.GameController.CurrentRoundModel;
            _Game.StopForcing();
            _Game.PlayUntil(() => _Game.State == "GSIdle");
            // The round shown is the one the forcer stopped at, and the bank changes only by that
            // round's stake and pre-gamble win.
            Assert.Same(round, CoreGame.GameController.CurrentRoundModel);
            Assert.Equal(before - 50 + (long)round.PreGambleWin, _Game.Bank);
        }

        [Fact]
        public void ThePreviousGameIsReplayedFromItsStartAndTheGambleWinForcerWinsEveryGamble()
        {
            // A free-spins round is played first, so the replay has a feature to run through to
            // GSFreespinEnd.
            _Game.Force(ForceType.FORCE_FREESPINS);
            _Game.PlayRound();
            var round = CoreGame.GameController.CurrentRoundModel;
            _Game.Force(ForceType.FORCE_PREVIOUS_GAME);
            var states = _Game.PlayRound();
            var replayed = CoreGame.GameController.CurrentRoundModel;
            // GetShouldWin is private on GSGamble, so it is called by reflection with Currency
            // arguments 1 and 100. With FORCE_GAMBLE_WIN set, all 100 calls must return true.
            var shouldWin = typeof(GSGamble).GetMethod("GetShouldWin", BindingFlags.NonPublic | BindingFlags.Instance);
            _Game.Force(ForceType.FORCE_GAMBLE_WIN);
            bool allWon = Enumerable.Range(0, 100).All(i => (bool)shouldWin.Invoke(CoreGame.GSGamble, new object[] { (Currency)1L, (Currency)100L }));
            _Game.StopForcing();
            // Reference equality means the replay reused the previous round model instead of
            // generating a new one.
            Assert.Same(round, replayed);
            Assert.Contains("GSFreespinEnd", states);
            Assert.True(allWon);
        }
    }
}
