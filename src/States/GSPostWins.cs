/*
 * Passes straight through, naming itself on the state printer and queuing GSCheckForFeatures.
 */
using System.Timers;
using Kraken.Core.GameLogic;

namespace Game.Core.GameClasses.States
{
	public class GSPostWins : TemplateState<GSPostWins>
	{
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			SetNextGameState(GSCheckForFeatures.Instance);
		}
	}
}
