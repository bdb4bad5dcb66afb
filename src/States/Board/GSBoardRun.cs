/*
 * Base for board-movement states. On entry it starts the board run sound, moves the subclass's
 * character by the subclass's dice roll, then stops the sound and runs the subclass's finishing
 * action.
 */
using System;
using Game.Core.GameClasses.Objects.BoardFeature;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic.States;

namespace Game.Core.GameClasses.States.Board
{
    public abstract class GSBoardRun : GameState
    {
        protected abstract BoardCharacter GetBoardCharacter();
        protected abstract int GetDiceRoll();
        protected abstract Action FinishedMovingAction();

        protected GSBoardRun(string name) : base(name)
        {
        }

        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            AudioManager.PlayAudio("BoardRun", -1);

            GetBoardCharacter().MoveAlongBoard(GetDiceRoll(), () =>
            {
                AudioManager.StopAudio("BoardRun");
                // The finishing action is requested only once movement ends, and it may be null,
                // so it is invoked through the null-conditional operator.
                FinishedMovingAction()?.Invoke();
            });
        }
    }
}
