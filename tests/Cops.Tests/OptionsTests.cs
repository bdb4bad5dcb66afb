/*
 * Exercises the options menu in the shared running game: closing it, starting a single round from
 * it, saving the gamble and sound settings, and the help win plan and page wrap. Each test ends
 * back in GSIdle, the state the next test expects.
 */
using System.Linq;
using System.Reflection;
using Kraken.Core.GameLogic;
using Xunit;
using CoreGame = Game.Core.Game;

namespace Cops.Tests
{
    [Collection("Game")]
    public class OptionsTests
    {
        private readonly GameFixture _Game;

        public OptionsTests(GameFixture game)
        {
            _Game = game;
        }

        private void OpenMenu()
        {
            _Game.Tap("MenuBtn");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
        }

        [Fact]
        public void TheMenuOpensAndClosesWithBackOrWithPlayForOneRound()
        {
            OpenMenu();
            Assert.Superset(new[] { "StoreButton", "HelpButton", "TwitterButton", "AchievementsButton", "LeaderboardButton", "FacebookButton", "SoundButton", "GambleButton" }.ToHashSet(), _Game.Buttons.ToHashSet());
            int mark = _Game.Mark();
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
            // Back must pass through exactly one closing state before idle, with no other state
            // printed in between.
            Assert.Equal(new[] { "GSCloseOptionsMenu", "GSIdle" }, _Game.StatesSince(mark));

            OpenMenu();
            mark = _Game.Mark();
            _Game.Tap("PlayBtn");
            // Tapping PlayBtn in the menu raises the one-game flag, which is checked right after
            // the tap's two frames.
            Assert.True(CoreGame.MainScene.StartOneGame);
            _Game.PlayUntil(() => _Game.State == "GSIdle" && _Game.StatesSince(mark).Contains("GSEndGame"));
            _Game.Wait(5);
            // Five more seconds give a second round time to start; one spin and a cleared flag
            // mean only one round ran.
            Assert.Equal(1, _Game.StatesSince(mark).Count(s => s == "GSSpinning"));
            Assert.False(CoreGame.MainScene.StartOneGame);
        }

        [Fact]
        public void TheGambleAndSoundSettingsAreSaved()
        {
            OpenMenu();
            bool gamble = CoreGame.GameController.GambleActive;
            _Game.Tap("GambleButton");
            // Each gamble tap flips the live setting and the saved GambleState together; the
            // second tap returns both to where the test found them.
            Assert.Equal(!gamble, CoreGame.GameController.GambleActive);
            Assert.Equal(!gamble, DataManager.GetGameValue("GambleState"));
            _Game.Tap("GambleButton");
            Assert.Equal(gamble, DataManager.GetGameValue("GambleState"));
            _Game.Tap("SoundButton");
            int level = (int)((Kraken.Core.GameLogic.Misc.VolumeControl)CoreGame.OptionsScene.SoundButton).CurrentLevel;
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
            // The sound level is read from the button after its tap and must reach SoundState by
            // the time the menu closes, then come back on the button when the menu reopens.
            Assert.Equal(level, DataManager.GetGameValue("SoundState"));
            OpenMenu();
            Assert.Equal(level, (int)((Kraken.Core.GameLogic.Misc.VolumeControl)CoreGame.OptionsScene.SoundButton).CurrentLevel);
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
        }

        [Fact]
        public void HelpPagesWrapRoundAndTheWinPlanFollowsTheStake()
        {
            _Game.SetStake(25);
            OpenMenu();
            _Game.Tap("HelpButton");
            Assert.True(_Game.WaitFor("GSHelpPageOpen"));
            Assert.DoesNotContain("AutoplayBtn", _Game.Buttons);
            foreach (int stake in new[] { 25, 100 })
            {
                _Game.SetStake(stake);
                string handler = CoreGame.GameController.StakeController.CurrentStakeModel.WinHandlerName;
                foreach (char symbol in "CAKQJT")
                {
                    foreach (int count in new[] { 3, 4, 5 })
                    {
                        // Each value text is the table pay times the stake over 100 in whole
                        // numbers: a pay of 40 at stake 25 shows 10.
                        Assert.Equal((SpinTests.Pay(handler, symbol, count) * stake / 100).ToString(), _Game.Text($"{symbol}{count}ValueText"));
                    }
                }
            }
            var counter = typeof(Game.Core.GameClasses.Scenes.SHelpScene).GetField("_PageCounter", BindingFlags.NonPublic | BindingFlags.Instance);
            _Game.Tap("PreviousPageBtn");
            _Game.Wait(1);
            Assert.Equal(6, counter.GetValue(CoreGame.HelpScene));
            _Game.Tap("NextPageBtn");
            _Game.Wait(1);
            _Game.Tap("NextPageBtn");
            _Game.Wait(1);
            // Previous on the opening page wraps to counter 6, and two Nexts from there pass the
            // wrap again and land on 1.
            Assert.Equal(1, counter.GetValue(CoreGame.HelpScene));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSInputOptionsMenu"));
            _Game.Tap("OptionsBackButton");
            Assert.True(_Game.WaitFor("GSIdle"));
            Assert.Contains("AutoplayBtn", _Game.Buttons);
            Assert.Contains("PlayBtn", _Game.Buttons);
        }
    }
}
