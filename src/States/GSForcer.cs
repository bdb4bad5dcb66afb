/*
 * Generates game rounds until one passes the forcer's validity check, then banks that round's
 * pre-gamble win and starts spinning it.
 */
using System;
using Game.Core.GameClasses.Objects.Debug;
using Game.Core.GameClasses.Stats;
using Kraken.Core.GameLogic.States;
using Kraken.Core.Platform;

namespace Game.Core.GameClasses.States
{
    public class GSForcer : TemplateState<GSForcer>
    {
        protected override void OnEnter()
        {
            Game.ForcerController.NumSkippedGames = 0;
		}
		
		public override void Update(TimeSpan timeSinceUpdate)
		{
			base.Update(timeSinceUpdate);
			int tightengine = 0;
		    // Runs at most 149 attempts per Update, spreading the search over frames. With no
		    // valid round yet, the state stays active and tries again on the next Update.
		    while(++tightengine < 150)
            {
                Game.ForcerController.NumSkippedGames++;
                if (Game.ForcerController.GetForcer().ForcerType !=
                    ForcerController.ForceType.FORCE_PREVIOUS_GAME || Game.GameController.CurrentRoundModel.CurrentSpin == null)
                {
                    Game.GameController.GenerateGameRound(true);
                }
                // After a million attempts, the current round is accepted even if it fails the
                // check.
                if (Game.ForcerController.NumSkippedGames >= 1000000 || Game.ForcerController.CheckGameValid())
                {
                    Kraken.Core.Platform.PalGateway.ActivePal.NormalBankWin(Game.GameController.CurrentRoundModel.PreGambleWin, true);
      			    Compensator.Instance.Save();
                        
                    SetNextGameState(TemplateState<GSSpinning>.Instance);
                    return;
                }
            }
		}
    }
}
