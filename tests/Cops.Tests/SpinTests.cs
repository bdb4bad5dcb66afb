/*
 * Tests the money side of play: a round's bank change, the rolling money field, built spins' pays
 * and feature triggers, the compensator's levels, stake bounds, the progressive pots, start
 * refusals, running out of credit and autoplay. Several tests put shared static state back in
 * finally blocks, so a failure does not leak into later tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.GameClasses.Objects.CurrencyField;
using Game.Core.GameClasses.Stats;
using Game.Core.GameClasses.Stats.Controllers;
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Factories;
using Game.Core.GameClasses.Stats.Models;
using Kraken.Core.Graphics.Sprites;
using Kraken.Core.Platform;
using Kraken.GameModel.WinHandler;
using Kraken.GameModel.Wins;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class SpinTests
    {
        private readonly GameFixture _Game;

        public SpinTests(GameFixture game)
        {
            _Game = game;
        }

        /// <summary>
        /// Finds the table pay for a symbol and count in the named handler's possible wins; Single
        /// throws on no match or on several.
        /// </summary>
        internal static long Pay(string handler, char symbol, int count)
        {
            var table = ((LineWinsHandler)CoreGame.GameController.GameFactory.GetWinHandler(handler)).GetPossibleWins();
            return (long)table.Single(w => w.Symbol == symbol && w.SymbolCount == count).Value;
        }

        [Fact]
        public void APaidRoundTakesTheStakeAndBanksItsWin()
        {
            _Game.SetStake(50);
            long before = _Game.Bank;
            var states = _Game.PlayRound();
            var spin = CoreGame.GameController.CurrentRoundModel.CurrentSpin;
            Assert.Equal("GSSpinning", states[0]);
            // The bank falls by the stake and rises by the win after the gamble step, which must
            // equal the win before it.
            Assert.Equal(before - 50 + (long)spin.PostGambleWin, _Game.Bank);
            Assert.Equal(spin.PreGambleWin, spin.PostGambleWin);
        }

        [Fact]
        public void AMoneyFieldCountsEachChangeInTurnAndAResetEndsTheCount()
        {
            // The field stands outside any scene; the test relies on the game's frames, run by
            // Wait, advancing its one-second counts.
            var field = new CurrencyField(new TextPrinter(0, "Graphics/Fonts/OutlinedFont"), TimeSpan.FromSeconds(1));
            field.ChangeValueBy(100);
            _Game.Wait(0.5);
            field.ChangeValueBy(50);
            _Game.Wait(2);
            // The 50 arrives while the first count is still running; after both have run, the
            // field shows and holds their sum.
            Assert.Equal("150", field.CurrencyText.Text);
            Assert.Equal(150, field.CurrentTotal);
            field.ChangeValueBy(30);
            _Game.Wait(0.5);
            field.Reset();
            _Game.Wait(2);
            // A reset half a second into counting the 30 drops both the pending count and the
            // total.
            Assert.Equal("0", field.CurrencyText.Text);
            Assert.Equal(0, field.CurrentTotal);
        }

        [Fact]
        public void SpinsPayTheTableScaledByStakeAndTriggerFeaturesByReelCounts()
        {
            // Two stakes, each for base and free spins, 1500 spins apiece, built straight from the
            // factory and never played.
            foreach (var stake in new[] { CoreGame.GameController.StakeController.Stakes[0], CoreGame.GameController.StakeController.Stakes[2] })
            {
                foreach (bool freeSpin in new[] { false, true })
                {
                    for (int i = 0; i < 1500; i++)
                    {
                        var spin = SpinFactory.BuildSpinModel(CoreGame.GameController.GameFactory, stake, freeSpin);
                        foreach (BaseWin win in spin.LineWins)
                        {
                            // The pay times the stake is cut to int before the division by 100, so
                            // a pay of 40 at stake 25 gives 10, and free spins pay three times
                            // that, 30.
                            long expected = (int)(Pay(stake.WinHandlerName, win.Symbol, win.SymbolCount) * stake.Stake) / 100;
                            Assert.Equal(freeSpin ? expected * 3 : expected, (long)win.Value);
                        }
                        // Features follow the reel window: R on 3 or more reels triggers the
                        // board, G on each of reels two to four the progressive, and S on 3 or
                        // more reels free spins; line wins of ten stakes, 250 at stake 25, make a
                        // big win.
                        Assert.Equal(spin.Window.Count(reel => reel.Contains('R')) >= 3, spin.BoardTriggered);
                        Assert.Equal(spin.Window.Skip(1).Take(3).All(reel => reel.Contains('G')), spin.ProgressiveTriggered);
                        Assert.Equal(spin.Window.Count(reel => reel.Contains('S')) >= 3, spin.FreeSpinsTriggered);
                        Assert.Equal(spin.LineWinTotal >= stake.Stake * 10, spin.BigWin);
                        Currency features = (spin.BoardData?.TotalWon ?? 0) + (spin.ProgressiveData?.TotalWon ?? 0) + (spin.FreeSpinsData?.TotalWon ?? 0);
                        Assert.Equal(spin.LineWinTotal + features, spin.PreGambleWin);
                    }
                }
            }
        }

        [Fact]
        public void TheCompensatorBumpsForLossesFeaturelessRunsAndItsRtpAndStaysInRange()
        {
            // SkipIO is static, so it is cleared in finally even when an assertion fails.
            Compensator.SkipIO = true;
            try
            {
                // The constructor is not public, so the instance is made by reflection; a fresh
                // one starts at level 5.
                var compensator = (Compensator)Activator.CreateInstance(typeof(Compensator), true);
                Assert.Equal(5, compensator.Level);
                for (int game = 1; game <= 10; game++)
                {
                    compensator.AddStaked(100);
                    compensator.AddWinnings(0, false);
                    compensator.Update();
                }
                // Every second game is under 95%: +5; the tenth loss in a row: +4.
                Assert.Equal(14, compensator.Level);

                compensator = (Compensator)Activator.CreateInstance(typeof(Compensator), true);
                compensator.LevelBump(-5);
                for (int game = 1; game <= 51; game++)
                {
                    compensator.AddStaked(100);
                    compensator.AddWinnings(game % 2 == 0 ? 300 : 0, false);
                    compensator.Update();
                }
                // Over 95% every second game keeps the level at 0; the 51st featureless game: +15.
                Assert.Equal(15, compensator.Level);

                compensator.LevelBump(100);
                // Bumps clamp instead of adding: 15 plus 100 stops at 18, and 18 minus 100 stops
                // at 0.
                Assert.Equal(18, compensator.Level);
                compensator.LevelBump(-100);
                Assert.Equal(0, compensator.Level);
            }
            finally
            {
                Compensator.SkipIO = false;
            }
        }

        [Fact]
        public void TheStakeControllerStaysInItsBoundsAndSetsStakesByIndexOrValue()
        {
            var stakes = new StakeController();
            stakes.DecreaseStake();
            Assert.Equal(25, (long)stakes.CurrentStake);
            stakes.SetStake(stakes.Stakes.Count - 1);
            stakes.IncreaseStake();
            Assert.Equal(10000, (long)stakes.CurrentStake);
            // An index or a Currency value both set the stake: 150 gives index 3, and 123, not a
            // listed stake, also gives 3.
            stakes.SetStake((Currency)150);
            Assert.Equal(3, stakes.CurrentStakeIndex);
            stakes.SetStake((Currency)123);
            Assert.Equal(3, stakes.CurrentStakeIndex);
            Assert.Throws<ArgumentOutOfRangeException>(() => stakes.SetStake(stakes.Stakes.Count));
        }

        [Fact]
        public void ProgressivePotsGrowByScaledIncrementsAndResetToDefaults()
        {
            var changes = new List<Tuple<ProgressiveData.ProgressiveType, long, long>>();
            Action<ProgressiveData.ProgressiveType, long, long> record = (t, n, o) => changes.Add(Tuple.Create(t, n, o));
            // The event is static, so the recorder is removed in finally.
            ProgressiveData.OnValueChange += record;
            try
            {
                foreach (ProgressiveData.ProgressiveType type in Enum.GetValues(typeof(ProgressiveData.ProgressiveType)))
                {
                    ProgressiveData.ResetPot(type);
                }
                Assert.Equal(new long[] { 500, 5000, 10000 }, ProgressiveData.GetPotValues().Select(c => (long)c));
                ProgressiveData.IncrementPots(new[] { 0.5, 0.25, 0.75 });
                ProgressiveData.IncrementPots(new[] { 0.5, 0.25, 0.75 });
                // Fractions carry over between calls: two rounds add 1, 0.5 and 1.5, shown as
                // whole credits: 501, 5000 and 10001.
                Assert.Equal(new long[] { 501, 5000, 10001 }, ProgressiveData.GetPotValues().Select(c => (long)c));
                changes.Clear();
                ProgressiveData.ResetPot(ProgressiveData.ProgressiveType.GOLD);
                // The change event carries the type, then the new value, then the old one:
                // resetting gold reports 10000 replacing 10001.
                Assert.Equal(Tuple.Create(ProgressiveData.ProgressiveType.GOLD, 10000L, 10001L), changes.Single());
            }
            finally
            {
                ProgressiveData.OnValueChange -= record;
            }
        }

        [Fact]
        public void TheGameControllerRefusesAStartWithoutCreditOrDuringAGame()
        {
            var controller = new GameController();
            long bank = _Game.Bank;
            // With the whole bank staked away, a start must fail and take nothing; finally returns
            // the credit even if an assertion fails.
            PalGateway.ActivePal.NormalBankStake(bank);
            try
            {
                Assert.Throws<InvalidOperationException>(() => controller.StartNewGame(false));
                Assert.Equal(0, _Game.Bank);
            }
            finally
            {
                PalGateway.ActivePal.NormalBankWin(bank);
            }
            controller.StartNewGame(false);
            Assert.Throws<InvalidOperationException>(() => controller.StartNewGame(false));
            controller.EndGame();
            // A second start during a game fails too; after the one game the bank is down by 25.
            Assert.Equal(bank - 25, _Game.Bank);
        }

        [Fact]
        public void BelowTheLowestStakePlayIsGoneAndCreditIsOffered()
        {
            _Game.SetStake(25);
            long bank = _Game.Bank;
            // Leaving only the lowest stake of 25 means a forced losing round ends below it.
            PalGateway.ActivePal.NormalBankStake(bank - 25);
            _Game.Force(Game.Core.GameClasses.Objects.Debug.ForcerController.ForceType.FORCE_LOSE);
            _Game.PlayRound();
            _Game.StopForcing();
            Assert.DoesNotContain("PlayBtn", _Game.Buttons);
            Assert.DoesNotContain("AutoplayBtn", _Game.Buttons);
            Assert.Contains("Get Credit!", _Game.Texts("TextPrinter"));
            PalGateway.ActivePal.NormalBankWin(bank - 25);
            _Game.Wait(1);
            Assert.Contains("PlayBtn", _Game.Buttons);
        }

        [Fact]
        public void AutoplayPlaysRoundsUntilSwitchedOff()
        {
            _Game.SetStake(25);
            // Forced losing rounds run under autoplay for 40 seconds; after the second tap, up to
            // 120 seconds are allowed for the last round to finish.
            _Game.Force(Game.Core.GameClasses.Objects.Debug.ForcerController.ForceType.FORCE_LOSE);
            int mark = _Game.Mark();
            _Game.Tap("AutoplayBtn");
            _Game.Wait(40);
            _Game.Tap("AutoplayBtn");
            _Game.StopForcing();
            Assert.True(_Game.WaitFor("GSIdle", 120));
            Assert.True(_Game.StatesSince(mark).Count(s => s == "GSSpinning") >= 3);
            mark = _Game.Mark();
            _Game.Wait(10);
            Assert.DoesNotContain("GSSpinning", _Game.StatesSince(mark));
        }
    }
}
