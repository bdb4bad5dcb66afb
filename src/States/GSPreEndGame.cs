/*
 * Goes to the gamble state when gambling is active and the spin has a pre-gamble win. Otherwise it
 * copies the round's pre-gamble win into the post-gamble win and moves to GSEndGame.
 */
using Kraken.Core.GameLogic;

namespace Game.Core.GameClasses.States
{
	public class GSPreEndGame : TemplateState<GSPreEndGame>
	{
		protected override void OnEnter()
		{
			Game.StatePrinter.Text = StateName;
			if (Game.GameController.CurrentRoundModel.CurrentSpin.PreGambleWin > 0 && Game.GameController.GambleActive)
				SetNextGameState(Game.GSGamble);
			else
			{
				Game.GameController.CurrentRoundModel.CurrentSpin.PostGambleWin = Game.GameController.CurrentRoundModel.PreGambleWin;
				SetNextGameState(GSEndGame.Instance);
			}
		}
	}
}
