/*
 * Starts the looping ID parade music, which GSBoardIDParadeWaitInput stops, and queues that state
 * straight away.
 */
using Kraken.Core.Audio;
using Kraken.Core.GameLogic.States;

namespace Game.Core.GameClasses.States.Board.IDParade
{
    public class GSBoardIDParadeStart : TemplateState<GSBoardIDParadeStart>
    {
        protected override void OnEnter()
        {
            Game.StatePrinter.Text = StateName;

            AudioManager.PlayAudio("IDParadeMusic", -1, 1f, 1f, true);
            ActivateIDParade();
        }

        protected void ActivateIDParade()
        {
            SetNextGameState(GSBoardIDParadeWaitInput.Instance);
        }
    }
}
