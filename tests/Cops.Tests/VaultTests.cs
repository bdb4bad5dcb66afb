/*
 * Tests the progressive vault: how often each pot colour is built and what it pays, then a forced
 * vault feature played through the shared game from PlayBtn to idle.
 */
using System.Linq;
using Game.Core.GameClasses.Objects.Achievements;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Stats.Data;
using Game.Core.GameClasses.Stats.Factories;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class VaultTests
    {
        private readonly GameFixture _Game;

        public VaultTests(GameFixture game)
        {
            _Game = game;
        }

        [Fact]
        public void ThePotIsGreenRedOrGoldByItsBandsAndPaysItsCurrentValue()
        {
            // 3000 pots are built straight from the factory; each must pay its colour's current
            // pot value.
            var pots = Enumerable.Range(0, 3000).Select(i => ProgressiveFactory.BuildProgressiveModel(CoreGame.GameController.GameFactory)).ToList();
            Assert.All(pots, p => Assert.Equal(ProgressiveData.GetPotValue(p.Type), p.TotalWon));
            // The colour shares must land near one half, three tenths and one fifth, within five
            // points either way.
            Assert.InRange(pots.Count(p => p.Type == ProgressiveData.ProgressiveType.GREEN) / 3000.0, 0.45, 0.55);
            Assert.InRange(pots.Count(p => p.Type == ProgressiveData.ProgressiveType.RED) / 3000.0, 0.25, 0.35);
            Assert.InRange(pots.Count(p => p.Type == ProgressiveData.ProgressiveType.GOLD) / 3000.0, 0.15, 0.25);
        }

        [Fact]
        public void AVaultFeaturePaysThePotAndResetsIt()
        {
            _Game.SetStake(100);
            _Game.Force(ForcerController.ForceType.FORCE_PROGRESSIVE_FEATURE);
            // Red and gold were won before: the green pot completes the set.
            CoreGame.PreviouslyWonPots = new int?[] { 0, 1, 1 };
            long before = _Game.Bank;
            int mark = _Game.Mark();
            _Game.Tap("PlayBtn");
            _Game.PlayUntil(() => _Game.State == "GSVaultWaitInput");
            _Game.Wait(0.5);
            // One vault is lit at a time: the one that Start picks.
            Assert.Single(CoreGame.VaultScene.VaultBars, b => b.Visible);
            _Game.PlayUntil(() => _Game.State == "GSIdle" && _Game.StatesSince(mark).Contains("GSEndGame"));
            var states = _Game.StatesSince(mark);
            _Game.StopForcing();
            var spin = CoreGame.GameController.CurrentRoundModel.CurrentSpin;
            // The ten states from the reel show through the fade back are matched in order,
            // ignoring what came before.
            Assert.Equal(new[] { "GSVaultShowOnReels", "GSSwitchToVaultScene", "Fader", "GSVaultStart", "GSVaultWaitInput", "GSVaultOpenVault",
                "GSVaultShowResult", "GSVaultTransferWinnings", "GSVaultBackToMainScreen", "Fader" }, states.SkipWhile(s => s != "GSVaultShowOnReels").Take(10));
            Assert.Equal(ProgressiveData.ProgressiveType.GREEN, spin.ProgressiveData.Type);
            // After paying, the green pot is back at its default of 500.
            Assert.Equal("500", _Game.Text("GreenPotText"));
            Assert.Equal(1, (int)Kraken.Core.GameLogic.DataManager.GetGameValue("AchWonGreenPot"));
            // Winning green with red and gold already won counts the green achievement once and
            // reaches the all-pots level 1.0.
            Assert.Contains(1.0, Achievements.WinAllPots.GetLevelsAchieved());
            // The bank falls by the stake of 100 and rises by the round's win after the gamble
            // step.
            Assert.Equal(before - 100 + (long)spin.PostGambleWin, _Game.Bank);
        }
    }
}
