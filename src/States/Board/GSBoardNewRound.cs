/*
 * Starts a new board round: it increments the board round counter on the current round model and
 * sets the board wait-input state as the one to follow.
 */
using Game.Core.GameClasses.Objects.CurrencyField;
using Kraken.Core.Assets;
using Kraken.Core.Audio;
using Kraken.Core.GameLogic.States;

namespace Game.Core.GameClasses.States.Board
{
    public class GSBoardNewRound : TemplateState<GSBoardNewRound>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            Game.GameController.CurrentRoundModel.IncrementBoardRound();

            SetNextGameState(GSBoardWaitInput.Instance);
        }

        protected override void OnExit()
        {
            base.OnExit();
        }
    }
}
