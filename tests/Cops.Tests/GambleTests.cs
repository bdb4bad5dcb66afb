/*
 * Tests the gamble. The factory's ShouldWinGamble must win with odds of its first argument over
 * its second, and a forced big win must show GSBigWin and be banked once. With gamble on, the
 * save, gamble and collect taps must bank exactly the collect figure. SetGamble taps the menu
 * option only when the current setting differs from the wanted one. GambleRound plays a forced win
 * up to the Gamble state and returns -1 if the round ends at GSIdle instead, otherwise 1 or 0 from
 * the play callback.
 */
using System.Linq;
using Game.Core.GameClasses.Objects.Debug;
using Kraken.Core.GameLogic;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class GambleTests
    {
        private readonly GameFixture _Game;

        public GambleTests(GameFixture game)
        {
            _Game = game;
        }

        [Fact]
        public void TheGambleWinsWithChanceStakeOverGambleTo()
        {
            var factory = CoreGame.GameController.GameFactory;
            // Equal arguments must always win and a first argument of 0 must never win, checked
            // 200 times each.
            Assert.True(Enumerable.Range(0, 200).All(i => factory.ShouldWinGamble(40, 40)));
            Assert.True(Enumerable.Range(0, 200).All(i => !factory.ShouldWinGamble(0, 40)));
            // 10 over 40 is a 0.25 chance, so over 4000 draws the win rate must land between 0.2
            // and 0.3.
            double rate = Enumerable.Range(0, 4000).Count(i => factory.ShouldWinGamble(10, 40)) / 4000.0;
            Assert.InRange(rate, 0.2, 0.3);
        }

        [Fact]
        public void ABigWinShowsItsSceneAndIsBankedOnce()
        {
            _Game.SetStake(100);
            _Game.Force(ForcerController.ForceType.FORCE_BIG_WIN);
            long before = _Game.Bank;
            var states = _Game.PlayRound();
            _Game.StopForcing();
            // The big-win scene comes straight after the spin and before the wins are shown.
            Assert.Equal(new[] { "GSForcer", "GSSpinning", "GSBigWin", "GSShowWins" }, states.Take(4));
            Assert.Equal(before - 100 + (long)CoreGame.GameController.CurrentRoundModel.PreGambleWin, _Game.Bank);
        }

        private void SetGamble(bool on)
        {
            // The option flips on each tap, so tapping only when it differs makes repeated calls
            // harmless.
            if (CoreGame.GameController.GambleActive == on)
            {
                return;
            }
            _Game.Tap("MenuBtn");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("GambleButton");
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
        }

        /// <summary>Plays a winning round of the type into the gamble, then hands over to the player.</summary>
        private long GambleRound(ForcerController.ForceType type, System.Func<bool> play)
        {
            _Game.Force(type);
            _Game.Tap("PlayBtn");
            Assert.True(_Game.WaitFor("GSSpinning"));
            _Game.StopForcing();
            // A forced win can still end at GSIdle without a gamble, so either state ends the
            // wait. The -1 then tells the caller to skip that round.
            _Game.PlayUntil(() => _Game.State == "Gamble" || _Game.State == "GSIdle");
            if (_Game.State == "GSIdle")
            {
                return -1;
            }
            _Game.Wait(1);
            // The win at stake is not shown as credit while it is gambled.
            Assert.Equal(_Game.Bank.ToString(), _Game.Text("MainCreditText"));
            return play() ? 1 : 0;
        }

        [Fact]
        public void AGambleBanksTheGambledAmountOrTheSavedPart()
        {
            SetGamble(true);
            _Game.SetStake(100);
            bool collected = false, lost = false;
            // Plays up to 40 rounds and stops once one gamble was collected with stake left and
            // one ended lost. The first round is a free-spins win and the rest are any win.
            for (int round = 0; round < 40 && !(collected && lost); round++)
            {
                long before = _Game.Bank;
                long totalWon = CoreGame.CurrentTotalWon;
                long expected = 0;
                bool thisCollected = false;
                long result = GambleRound(round == 0 ? ForcerController.ForceType.FORCE_FREESPINS : ForcerController.ForceType.FORCE_ANY_WIN, () =>
                {
                    long stake = long.Parse(_Game.Text("Container_Gamble_Stake"));
                    // Part of the stake is saved while it is at least 2 and no round has been lost
                    // yet. Once a round is lost, later rounds gamble the whole stake.
                    if (stake >= 2 && !lost)
                    {
                        _Game.Tap("GambleButton_Save");
                    }
                    long saved = long.Parse(_Game.Text("Container_Gamble_Save"));
                    _Game.Tap("GambleButton_Gamble");
                    _Game.Wait(2);
                    // The collect figure after the gamble is what the round pays, whether the
                    // gamble won or lost.
                    long total = long.Parse(_Game.Text("Container_Gamble_Collect"));
                    // What an interrupted game would pay follows the gamble.
                    Assert.Equal(total, DataManager.GetGameValue("LostCredit"));
                    // Stake left means the gamble was won, so it is collected. With none left only
                    // a saved part is collected, and with neither the test just waits for GSIdle.
                    if (long.Parse(_Game.Text("Container_Gamble_Stake")) > 0)
                    {
                        _Game.Tap("GambleButton_Collect");
                        thisCollected = true;
                    }
                    else if (saved > 0)
                    {
                        _Game.Tap("GambleButton_Collect");
                    }
                    expected = total;
                    return true;
                });
                if (result < 0)
                {
                    continue;
                }
                Assert.True(_Game.WaitFor("GSIdle"));
                // Bank, running total and PostGambleWin must all reflect the collect figure. A
                // stake-100 round that collects 300 raises the bank by 200.
                Assert.Equal(before - 100 + expected, _Game.Bank);
                Assert.Equal(totalWon + expected, CoreGame.CurrentTotalWon);
                Assert.Equal(expected, (long)CoreGame.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin);
                collected |= thisCollected;
                lost |= !thisCollected;
            }
            // Gamble is switched off again, so later tests in the shared game play with it off.
            SetGamble(false);
            Assert.True(collected && lost);
        }

        [Fact]
        public void WithGambleOffAWinGoesStraightToTheEndOfTheGame()
        {
            SetGamble(false);
            _Game.Force(ForcerController.ForceType.FORCE_ANY_WIN);
            var states = _Game.PlayRound();
            _Game.StopForcing();
            // With gamble off no Gamble state is entered, and the win is banked unchanged: the
            // pre-gamble win equals the post-gamble win.
            Assert.DoesNotContain("Gamble", states);
            var spin = CoreGame.GameController.CurrentRoundModel.CurrentSpin;
            Assert.Equal(spin.PreGambleWin, spin.PostGambleWin);
        }
    }
}
