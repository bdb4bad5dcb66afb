/*
 * Tests the free-credit timers and payouts. The timer tests write tick values into DataManager
 * game values, read the result through a FreeCreditButton or the main scene's share checks, and
 * then put the saved values back. The menu test taps each credit button and expects 500 credit
 * once per button. The coin test checks that Cashbox.CreateCoins produces coins whose values sum
 * to the amount. The last test expects a played round to add one to the games count of a fresh
 * StatsTracker.
 */
using System;
using System.Linq;
using Cops.Core.GameClasses.Controller;
using Game.Core.GameClasses.Objects;
using Kraken.Core.GameLogic;
using Kraken.Core.Platform;
using OpenTK;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class FreeCreditTests
    {
        private readonly GameFixture _Game;

        public FreeCreditTests(GameFixture game)
        {
            _Game = game;
        }

        /// <summary>
        /// The last-press ticks are written before the button is built, and the button is disposed
        /// after reading, so each call reads the value just set. With null the time is negative,
        /// meaning credit is already due.
        /// </summary>
        private static TimeSpan TimeTilFreeCredit(object pressedTicks)
        {
            DataManager.SetGameValue("FreeCreditTime", pressedTicks);
            var button = new FreeCreditButton("Graphics/GameWide/Reelscreen/SYMS/SYM_FREE_SPIN/", "SYM_FREE_SPINS_CLOSED.png", "SYM_FREE_SPINS_OPEN.png");
            var time = button.TimeTilFreeCredit();
            button.Dispose();
            return time;
        }

        [Fact]
        public void FreeCreditIsDueFourHoursAfterTheLastPress()
        {
            // The saved value is restored in finally, so a failed assertion does not leave a
            // changed press time in the shared game.
            object saved = DataManager.GetGameValue("FreeCreditTime");
            try
            {
                Assert.True(TimeTilFreeCredit(null) < TimeSpan.Zero);
                // A press made now must be due in just under four hours, with a minute of slack
                // for the time between reading DateTime.Now and the check.
                Assert.InRange(TimeTilFreeCredit(DateTime.Now.Ticks), TimeSpan.FromHours(4) - TimeSpan.FromMinutes(1), TimeSpan.FromHours(4));
                Assert.True(TimeTilFreeCredit((DateTime.Now - TimeSpan.FromHours(4)).Ticks) <= TimeSpan.Zero);
            }
            finally
            {
                DataManager.SetGameValue("FreeCreditTime", saved);
            }
        }

        [Fact]
        public void SharesPayOnlyFourHoursApart()
        {
            foreach (var key in new[] { "TwitterTicks", "FacebookTicks" })
            {
                // Both share checks get the same three cases: no stored ticks pays, a share made
                // just now does not, and one made 4.1 hours ago pays again.
                Func<bool> check = key == "TwitterTicks" ? (Func<bool>)CoreGame.MainScene.CheckTwitterButtonFreeCredit : CoreGame.MainScene.CheckFacebookButtonFreeCredit;
                object saved = DataManager.GetGameValue(key);
                DataManager.SetGameValue(key, null);
                Assert.True(check());
                DataManager.SetGameValue(key, DateTime.Now.Ticks);
                Assert.False(check());
                DataManager.SetGameValue(key, (DateTime.Now - TimeSpan.FromHours(4.1)).Ticks);
                Assert.True(check());
                DataManager.SetGameValue(key, saved);
            }
        }

        [Fact]
        public void TheMenuPaysFreeCreditAndSharesOnceAndTheStoreRatingPaysToo()
        {
            _Game.Tap("MenuBtn");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            foreach (var button in new[] { "FreeCreditButton", "TwitterButton", "FacebookButton" })
            {
                long bank = _Game.Bank;
                _Game.Tap(button);
                _Game.Wait(1);
                // Each of the three buttons pays 500 once. If the button is still shown it is
                // tapped again and must pay nothing more.
                Assert.Equal(bank + 500, _Game.Bank);
                if (_Game.Buttons.Contains(button))
                {
                    _Game.Tap(button);
                    _Game.Wait(1);
                }
                Assert.Equal(bank + 500, _Game.Bank);
            }
            // After the free-credit tap the menu shows a countdown starting at 03:59, four hours
            // less the seconds already waited.
            Assert.Contains(_Game.Texts("TextPrinter"), t => t.StartsWith("Next free credit in 03:59:"));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));

            long before = _Game.Bank;
            // Reporting a rating through the active platform layer must add 500 at once, with no
            // wait.
            PalGateway.ActivePal.ReportAppRated();
            Assert.Equal(before + 500, _Game.Bank);
        }

        [Fact]
        public void PaidCreditFallsAsCoinsWorthExactlyTheAmount()
        {
            foreach (long value in new long[] { 1, 1234 })
            {
                var before = Coin.GetListOfActiveCoins();
                // Amounts 1 and 1234 test the smallest amount and a larger one. Only coins that
                // were not active before the call are summed. They are then disposed and the
                // temporary credit reset.
                Cashbox.CreateCoins(value, new Vector2(960, 0), Vector2.Zero, Vector4.Zero, true);
                var coins = Coin.GetListOfActiveCoins().Except(before).ToList();
                Assert.Equal(value, coins.Sum(c => (long)c.Value));
                coins.ForEach(c => c.Dispose(false));
            }
            CoreGame.MainScene.Cashbox.ResetTempCredit();
        }

        [Fact]
        public void LifetimeStatsCountThePlayedRounds()
        {
            long games = new StatsTracker().GetGamesCount();
            _Game.PlayRound();
            Assert.Equal(games + 1, new StatsTracker().GetGamesCount());
        }
    }
}
