/*
 * Plays the robber reveal on the reels before the board feature starts. On entry it collects the
 * robber symbols in the reel windows, starts the alarm and animates them. Two seconds later a
 * timed callback stops them and the alarm, then moves to GSBoardTransitionIn. The start and
 * autoplay buttons are disabled and autoplay is switched off at once, while the animation is still
 * running.
 */
using Game.Core.GameClasses.Objects.Reels.Symbols;
using Game.Core.GameClasses.States.Board.Robber;
using Kraken.Core.Audio;
using Kraken.Core.Events;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Input;
using Kraken.Core.Layout;
using System;
using System.Linq;

namespace Game.Core.GameClasses.States.Board
{
    public class GSBoardShowOnReels : TemplateState<GSBoardShowOnReels>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            // A symbol is kept only if its stats symbol is 'R' and it is a RobberSymbol, so an 'R'
            // of any other type is not animated.
            var robberSymbols = Game.MainScene.Reelset.GetReels().SelectMany(reel => reel.GetWindowSymbols().Where(s => s.GetStatsSymbol() == 'R')).OfType<RobberSymbol>().ToList();
            AudioManager.PlayAudio("RobberAlarm");
            foreach (var robber in robberSymbols)
            {
                robber.Animate();
            }
            // The lambda captures this local list, so the symbols stopped are exactly the ones
            // animated above. It fires two seconds after entry.
            new TimedCallback(TimeSpan.FromSeconds(2f), () =>
            {
                foreach (var robber in robberSymbols)
                {
                    robber.StopAnimating();
                }
                AudioManager.StopAudio("RobberAlarm");
                robberSymbols.Clear();
                robberSymbols = null;

                SetNextGameState(GSBoardTransitionIn.Instance);
            });

            Game.MainScene.StartButton.InputEnabled = false;
            Game.MainScene.StartButton.State = Button.ButtonState.DISABLED;
            Game.MainScene.AutoplayButton.InputEnabled = false;
            Game.MainScene.AutoplayButton.State = Button.ButtonState.DISABLED;

            // Autoplay is cleared along with the button lock.
            Game.GameController.AutoplayActive = false;
        }

        protected override void OnExit()
        {
            base.OnExit();
        }
    }
}
