/*
 * Tests the store opened from the options menu in the shared game: its pack-row count, and that a
 * purchase changes credit and PurchaseCount only on a paid answer. Pack rows are touch targets
 * named Button.
 */
using System.Linq;
using Kraken.Core.GameLogic;
using Kraken.Core.Platform.IAP;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class StoreTests
    {
        private readonly GameFixture _Game;

        public StoreTests(GameFixture game)
        {
            _Game = game;
        }

        /// <summary>Opens the store from the options menu; the pack rows are the store's last buttons.</summary>
        private int OpenStore()
        {
            _Game.Tap("MenuBtn");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            // Buttons already named Button before the store opens are counted, so the difference
            // is the store's rows.
            int before = _Game.Buttons.Count(b => b == "Button");
            _Game.Tap("StoreButton");
            Assert.True(_Game.WaitFor("GSStoreWaitInput"));
            return _Game.Buttons.Count(b => b == "Button") - before;
        }

        private void CloseStore()
        {
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
        }

        /// <summary>Taps the first pack (5000 credits) and waits for the answer.</summary>
        private void BuyFirstPack(int rows)
        {
            int firstRow = _Game.Buttons.Count(b => b == "Button") - rows;
            // The rows come last, so the first row's index among the Button targets is the total
            // minus the row count; with 9 rows out of 12, that is 3.
            _Game.Tap("Button", firstRow);
            Assert.Equal("GSStorePurchasing", _Game.State);
            // The purchasing state must show right after the tap and give way to the store again
            // within five seconds.
            Assert.True(_Game.WaitFor("GSStoreWaitInput", 5));
        }

        [Fact]
        public void APurchaseCreditsThePackOnlyWhenThePlatformAnswersPaid()
        {
            int rows = OpenStore();
            Assert.Equal(9, rows);
            long bank = _Game.Bank;
            object count = DataManager.GetGameValue("PurchaseCount");
            BuyFirstPack(rows);
            Assert.Equal(bank, _Game.Bank);
            Assert.Equal(count, DataManager.GetGameValue("PurchaseCount"));

            // The paid answer is static, so it is switched back off in finally.
            PurchaseManager.SetAnswerPaidForTests(true);
            try
            {
                BuyFirstPack(rows);
            }
            finally
            {
                PurchaseManager.SetAnswerPaidForTests(false);
            }
            Assert.Equal(bank + 5000, _Game.Bank);
            // A first purchase finds no saved count, which is taken as 0.
            Assert.Equal(((int?)count ?? 0) + 1, DataManager.GetGameValue("PurchaseCount"));
            CloseStore();
        }

        [Fact]
        public void APackTheStoreDoesNotListGetsNoRow()
        {
            // The billing service answers for the products first asked about: all packs but the last.
            PurchaseManager.IsProductDataAvaliable(CoreGame.GameController.PurchaseIds.Take(8).ToList());
            Assert.Equal(8, OpenStore());
            CloseStore();
        }
    }
}
