/*
 * Pays out the board feature's total win and then closes the board. Both currency fields get the
 * same animation time, so the board total counts down while the winnings count up. When the
 * winnings animation finishes, the winnings fake value is raised to match and a text bounces
 * inside the board. The bounce's completion lowers the prison bars, and the end of their scaling
 * animation fades to the board transition-out state.
 */
using System;
using System.Collections.Generic;
using Game.Core.GameClasses.Objects.CurrencyField;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.Graphics.Animation;
using Kraken.Core.Graphics.Animation.Actions;
using Kraken.Core.Interfaces;
using Kraken.Core.Layout;
using Kraken.Core.GameLogic.States;
using Kraken.Core.GameLogic.States.BuiltIn;
using OpenTK;

namespace Game.Core.GameClasses.States.Board
{
    public class GSBoardShowFinalWin : TemplateState<GSBoardShowFinalWin>
    {
        private const float LOWER_BAR_TIME = 1.3f;

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            Game.MainScene.WinningsCurrencyField.AnimationTime = TimeSpan.FromMilliseconds(3109);
            Game.BoardScene.BoardFeatureCurrencyField.AnimationTime = TimeSpan.FromMilliseconds(3109);
            AudioManager.PlayAudio("BoardCountUp", -1, 1f, 1f, false);
            // The board field is changed by the negated total so the two fields move by equal and
            // opposite amounts. For example, a total of 500 takes 500 off the board field and adds
            // 500 to the winnings.
            Game.BoardScene.BoardFeatureCurrencyField.ChangeValueBy(-Game.GameController.CurrentRoundModel.CurrentSpin.BoardData.TotalWon, false);
            Game.MainScene.WinningsCurrencyField.ChangeValueBy(Game.GameController.CurrentRoundModel.CurrentSpin.BoardData.TotalWon, false,
                () =>
                {
                    Game.MainScene.WinningsCurrencyField.FakeValue += Game.GameController.CurrentRoundModel.CurrentSpin.BoardData.TotalWon;
                    Game.BoardScene.BounceTextInsideBoard(Game.BoardScene.FairCop, false, false, LowerPrisonBars);
                });
        }

        protected void LowerPrisonBars()
        {
            List<IScalable> scalableBits = new List<IScalable>();

            foreach (var prisonBar in Game.BoardScene.PrisonBars)
            {
                prisonBar.Visible = true;
                scalableBits.Add(prisonBar);
            }
            AudioManager.PlayAudio("EndBoardBars", -1, 1f, 1f, false);
            // The bars stretch vertically from scale 1 to 7 over LOWER_BAR_TIME. The half-second
            // fade to the transition-out state is queued only on completion, with the main scene
            // passed in to be shown again.
            AnimationController.AddScalingAction(scalableBits, new Vector2(1, 1), new Vector2(1, 7), LOWER_BAR_TIME, TAction.AnimType.LINEAR, TAction.AnimType.LINEAR, delegate
            {
                List<Scene> showBack = new List<Scene> {Game.MainScene,};
                //End Board!
                SetNextGameState(new Fader(this, GSBoardTransitionOut.Instance, TimeSpan.FromSeconds(0.5f), null, showBack));
            });
        }
    }
}
