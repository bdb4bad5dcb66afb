/*
 * Tests the free-spins feature. FreespinsFactory must take the spin count from the FreeSpinsX
 * distribution for the safe count, total only the initial spins, and append the spins of any
 * retrigger after them. A forced free-spins round in the game must pass through the pick, start
 * and input states. It must spin once per free spin plus the trigger spin, and bank the round's
 * whole win.
 */
using System.Linq;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Stats.Factories;
using Kraken.Core.Platform;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class FreeSpinsTests
    {
        private readonly GameFixture _Game;

        public FreeSpinsTests(GameFixture game)
        {
            _Game = game;
        }

        [Fact]
        public void FreeSpinsCountComesFromTheDistributionWithRetriggersAppended()
        {
            var factory = CoreGame.GameController.GameFactory;
            var stake = CoreGame.GameController.StakeController.Stakes[2];
            bool retriggered = false;
            for (int i = 0; i < 1500; i++)
            {
                // Safe counts cycle through 3, 4 and 5. At least one of the 1500 builds must
                // include a retrigger, or the append check would never see appended spins.
                int safes = 3 + i % 3;
                var model = FreespinsFactory.BuildFreeSpinsModel(factory, stake, safes);
                Assert.Contains(model.NumberOfSpins, factory.GetDistribution("FreeSpinsX" + safes).Values);
                var initial = model.Spins.Take(model.NumberOfSpins).ToList();
                // TotalWon sums only the first NumberOfSpins spins. With 10 spins and a retrigger,
                // 10 spins are summed and the retrigger's spins follow them.
                Assert.Equal(initial.Aggregate((Currency)0, (sum, s) => sum + s.PreGambleWin), model.TotalWon);
                var appended = initial.Where(s => s.FreeSpinsTriggered).SelectMany(s => s.FreeSpinsData.Spins).ToList();
                // Retrigger spins are appended in the order of the initial spins that triggered
                // them.
                Assert.Equal(appended, model.Spins.Skip(model.NumberOfSpins));
                retriggered |= appended.Count > 0;
            }
            Assert.True(retriggered);
        }

        [Fact]
        public void AFreeSpinsFeaturePlaysEverySpinAndBanksTheWholeRound()
        {
            _Game.SetStake(100);
            _Game.Force(ForcerController.ForceType.FORCE_FREESPINS);
            long before = _Game.Bank;
            var states = _Game.PlayRound();
            _Game.StopForcing();
            var round = CoreGame.GameController.CurrentRoundModel;
            Assert.False(round.InFreeSpins());
            var spins = round.CurrentSpin.FreeSpinsData.Spins;
            Assert.Equal(new[] { "GSFreespinsPickVault", "GSFreespinsStart", "GSFreespinsWaitInput", "GSSpinning" },
                states.SkipWhile(s => s != "GSFreespinsPickVault").Take(4));
            // The extra GSSpinning is the base-game spin that triggered the feature.
            Assert.Equal(1 + spins.Count, states.Count(s => s == "GSSpinning"));
            Assert.Equal(spins.Count, states.Count(s => s == "GSFreespinsNewRound"));
            Assert.Equal(new[] { "GSFreespinEnd", "GSPreEndGame", "GSEndGame", "GSIdle" }, states.Skip(states.Count - 4));
            Assert.Equal(before - 100 + (long)round.PreGambleWin, _Game.Bank);
        }
    }
}
