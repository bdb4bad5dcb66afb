/*
 * After each free spin, advances the free-spin count and sends play to GSFreespinsWaitInput while
 * spins remain, or to GSFreespinEnd once none are left.
 */
using Game.Core.GameClasses.Scenes;
using Kraken.Core.Input;
using Kraken.Core.Events;

namespace Game.Core.GameClasses.States.Freespins
{
	public class GSFreespinsNewRound : TemplateState<GSFreespinsNewRound>
	{
		/// Enter the State.
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;

			Game.GameController.CurrentRoundModel.IncrementFreeSpins();
			if( Game.GameController.CurrentRoundModel.FreeSpinsRemaining() )
			{
				SetNextGameState( GSFreespinsWaitInput.Instance );
			}
			else
			{
				SetNextGameState( GSFreespinEnd.Instance );
			}
		}
	}
}
